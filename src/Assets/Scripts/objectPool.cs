using UnityEngine;
using System.Collections.Generic;

public class objectPool : MonoBehaviour 
{
	public recycleGameObject prefab;
	List<recycleGameObject> poolInstances = new List<recycleGameObject>();
	
	//Create a new instance of this.prefab
	private recycleGameObject CreateInstance(Vector3 pos)
	{
		recycleGameObject newInstance = UnityEngine.Object.Instantiate(this.prefab);
		newInstance.transform.position = pos;
		poolInstances.Add(newInstance);
		
		return newInstance;
	}
	
	/*
		This returns an instance of an object, first checking for inactive instances.  If one is not found
		it will call the CreateInstance message and pass it the position passed into this method.
	*/
	public recycleGameObject NextObject(Vector3 pos)
	{
		recycleGameObject instance = null;
		//Instances destroyed with the object that held them (a popup's unit rows) are gone for good
		poolInstances.RemoveAll(go => go == null);
		foreach(recycleGameObject go in poolInstances)
		{
			//If we can find an inactive instance in the pool, take it and move it to the passed position
			if (go.gameObject.activeSelf == false)
			{
				instance = go;
				instance.transform.position = pos;
			}
		}
		
		//All the instances are already active, Create a new instance with passed position
		if (instance == null)
			instance = CreateInstance(pos);
		
		instance.Restart();
		
		return instance;
	}
}
