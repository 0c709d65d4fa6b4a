/*
 * Shows texts[0] of the layout object in the single assigned TextMeshPro label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class directorInitialMessageRed : MonoBehaviour
{
    public GameObject text;
    
    public void populate_message (watcherClasses.JNLayoutObject layoutObject)
    {
        text.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[0];
    }
}
