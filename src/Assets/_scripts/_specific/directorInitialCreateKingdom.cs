/*
 * Sets up the kingdom name frame from a layout object. button_1 sends links[0] with the escaped
 * input text appended as p2. The back button slides the frame off to the right and sends links[1]
 * with p2=-1. The title, prompt label and icon also come from the layout object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using TMPro;

public class directorInitialCreateKingdom : MonoBehaviour
{
    public GameObject button_1;
    public GameObject button_back;
    public GameObject title;
    public GameObject enter_kingdom_name;
    public GameObject frame_icon;
    public GameObject input_field;
    public GameObject input_placeholder;
    
    public void populate_message (watcherClasses.JNLayoutObject layoutObject)
    {
        // buttons
        button_1.GetComponent <Button>().onClick.RemoveAllListeners ();
        button_back.GetComponent <Button>().onClick.RemoveAllListeners ();
        // input_field is read at click time, so whatever is typed at that moment is sent, with
        // characters such as spaces or '&' percent-escaped.
        button_1.GetComponent <Button>().onClick.AddListener (() => button_1.GetComponent <watcherClasses.talkToServer>().downloadUrl (layoutObject.links[0] + "&p2=" + Uri.EscapeDataString (input_field.GetComponent <InputField>().text), "1", string.Empty));
        button_back.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_right (0.3f, 1));
        button_back.GetComponent <Button>().onClick.AddListener (() => button_back.GetComponent <watcherClasses.talkToServer>().downloadUrl (layoutObject.links[1] + "&p2=-1", "1", string.Empty));    
        
        
        // asset content
        title.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[0];
        enter_kingdom_name.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[1];
        int wBoxIconIndex;
        // A non-numeric icons[0] leaves the index at 0, which falls back to the first icon table
        // entry.
        int.TryParse(layoutObject.icons[0],out wBoxIconIndex);  
        string fullWBoxIcon = watcherClasses.dict.Icons[wBoxIconIndex];
        frame_icon.GetComponent <Image> ().overrideSprite = Resources.Load <Sprite> (fullWBoxIcon);
    }
}
