/*
 * Activates or deactivates the attached game object through two public calls.
 */
using UnityEngine;

public class recycleGameObject : MonoBehaviour
{
    public int height;



    public void Restart()
    {

        this.gameObject.SetActive(true);
    }

    public void Shutdown()
    {

        this.gameObject.SetActive(false);
    }
}
