using System;
using UnityEngine;
using watcherClasses;

public class effectsManager : MonoBehaviour
{
    public GameObject[] prefabs;
    public GameObject defaultCanvas;

    public int position_x;
    public int position_y;
    public int position_z;

    public int direction_x;
    public int direction_y;
    public int direction_z;

    public GameObject[] MagicEffects;

    public void spawn_effect(int effect_id)
    {
        Vector3 position = new Vector3(320, -550, -150);

        objectManager.Instantiate(prefabs[effect_id], position, defaultCanvas);
    }

    // Creates an effect at position
    public void StaticSpawn(int id, Vector3 position)
    {
        Instantiate(MagicEffects[id], position, MagicEffects[id].transform.rotation);
    }

    // Creates an effect at position and then makes it follow the direction you specified
    public void DirectionalSpawn(int id, Vector3 position, Vector3 direction)
    {
        if (id == 0)
        {
            position = new Vector3(200, 100, -20);
        }

        GameObject instance = Instantiate(MagicEffects[id], position, MagicEffects[id].transform.rotation);

        //Sets the instance's direction to be the normalized version of the direction you specify
        instance.transform.forward = direction.normalized;
    }

    //Cause I'm lazy (actually for testing), you can enter xyz values for an effect to spawn in, and another xyz for the effect to lock on, 
    //Then just call this function from anywhere to spawn that said effect to test it
    public void testSpawn(int id)
    {
        Vector3 position = new Vector3(position_x, position_y, position_z);
        Vector3 direction = new Vector3(direction_x, direction_y, direction_z);

        Debug.Log("pos: " + vault.data.cameraSize); //get the distance from camera to player, we need to get the canvas in the future because the player might switch positions

        position.y = (vault.data.cameraSize * -1) + (-77) + (-50); //-(-77+(-50))

        StaticSpawn(1, position);
    }
}
