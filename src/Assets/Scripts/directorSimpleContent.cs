/*
 * Fills a content panel from a layout object. set_one_text shows one text and wires a button to a
 * download link. populateTutorial hides every arrow, then shows at most one and picks a
 * top-anchored or bottom-anchored bubble, each with its own button. Both methods read the texts,
 * icons and links lists by fixed index. Positions and sizes arrive as strings and are parsed to
 * integers, so a non-numeric entry throws a FormatException.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using watcherClasses;
using TMPro;

public class directorSimpleContent : MonoBehaviour
{
    //ATTRIBUTES

        //game object attributes
        public GameObject textObject;
        public GameObject textObject2;
        public GameObject textObject3;
        public GameObject textObject4;
        public GameObject iconObject;
        public GameObject iconObject2;
        public GameObject iconObject3;
        public GameObject iconObject4;
        public GameObject iconObject5;
        public GameObject buttonObject;
        public GameObject buttonObject2;

        //stored attributes
        public int storedValue1;
        public int storedValue2;
        public string storedString1;
        public string storedString2;
        public string storedString3;

    //METHODS

		//populate functions

            public void set_one_text(JNLayoutObject layoutObject)
            {
                textObject.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
                // An empty link leaves the button with no listener; either way the old listeners
                // are removed, so a click never runs a stale link.
                if (layoutObject.links[0] != string.Empty)
                {
                    buttonObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    // The lambda captures layoutObject, so a click downloads the link stored at
                    // the time of this call.
                    buttonObject.GetComponent<Button>().onClick.AddListener(() => buttonObject.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0], "1", string.Empty));
                }
                else {buttonObject.GetComponent<Button>().onClick.RemoveAllListeners();}
            }

            public void populateTutorial(JNLayoutObject layoutObject)
            {
                // Floor height for the bubble image; it only grows when the text needs more room.
                float iconHeight = 116;
                // All arrows are hidden first so that at most one, picked below, stays visible.
                iconObject2.SetActive(false);
                iconObject3.SetActive(false);
                iconObject4.SetActive(false);
                iconObject5.SetActive(false);
                textObject2.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height * 2);
                // Mode "1" or "4" anchors the bubble at its top edge and uses buttonObject; every
                // other mode anchors at the bottom and uses buttonObject2.
                if (layoutObject.icons[2] == "1" || layoutObject.icons[2] == "4")
                {
                    iconObject.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1f);
                    
                    if (layoutObject.icons[2] == "1")
                    {
                        iconObject2.SetActive(true);
                        // Arrow mode 1 bobs along x and mode 4 along y; modes 2 and 3 below pass
                        // -1 instead of 1 as the third argument.
                        iconObject2.GetComponent<messageFrameMover>().arrow_bob(1f, 1, 1, "x");
                        // icons[3] and icons[4] give the arrow's local x and y as integer strings.
                        iconObject2.transform.localPosition = new Vector3(Int32.Parse(layoutObject.icons[3]), Int32.Parse(layoutObject.icons[4]), 0f);
                    }
                    else if (layoutObject.icons[2] == "4")
                    {
                        iconObject5.SetActive(true);
                        iconObject5.GetComponent<messageFrameMover>().arrow_bob(1f, 1, 1, "y");
                        iconObject5.transform.localPosition = new Vector3(Int32.Parse(layoutObject.icons[3]), Int32.Parse(layoutObject.icons[4]), 0f);
                    }
                    buttonObject.SetActive(true);
                    buttonObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    // When both size entries are "-1", the button becomes a centred area 640 wide
                    // and four screen heights tall. Otherwise links[1] to links[4] give x, y,
                    // width and height, e.g. 10, 20, 200, 80.
                    if (layoutObject.links[3] == "-1" && layoutObject.links[4] == "-1")
                    {
                        buttonObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                        buttonObject.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(640, Screen.height * 4);
                    }
                    else
                    {
                        buttonObject.transform.localPosition = new Vector3(Int32.Parse(layoutObject.links[1]),Int32.Parse(layoutObject.links[2]),0f);
                        buttonObject.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(Int32.Parse(layoutObject.links[3]), Int32.Parse(layoutObject.links[4]));
                    }                    
                    buttonObject.GetComponent<Button>().onClick.AddListener(() => buttonObject.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0], "1", string.Empty));
                    // Only one of the two buttons stays active per call.
                    buttonObject2.SetActive(false);
                }
                else
                {
                    // The bubble grows upward from its bottom edge here; an icons[2] value other
                    // than "2" or "3" shows no arrow but still uses buttonObject2.
                    iconObject.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0f);
                    if (layoutObject.icons[2] == "2")
                    {
                        iconObject3.SetActive(true);
                        iconObject3.GetComponent<messageFrameMover>().arrow_bob(1f, 1, -1, "x");
                        iconObject3.transform.localPosition = new Vector3(Int32.Parse(layoutObject.icons[3]), Int32.Parse(layoutObject.icons[4]), 0f);
                    }
                    else if (layoutObject.icons[2] == "3")
                    {
                        iconObject4.SetActive(true);
                        iconObject4.GetComponent<messageFrameMover>().arrow_bob(1f, 1, -1, "y");
                        iconObject4.transform.localPosition = new Vector3(Int32.Parse(layoutObject.icons[3]), Int32.Parse(layoutObject.icons[4]), 0f);
                    }
                    buttonObject2.SetActive(true);
                    buttonObject2.GetComponent<Button>().onClick.RemoveAllListeners();
                    if (layoutObject.links[3] == "-1" && layoutObject.links[4] == "-1")
                    {
                        buttonObject2.transform.localPosition = new Vector3(0f, 0f, 0f);
                        buttonObject2.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(640, Screen.height * 4);
                    }
                    else
                    {
                        buttonObject2.transform.localPosition = new Vector3(Int32.Parse(layoutObject.links[1]), Int32.Parse(layoutObject.links[2]), 0f);
                        buttonObject2.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(Int32.Parse(layoutObject.links[3]), Int32.Parse(layoutObject.links[4]));
                    }
                    buttonObject2.GetComponent<Button>().onClick.AddListener(() => buttonObject2.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0], "1", string.Empty));
                    buttonObject.SetActive(false);
                }
                // Literal backslash-n sequences in the text become real line breaks.
                textObject.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0].Replace("\\n","\n");
                // The mesh is rebuilt now so that preferredHeight below reflects the new text and
                // not the previous one.
                textObject.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
                // Example: a text needing 180 units sets the height to 180, while one needing 90
                // keeps 116.
                if(textObject.GetComponent<TextMeshProUGUI>().preferredHeight>iconHeight){iconHeight = textObject.GetComponent<TextMeshProUGUI>().preferredHeight;}
                iconObject.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(600, iconHeight);
            }
}
