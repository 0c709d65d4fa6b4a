using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using TMPro;

public class directorContentRLRow : MonoBehaviour
{
    public GameObject row_text;
    public GameObject row_text2;
    public GameObject row_text3;
    public GameObject row_icon;
    public GameObject row_shadow;
    
    public int populate (string text, string icon = "")
    {
        int text_width = 590;
        int text_correction = 0;
        int place_holder_size = 25;
        string new_text = string.Empty;
        
        
        // POSITION RESET AND CHARACTER REPLACEMENT
        row_text.transform.localPosition = new Vector3 (0f, 0f, 0f);
        
        // turn escaped \n sequences into newlines
        new_text = text.Replace("\\n", "\n");

        
        
        // ICONS
        if (icon != string.Empty)
        {
            row_icon.SetActive (true);
            row_icon.GetComponent <Image> ().overrideSprite = Resources.Load <Sprite> ("images/icons/" + icon);
            
            text_width = 430;
            text_correction = 80;
            place_holder_size = 140;
        } else {
            row_icon.SetActive (false);
        }
        
        // SETUP ROW CONTENTS
        if (new_text != string.Empty)
        {
            row_text.GetComponent <TextMeshProUGUI>().text = new_text;
            
            // RESIZE STEP 1 - set base width to resize from
            row_text.GetComponent<TextMeshProUGUI> ().rectTransform.sizeDelta = new Vector2 (text_width, row_text.GetComponent <TextMeshProUGUI>().preferredHeight);
            
            // prevent the awakward sizing glitch
            row_text.GetComponent <TextMeshProUGUI>().ForceMeshUpdate ();
            
            // RESIZE STEP 2 - actual resize
            row_text.GetComponent<TextMeshProUGUI> ().rectTransform.sizeDelta = new Vector2 (text_width, row_text.GetComponent <TextMeshProUGUI>().preferredHeight);
            
            // prevent the awakward sizing glitch
            row_text.GetComponent <TextMeshProUGUI>().ForceMeshUpdate ();
            
            // SHIFT ROW LEFT - if icon exists
            if (text_correction != 0)
                row_text.transform.position -= new Vector3 (text_correction, 0f, 0f);
            
            // RETURN INT - the correct placeholder size based on the new size
            if (row_text.GetComponent <TextMeshProUGUI>().preferredHeight < place_holder_size)
                return place_holder_size;
            else
                return (int) row_text.GetComponent <TextMeshProUGUI>().preferredHeight;
        }
        
        
        
        // NO TEXT CONTENT
        row_text.SetActive (false);
        return 0;
    }
    
    public int populate_menu (string text, string url = "")
    {
        row_text.GetComponent <TextMeshProUGUI>().text = text;
        
        row_icon.GetComponent <Button>().onClick.AddListener(() => row_icon.GetComponent <watcherClasses.talkToServer> ().downloadUrl (url, "1", string.Empty));
        
        
        return 29;
    }
    

}
