/*
 * Drives race selection in two steps. populate_message resets six choice buttons. Each one slides
 * the frame left, requests a fixed pick_race URL with its own p1 value, then calls disableButton
 * on its talkToServer. populate_message_confirm plays a sound, rewires only the confirm and back
 * buttons, and sizes the description label to its text. Both methods clear listeners before adding
 * new ones, so repeated calls do not duplicate handlers on the buttons they touch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class directorInitialSelectRace : MonoBehaviour
{
    public GameObject button_1;
    public GameObject button_2;
    public GameObject button_3;
    public GameObject button_4;
    public GameObject button_5;
    public GameObject button_6;
    public GameObject button_back;
    public GameObject race_1;
    public GameObject race_2;
    public GameObject race_3;
    public GameObject race_4;
    public GameObject race_5;
    public GameObject race_6;
    public GameObject title;
    public GameObject frame_icon;
    
    /// <summary>
    /// Buttons are cleared and re-enabled on each call, since every choice handler added below ends
    /// with disableButton. button_back is neither cleared nor given listeners here.
    /// </summary>
    public void populate_message (watcherClasses.JNLayoutObject layoutObject)
    {
        // buttons
        button_1.GetComponent <Button>().onClick.RemoveAllListeners ();
        button_2.GetComponent <Button>().onClick.RemoveAllListeners ();
        button_3.GetComponent <Button>().onClick.RemoveAllListeners ();
        button_4.GetComponent <Button>().onClick.RemoveAllListeners ();
        button_5.GetComponent <Button>().onClick.RemoveAllListeners ();
        button_6.GetComponent <Button>().onClick.RemoveAllListeners ();
        
        // enable buttons
        button_1.GetComponent <Button>().enabled = true;
        button_2.GetComponent <Button>().enabled = true;
        button_3.GetComponent <Button>().enabled = true;
        button_4.GetComponent <Button>().enabled = true;
        button_5.GetComponent <Button>().enabled = true;
        button_6.GetComponent <Button>().enabled = true;
        
        // human
        button_1.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_left (0.3f, 0));
        // Listeners run in the order they were added: the animation, then the request, then
        // disableButton.
        button_1.GetComponent <Button>().onClick.AddListener (() => button_1.GetComponent <watcherClasses.talkToServer>().downloadUrl ("_specific.php?a=pick_race&s=2&p1=3", "1", string.Empty));
        button_1.GetComponent <Button>().onClick.AddListener (() => button_1.GetComponent <watcherClasses.talkToServer> ().disableButton ());
        
        // orc
        button_2.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_left (0.3f, 0));
        button_2.GetComponent <Button>().onClick.AddListener (() => button_2.GetComponent <watcherClasses.talkToServer>().downloadUrl ("_specific.php?a=pick_race&s=2&p1=1", "1", string.Empty));
        button_2.GetComponent <Button>().onClick.AddListener (() => button_2.GetComponent <watcherClasses.talkToServer> ().disableButton ());
        
        // undead
        button_3.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_left (0.3f, 0));
        button_3.GetComponent <Button>().onClick.AddListener (() => button_3.GetComponent <watcherClasses.talkToServer>().downloadUrl ("_specific.php?a=pick_race&s=2&p1=2", "1", string.Empty));
        button_3.GetComponent <Button>().onClick.AddListener (() => button_3.GetComponent <watcherClasses.talkToServer> ().disableButton ());
        
        // elven
        button_4.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_left (0.3f, 0));
        button_4.GetComponent <Button>().onClick.AddListener (() => button_4.GetComponent <watcherClasses.talkToServer>().downloadUrl ("_specific.php?a=pick_race&s=2&p1=4", "1", string.Empty));
        button_4.GetComponent <Button>().onClick.AddListener (() => button_4.GetComponent <watcherClasses.talkToServer> ().disableButton ());
        
        // dwarf
        button_5.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_left (0.3f, 0));
        button_5.GetComponent <Button>().onClick.AddListener (() => button_5.GetComponent <watcherClasses.talkToServer>().downloadUrl ("_specific.php?a=pick_race&s=2&p1=5", "1", string.Empty));
        button_5.GetComponent <Button>().onClick.AddListener (() => button_5.GetComponent <watcherClasses.talkToServer> ().disableButton ());
        
        // kladoks
        button_6.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_left (0.3f, 0));
        button_6.GetComponent <Button>().onClick.AddListener (() => button_6.GetComponent <watcherClasses.talkToServer>().downloadUrl ("_specific.php?a=pick_race&s=2&p1=6", "1", string.Empty));
        button_6.GetComponent <Button>().onClick.AddListener (() => button_6.GetComponent <watcherClasses.talkToServer> ().disableButton ());
        
        
        // asset content
        title.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[0];
        // Label indexes follow the p1 value each button sends. button_1 sends p1=3 and race_1
        // shows texts[3]. button_2 sends p1=1 and race_2 shows texts[1]. button_3 sends p1=2 and
        // race_3 shows texts[2]. For buttons 4 to 6, the button number, p1 and text index
        // coincide.
        race_1.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[3];
        race_2.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[1];
        race_3.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[2];
        race_4.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[4];
        race_5.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[5];
        race_6.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[6];
        
    }
    
    /// <summary>
    /// Only button_1 and button_back are cleared and re-enabled, so button_2 to button_6 keep their
    /// earlier listeners and state. The sound index comes from int.Parse on icons[1], which throws
    /// FormatException on non-numeric text, unlike the TryParse used for icons[0].
    /// </summary>
    public void populate_message_confirm (watcherClasses.JNLayoutObject layoutObject)
    {
        // play sound
        watcherClasses.vault.data.soundManager.GetComponent <soundController> ().playSound (int.Parse (layoutObject.icons[1]), 5f, 0.5f);
        
        // buttons
        button_back.GetComponent <Button>().onClick.RemoveAllListeners ();
        button_1.GetComponent <Button>().onClick.RemoveAllListeners ();

        // enable buttons
        button_back.GetComponent <Button>().enabled = true;
        button_1.GetComponent <Button>().enabled = true;
        
        // general
        button_back.GetComponent <Button>().onClick.AddListener (() => button_back.GetComponent <watcherClasses.talkToServer> ().disableButton ());
        
        // race
        button_1.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_left (0.3f, 0));
        // links[0] comes from the layout object captured when this method ran, rather than the
        // fixed URLs used in populate_message.
        button_1.GetComponent <Button>().onClick.AddListener (() => button_1.GetComponent <watcherClasses.talkToServer>().downloadUrl (layoutObject.links[0], "1", string.Empty));
        button_1.GetComponent <Button>().onClick.AddListener (() => button_1.GetComponent <watcherClasses.talkToServer> ().disableButton ());
        
        // button_back's handlers fire in the order added: disableButton first, then this sound
        // stop, the slide to the right, and the request with p2=-1.
        button_back.GetComponent <Button>().onClick.AddListener (() => watcherClasses.vault.data.soundManager.GetComponent <soundController>().StopSoundWithTransition (4));
        button_back.GetComponent <Button>().onClick.AddListener (() => gameObject.GetComponent <messageFrameMover>().animate_off_screen_right (0.3f, 0));
        button_back.GetComponent <Button>().onClick.AddListener (() => button_back.GetComponent <watcherClasses.talkToServer> ().downloadUrl ("_specific.php?a=pick_race&p2=-1", "1", string.Empty));
        
        // asset content
        title.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[0];
        race_1.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[1];
        // Turns each literal pair of a backslash followed by n in the server text into a real line
        // break, so that text displays on separate lines.
        race_2.GetComponent <TextMeshProUGUI>().text = layoutObject.texts[2].Replace("\\n","\n");
        // Lays the new text out immediately, so preferredHeight on the next line reflects it
        // rather than the previous text.
        race_2.GetComponent <TextMeshProUGUI>().ForceMeshUpdate ();
        // Width is fixed at 452 and height is the preferred height plus 5, so a preferred height
        // of 120 gives 125.
        race_2.GetComponent <TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2 (452, race_2.GetComponent <TextMeshProUGUI>().preferredHeight + 5);
        
        int wBoxIconIndex;
        // A non-numeric icons[0] leaves the index at 0 and selects the first icon table entry.
        int.TryParse(layoutObject.icons[0],out wBoxIconIndex);  
        string fullWBoxIcon = watcherClasses.dict.Icons[wBoxIconIndex];
        frame_icon.GetComponent <Image> ().overrideSprite = Resources.Load <Sprite> (fullWBoxIcon);
    }
}
