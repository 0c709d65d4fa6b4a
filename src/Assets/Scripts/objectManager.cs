/*
 * Makes scene objects either by reusing pooled copies or by cloning the prefab, then parents and
 * places them. A prefab with a recycleGameObject gets one objectPool, created on first request as
 * its own GameObject and kept in a static dictionary keyed by that component;
 * objectPool.NextObject then returns an inactive instance or a new one. Other prefabs are plain
 * Unity copies.
 */
using UnityEngine;
using System.Collections.Generic;

public class objectManager {

	private static Dictionary<recycleGameObject, objectPool> pools = new Dictionary<recycleGameObject, objectPool>();
	
	public static GameObject Instantiate(GameObject prefab, Vector3 pos, GameObject parent)
	{
		GameObject newGameObject = null;
		
		recycleGameObject recycleRef = prefab.GetComponent<recycleGameObject>();
		if (recycleRef != null)
		{
			objectPool goPool = getObjectPool(recycleRef);
			newGameObject = goPool.NextObject(pos).gameObject;
		}
		else
		{
			newGameObject = UnityEngine.Object.Instantiate(prefab);
		}
		
		// parent must not be null, because its transform is read here.
		newGameObject.transform.SetParent(parent.transform);
		newGameObject.transform.position = pos;
		
		return newGameObject;
	}
	
	public static void Destroy(GameObject gameObject) {
		UnityEngine.Object.Destroy(gameObject);
	}

	//This will return or create the correct objectPool for the reference object given
	private static objectPool getObjectPool(recycleGameObject reference)
	{
		objectPool objPool = null;
		if (pools.ContainsKey(reference))
		{
			objPool = pools[reference];
		}
		else
		{
			GameObject pool = new GameObject("ObjPool: " + reference.gameObject.name);
			objPool = pool.AddComponent<objectPool>();
			objPool.prefab = reference;
			pools.Add(reference, objPool);
		}
		return objPool;
	}
}
