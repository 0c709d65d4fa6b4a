/*
 * Wires the login frame by clearing and re-adding click handlers on three buttons. Each handler
 * builds a request from the layout object's links and the current input field contents. The method
 * also copies texts[0] to texts[5] into the title and the five labels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using TMPro;

public class directorInitial : MonoBehaviour
{
    public GameObject button_1;
    public GameObject button_2;
    public GameObject button_back;
    public GameObject title;
    public GameObject text1;
    public GameObject text2;
    public GameObject text3;
    public GameObject text4;
    public GameObject text5;
    public GameObject frame_icon;
    public GameObject input_field;
    public GameObject input_field2;
    
    /// <summary>
    /// Each call first clears the buttons' listeners, so populating the frame again does not stack
    /// handlers and make one click fire several requests.
    /// </summary>
    public void populate_login (watcherClasses.JNLayoutObject layoutObject)
    {
        // buttons
        button_1.GetComponent <Button>().onClick.RemoveAllListeners ();
        button_2.GetComponent <Button>().onClick.RemoveAllListeners ();
        button_back.GetComponent <Button>().onClick.RemoveAllListeners ();
        
        button_1.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_left (0.3f, 1));
        // Both input fields are read and escaped when the button is clicked, not when
        // populate_login runs, so a typed "a b&c" is sent as "a%20b%26c". The slide-off animation
        // was added first, so it starts before the request.
        button_1.GetComponent <Button>().onClick.AddListener (() => button_1.GetComponent <watcherClasses.talkToServer>().downloadUrl (layoutObject.links[3] + "e=" + Uri.EscapeDataString (input_field.GetComponent <InputField>().text) + "&p=" + Uri.EscapeDataString (input_field2.GetComponent <InputField>().text), "1", string.Empty));
        button_back.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_right (0.3f, 1));
        button_back.GetComponent <Button>().onClick.AddListener (() => button_back.GetComponent <watcherClasses.talkToServer>().downloadUrl (layoutObject.links[1], "1", string.Empty));
        // Uses the same links[3] base as button_1 but prefixes pr=1 and sends only the first input
        // field.
        button_2.GetComponent <Button>().onClick.AddListener (() => button_2.GetComponent <watcherClasses.talkToServer>().downloadUrl (layoutObject.links[3] + "pr=1&e=" + Uri.EscapeDataString (input_field.GetComponent <InputField>().text), "1", string.Empty));
        
        
        // asset content
        title.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[0];
        text1.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[1];
        text2.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[2];
        text3.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[3];
        text4.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[4];
        text5.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[5];
        
        
    }
}
