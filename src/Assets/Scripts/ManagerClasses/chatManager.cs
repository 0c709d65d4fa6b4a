/*
 * Fills a chat or private-message frame from a JNLayoutObject. populate_chat_msg and populate_pm
 * write its texts into TextMeshPro labels, size the background tile to the measured message
 * height, load overlay and icon sprites from Resources, and wire buttons so a click passes one of
 * its links to talkToServer.downloadUrl. Both populate methods store the frame height plus 2 in
 * the sibling destroyer component. Sending chat input is a separate path: prep_chat_manager clears
 * the input field and stores links[0] as post_url, and send_chat_message later appends the escaped
 * input text to that URL and downloads it, so prep_chat_manager must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using System;

using watcherClasses;

public class chatManager : MonoBehaviour
{
    //text objects
    public GameObject text;  //pm name
    public GameObject text2; //pm message
    public GameObject text3;  //chat name
    public GameObject text4; //chat message
    public GameObject text5; //date
    public GameObject text6; //action name
    public GameObject text7;
    public GameObject text8;
    public GameObject text9;

    //icon
    public GameObject icon;

    //action buttons
    public GameObject button;
    public GameObject button2;
    public GameObject button3;

    //input field
    public GameObject input_field;

    //frame tile
    public GameObject frame_tile; //for chat background color
    public GameObject color_overlay;

    /// <summary>
    /// Base URL for sending chat input; prep_chat_manager overwrites it and send_chat_message reads
    /// it.
    /// </summary>
    public string post_url;

    /// <summary>
    /// Reads texts[0] to texts[3] in every case, and texts[4] and texts[5] only when texts has
    /// exactly six entries; it also reads links[0] and links[1], links[2] when more than two links
    /// exist, and icons[0] and icons[1], so the lists must be at least that long.
    /// </summary>
    public void populate_chat_msg(JNLayoutObject layoutObject)
    {
        float totalheight = 0;
        // Extra height reserved for the action label: 35 when it is shown, 0 otherwise; it enters
        // both the size test and the final height.
        int offset = 0;

        //display names and date
        text3.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        text4.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];  
        text5.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[2];

        //format chat message and assess height
        text4.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1].Replace(@"\n", "\n");
        // Regenerates the text mesh now so preferredHeight below measures the new text rather than
        // the previous contents.
        text4.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();

        //activate action button
        if (layoutObject.texts.Count == 6)
        {
            if (layoutObject.texts[4] != string.Empty)
            {
                text6.SetActive(true);

                text6.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[4];

                // Cleared even when texts[5] is empty, so a repopulated frame never keeps the
                // previous message's action.
                button.GetComponent<Button>().onClick.RemoveAllListeners();

                if (layoutObject.texts[5] != string.Empty)
                {
                    button.GetComponent<Button>().onClick.AddListener(delegate {
                        button.GetComponent<talkToServer>().downloadUrl(layoutObject.texts[5],"1");
                    });
                }

                offset = 35;

                // Moves the message down to y -83 to leave room for the action label, against -45
                // when there is no label.
                text4.transform.localPosition = new Vector3(-51, -83f, 0);
            }
            else
            {
                text4.transform.localPosition = new Vector3(-51, -45f, 0);

                text6.SetActive(false);
            }
        }
        else
        {
            text4.transform.localPosition = new Vector3(-51, -45f, 0);

            text6.SetActive(false);
        }

        // Example: preferredHeight 120 with the action shown gives 120 + 35 = 155 > 80, so the
        // tile becomes 620 by 255 and the label is resized to 481 by 120.
        if (text4.GetComponent<TextMeshProUGUI>().preferredHeight + offset > 80)
        {
            totalheight = text4.GetComponent<TextMeshProUGUI>().preferredHeight + offset + 100;

            text4.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(481, text4.GetComponent<TextMeshProUGUI>().preferredHeight);
            frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, totalheight);
        }
        else
        {
            // Short messages get a fixed 190-high tile, so destroyer.height becomes 192.
            totalheight = 190;

            frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, 190);
        }

        //date
        text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[3];

        //connect buttons
        if (layoutObject.links[0] != string.Empty)
        {
            // button1 and button2 on directorSmallFrame both download links[0]; each is cleared
            // first so repopulating does not stack handlers.
            gameObject.GetComponent<directorSmallFrame>().button1.GetComponent<Button>().onClick.RemoveAllListeners();
            gameObject.GetComponent<directorSmallFrame>().button1.GetComponent<Button>().onClick.AddListener(delegate {
                gameObject.GetComponent<directorSmallFrame>().button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0], "1");
            });

            gameObject.GetComponent<directorSmallFrame>().button2.GetComponent<Button>().onClick.RemoveAllListeners();
            gameObject.GetComponent<directorSmallFrame>().button2.GetComponent<Button>().onClick.AddListener(delegate {
                gameObject.GetComponent<directorSmallFrame>().button2.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0],"1");
            });
        }

        // More than two links switches the small frame to its two-button layout, with button4
        // taking links[2] and button5 taking links[1]; otherwise the standard layout is shown and
        // button3 takes links[1].
        if (layoutObject.links.Count > 2)
        {
            gameObject.GetComponent<directorSmallFrame>().text1.SetActive(false); //standard small frame buttons
            gameObject.GetComponent<directorSmallFrame>().text2.SetActive(true); //two buttons

            gameObject.GetComponent<directorSmallFrame>().button4.GetComponent<Button>().onClick.RemoveAllListeners();
            gameObject.GetComponent<directorSmallFrame>().button4.GetComponent<Button>().onClick.AddListener(delegate {
                gameObject.GetComponent<directorSmallFrame>().button4.GetComponent<talkToServer>().downloadUrl(layoutObject.links[2], "1");
            });

            gameObject.GetComponent<directorSmallFrame>().button5.GetComponent<Button>().onClick.RemoveAllListeners();
            gameObject.GetComponent<directorSmallFrame>().button5.GetComponent<Button>().onClick.AddListener(delegate {
                gameObject.GetComponent<directorSmallFrame>().button5.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1],"1");
            });
        }
        else
        {
            gameObject.GetComponent<directorSmallFrame>().text1.SetActive(true); //standard small frame buttons
            gameObject.GetComponent<directorSmallFrame>().text2.SetActive(false); //two buttons

            gameObject.GetComponent<directorSmallFrame>().button3.GetComponent<Button>().onClick.RemoveAllListeners();
            gameObject.GetComponent<directorSmallFrame>().button3.GetComponent<Button>().onClick.AddListener(delegate {
                gameObject.GetComponent<directorSmallFrame>().button3.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1],"1");
            });
        }

        //color overlay
        if(layoutObject.icons[1] == "0")
        {
            // An overlay id of "0" means no shading; any other id is appended to the shadow path,
            // so "3" loads images/background/shadow_3.
            color_overlay.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/empty");
        }
        else
        {
            color_overlay.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/background/shadow_" + layoutObject.icons[1]);
        }

        //icon
        icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);

        // The cast truncates a fractional height before the 2 is added, so 255.7 gives 257.
        gameObject.GetComponent<destroyer>().height = ((int)totalheight + 2);
    }

    /// <summary>
    /// Field order differs from chat messages: texts[3] and texts[4] fill text and text2, and
    /// texts[0] to texts[2] fill text3 to text5, so at least five texts, two links and two icons
    /// are needed.
    /// </summary>
    public void populate_pm(JNLayoutObject layoutObject)
    {
        float totalheight = 0;

        text.GetComponent<TextMeshProUGUI>().text =       layoutObject.texts[3]; 
        text2.GetComponent<TextMeshProUGUI>().text =      layoutObject.texts[4]; 
        text3.GetComponent<TextMeshProUGUI>().text =      layoutObject.texts[0]; 
        text4.GetComponent<TextMeshProUGUI>().text =      layoutObject.texts[1].Replace(@"\n", "\n"); 
        text5.GetComponent<TextMeshProUGUI>().text =      layoutObject.texts[2]; 

        text4.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
        
        // The threshold is 110, and no action offset applies: preferredHeight 150 gives a 250-high
        // tile, and anything up to 110 keeps the fixed 220, making destroyer.height 222.
        if(text4.GetComponent<TextMeshProUGUI>().preferredHeight > 110)
        {
            totalheight = text4.GetComponent<TextMeshProUGUI>().preferredHeight + 100;

            frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, totalheight);
        }
        else
        {   
            totalheight = 220;
   
            frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, 220);
        }

        //color overlay
        if(layoutObject.icons[1] == "0")
        {
            color_overlay.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/empty");
        }
        else
        {
            Debug.Log("images/background/shadow_" + layoutObject.icons[1]);
            color_overlay.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/background/shadow_" + layoutObject.icons[1]);
        }
        

        //icon
        icon.GetComponent<Image>().overrideSprite =  Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);

        // All three buttons are cleared up front, so the branches below only add listeners for the
        // current message.
        button.GetComponent<Button>().onClick.RemoveAllListeners();
        button2.GetComponent<Button>().onClick.RemoveAllListeners();
        button3.GetComponent<Button>().onClick.RemoveAllListeners();

        if (layoutObject.links[0] == string.Empty)
        {
            // With no links[0], text6 is hidden and every button is disabled; if links[1] is set,
            // the next block re-enables button and button2, so only button3 stays off.
            text6.SetActive(false);

            button.GetComponent<Button>().enabled = false;
            button2.GetComponent<Button>().enabled = false;
            button3.GetComponent<Button>().enabled = false;
        }
        else
        {
            text6.SetActive(true);
            button3.GetComponent<Button>().enabled = true;

            // Listeners run in the order they were added, so disableButton is invoked before the
            // download request starts.
            button3.GetComponent<Button>().onClick.AddListener(delegate { button.GetComponent<talkToServer>().disableButton(); });
            button3.GetComponent<Button>().onClick.AddListener(delegate { button.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0],"1"); });
            
        }

        if (layoutObject.links[1] != string.Empty)
        {
            button.GetComponent<Button>().enabled = true;
            button2.GetComponent<Button>().enabled = true;
            

            button.GetComponent<Button>().onClick.AddListener(delegate { button.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1],"1"); });
            button2.GetComponent<Button>().onClick.AddListener(delegate { button.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1],"1"); });
        }

        gameObject.GetComponent<destroyer>().height = ((int)totalheight + 2);
    }

    public void send_chat_message()
    {
        // Example: the input "hi there" is appended as "hi%20there", so spaces and reserved
        // characters cannot break the URL.
        button.GetComponent<talkToServer>().downloadUrl(post_url + Uri.EscapeDataString(input_field.GetComponent<TMP_InputField>().text), "1");
    }

    public void prep_chat_manager(JNLayoutObject layoutObject)
    {
        input_field.GetComponent<TMP_InputField>().text = string.Empty;
        // Only links[0] is read here; the input is emptied so a new chat starts blank.
        post_url = layoutObject.links[0];
    }

    public void prep_input()
    {
        if(input_field.GetComponent<TMP_InputField>().text.Length >= 2)
        {
            if(input_field.GetComponent<TMP_InputField>().text.Substring(input_field.GetComponent<TMP_InputField>().text.Length - 2, 2) == "\n\n")
            {
                Debug.Log("found!");
            }
            else
            {
                Debug.Log("moveToEnd");
            }
        }
    }
}
