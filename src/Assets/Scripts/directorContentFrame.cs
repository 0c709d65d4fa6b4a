/*
 * Fills one content frame from a watcherClasses.JNLayoutObject, whose texts, icons and links lists
 * are read by fixed index. Each populate_* method handles one layout. It writes strings into the
 * inspector-assigned text slots and loads sprites from Resources by building a path. It rewires
 * button onClick listeners so that a click sends a URL through the talkToServer component on that
 * button. Layouts with a variable number of rows instantiate prefabs through objectManager under
 * this object and add up measured TextMeshPro preferredHeight values. Most methods end by writing
 * a pixel height into the destroyer or recycleGameObject component on the same GameObject. Slider
 * and input values are read inside the click lambdas, so the request carries what the user set at
 * click time, not the values present when the frame was populated.
 */
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class directorContentFrame : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the row prefab that the unit, settings, war target and stats layouts instantiate
    /// once per row. Index 1 is the icon prefab that populate_population and populate_stats lay out
    /// in a grid.
    /// </summary>
    public GameObject[] prefabs;
    /// <summary>
    /// Each button is paired with a label object. The button GameObjects must carry both a Button
    /// and a talkToServer component, because every listener looks up talkToServer on the button at
    /// click time.
    /// </summary>
    public GameObject frame_button_1, frame_button_text_1;
    /// <summary>
    /// progress_bar is sized through its RectTransform offsets in populate_zone and populate_rnb.
    /// progress_bar_parent is only shown or hidden, and only by populate_rnb.
    /// </summary>
    public GameObject progress_bar;
    public GameObject progress_bar_parent;
    public GameObject frame_button_2, frame_button_text_2;
    public GameObject frame_button_3, frame_button_text_3;
    public GameObject frame_tile, frame_top, frame_bottom;
    /// <summary>
    /// The icon slots hold Image components, and the methods change their sprite only through
    /// overrideSprite.
    /// </summary>
    public GameObject frame_title, frame_icon, frame_icon2, frame_icon3, icon_border;
    /// <summary>
    /// The same slot holds TextMeshProUGUI in some prefabs and legacy Text in others. Each method
    /// fetches the component type its own prefab uses, so calling a method on the wrong prefab
    /// makes GetComponent return nothing and the assignment fails.
    /// </summary>
    public GameObject frame_text, frame_text2, frame_text3, frame_text4, frame_text5, frame_text6, frame_text7, frame_text8, frame_text9;
    /// <summary>
    /// These fields usually hold an InputField. populate_castle_vault instead reads
    /// directorSimpleContent from them, and populate_unit_manager writes a TextMeshProUGUI through
    /// input_field2.
    /// </summary>
    public GameObject input_field, input_field2, input_field3, input_field4;
    /// <summary>
    /// shadow is the icon container in the population and stats layouts, a background sized per row
    /// in populate_unit_row, and only shown or hidden in populate_rnb. disabled_shadow is the
    /// overlay laid on a frame that is unavailable. slider must carry both Slider and
    /// sliderController.
    /// </summary>
    public GameObject shadow, disabled_shadow, slider;
    /// <summary>
    /// Builds a new 110-slot table on every call and returns the sprite name for a race number. A
    /// race of 110 or more, or a negative one, throws IndexOutOfRangeException. A slot left unset
    /// returns null, which string concatenation in the callers treats as empty.
    /// </summary>
    public string get_race_icon(int race) {
        string[] race_icons = new string[110];
        // Races 1 through 7 share one icon. For example, race 3 gives "icon-race-soldier-big" and
        // race 106 gives "icon-race-engine-big".
        race_icons[1] = "icon-race-soldier-big";
        race_icons[2] = "icon-race-soldier-big";
        race_icons[3] = "icon-race-soldier-big";
        race_icons[4] = "icon-race-soldier-big";
        race_icons[5] = "icon-race-soldier-big";
        race_icons[6] = "icon-race-soldier-big";
        race_icons[7] = "icon-race-soldier-big";
        race_icons[101] = "icon-race-demon-big";
        race_icons[102] = "icon-race-elemental-big";
        race_icons[106] = "icon-race-engine-big";
        race_icons[107] = "icon-race-mech-big";
        return race_icons[race];
    }
    /// <summary>
    /// Uses texts[0] as the title, texts[1] as the body and texts[2] as the button label. icons[0]
    /// is the icon name and links[0] is the URL the button sends.
    /// </summary>
    public void populate_content_frame(watcherClasses.JNLayoutObject layoutObject)
    {
        // The final height is this base of 58 plus the tile height worked out below.
        int height = 58;
        int top = 25;
        int text_height = 0;
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        frame_button_text_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);
        // Clearing the listeners first means that repopulating a reused frame replaces the old
        // link instead of firing both the old and the new one.
        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            // The lambda captures layoutObject, so links[0] is read from that object when the
            // button is clicked.
            frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0], "1");
        });
        // frame size change
        top = (int)frame_text.GetComponent<TextMeshProUGUI>().preferredHeight;
        // Only the part of the body text taller than 75 px extends the frame. With a
        // preferredHeight of 110, text_height is 35, the button moves to y −195, the tile is 185
        // tall and the final height is 58 + 185 = 243. Text of 75 px or less keeps the tile at 150
        // and the height at 208.
        if (top > 75)
        {
            text_height = (int)frame_text.GetComponent<TextMeshProUGUI>().preferredHeight - 75;
        }

        // The width is fixed at 422 and the height is fitted to the wrapped text, so the body is
        // not clipped.
        frame_text.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(422, frame_text.GetComponent<TextMeshProUGUI>().preferredHeight);
        // The button moves down by the same overflow, so it stays under the body text.
        frame_button_1.transform.localPosition = new Vector3(80, (160 + text_height) * -1, 0);
        frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, 150 + text_height);
        height += 150 + text_height;

        // Publishes the total height on the destroyer component of this object.
        gameObject.GetComponent<destroyer>().height = height;
    }
    /// <summary>
    /// texts[0] to texts[4] are labels, and texts[5], texts[6] and texts[7] are integers for the
    /// slider. icons[0] names a sprite under images/icons/professions/. links[0] is the button
    /// label and links[1] is the base of the request URL.
    /// </summary>
    public void populate_profession_frame(watcherClasses.JNLayoutObject layoutObject)
    {
        float tmpFloat = 0;
        // The checkpoint is texts[5] plus texts[7] and the maximum is texts[6]. int.Parse throws
        // FormatException if any of these is not a whole number.
        slider.GetComponent<sliderController> ().sliderCheckpoint = int.Parse (layoutObject.texts [5]) + int.Parse (layoutObject.texts [7]);
        slider.GetComponent<sliderController> ().sliderMax = int.Parse (layoutObject.texts [6]);
        // The slider is normalised to texts[7] divided by the maximum. For example, 25 and 100
        // give 0.25. When texts[7] is 0 or negative the division is skipped and the slider is set
        // to 0.
        if (int.Parse (layoutObject.texts [7]) > 0) {
            tmpFloat = System.Convert.ToSingle (layoutObject.texts [7]) / slider.GetComponent<sliderController> ().sliderMax;
        }
        slider.GetComponent<Slider>().value = tmpFloat;
        // The input field gets the same raw count as the slider, so both start in agreement.
        input_field.GetComponent<InputField> ().text = layoutObject.texts [7];
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        // In this layout the body slots are legacy Text, while the title is TextMeshPro.
        frame_text.GetComponent<Text>().text = layoutObject.texts[1];
        frame_text2.GetComponent<Text>().text = layoutObject.texts[2];
        frame_text3.GetComponent<Text>().text = layoutObject.texts[3];
        frame_text4.GetComponent<Text>().text = layoutObject.texts[4];
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/professions/" + layoutObject.icons[0]);
        // Makes sure the Button component is enabled before new listeners go on it, since a reused
        // frame may have had it switched off.
        if (!frame_button_2.GetComponent<Button>().enabled)
        {
            frame_button_2.GetComponent<Button>().enabled = true;
        }
        // frame_button_2 is left inactive after setup, and this method never sets it active again.
        if (frame_button_2.activeSelf)
        {
            frame_button_2.SetActive(false);
        }
        frame_button_text_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[0], 0);
        frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
        // Listeners run in the order they were added, so disableButton runs before downloadUrl
        // starts the request.
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            // hiddenValue is read when the button is clicked, so the request's n is the slider's
            // value at that moment, sent after c=1.
            frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1] + "&c=1&n=" + slider.GetComponent<sliderController>().hiddenValue, "1");
        });
        gameObject.GetComponent<destroyer>().height = 195; //195
    }
    /// <summary>
    /// Sets up two buttons that both append the input field's text as n. Button 1 uses links[2] as
    /// its label and links[3] as its URL base, and button 2 uses links[0] and links[1]. The slider
    /// and the input field are not set here.
    /// </summary>
    public void populate_profession_frame_v2(watcherClasses.JNLayoutObject layoutObject) {
        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        frame_text.GetComponent<Text>().text = layoutObject.texts[1];
        frame_text2.GetComponent<Text>().text = layoutObject.texts[2];
        frame_text3.GetComponent<Text>().text = layoutObject.texts[3];
        frame_text4.GetComponent<Text>().text = layoutObject.texts[4];
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/professions/" + layoutObject.icons[0]);

        if (!frame_button_1.GetComponent<Button>().enabled)
        {
            frame_button_1.GetComponent<Button>().enabled = true;
        }

        // In the links list, even indexes are button labels and the odd index after each one is
        // that button's URL base.
        frame_button_text_1.GetComponent<TextMeshProUGUI>().text = layoutObject.links[2];
        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            // The input field's text is read when the button is clicked, not when the frame is
            // populated.
            frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[3] + "&n=" + input_field.GetComponent<InputField>().text, "1");
        });

        if (!frame_button_2.GetComponent<Button>().enabled)
        {
            frame_button_2.GetComponent<Button>().enabled = true;
        }

        frame_button_text_2.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
        frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1] + "&n=" + input_field.GetComponent<InputField>().text, "1");
        });

        gameObject.GetComponent<destroyer>().height = 195; //195
    }
    /// <summary>
    /// texts[0] to texts[7] fill the labels, texts[8] picks the attack icon, texts[9] to texts[11]
    /// drive the slider, texts[12] is the race number and texts[13] onwards are table rows.
    /// icons[0] is the unit icon and the optional icons[1] of "-1" marks the unit unavailable.
    /// links[0] is the button label and links[1] is the URL base.
    /// </summary>
    public void populate_unit(watcherClasses.JNLayoutObject layoutObject)
    {
        float tmpFloat = 0;
        // Rows start at index 13 because indexes 0 to 12 are the fixed fields above.
        int iteratorInt = 13;
        
        int height = 0;//for the object
        int row_height = 0;//for top content row
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        frame_text.GetComponent<Text>().text = layoutObject.texts[1];
        frame_text2.GetComponent<Text>().text = layoutObject.texts[2];
        frame_text3.GetComponent<Text>().text = layoutObject.texts[3];
        frame_text4.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[4];
        frame_text5.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[5];
        frame_text6.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[6];
        frame_text7.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[7];

        // texts[12] must parse as an int that get_race_icon can look up.
        frame_icon3.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/" + get_race_icon(int.Parse(layoutObject.texts[12])));

        // An attack type other than "1", "2" or "3" leaves frame_icon2 showing whatever sprite it
        // already had.
        if (layoutObject.texts[8] == "1")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-sword");
        }
        else if (layoutObject.texts[8] == "2")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-bow");
        }
        else if (layoutObject.texts[8] == "3")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-lightning");
        }
        // Unlike the profession frame, the checkpoint here is texts[9] alone and the initial count
        // is texts[11].
        slider.GetComponent<sliderController> ().sliderCheckpoint = int.Parse (layoutObject.texts [9]);
        slider.GetComponent<sliderController> ().sliderMax = int.Parse (layoutObject.texts [10]);
        
        if (int.Parse (layoutObject.texts [11]) > 0) {
            tmpFloat = System.Convert.ToSingle (layoutObject.texts [11]) / slider.GetComponent<sliderController> ().sliderMax;
        } else {
            tmpFloat = 0;
        }
        Debug.Log ("Slider " + tmpFloat);
        slider.GetComponent<Slider>().value = tmpFloat;
        input_field.GetComponent<InputField> ().text = layoutObject.texts [11];

        //populate table content...
        for (; iteratorInt < layoutObject.texts.Count; iteratorInt++)
        {
			int actual_text_height = 0;
            // vec only sets where the row first appears. The next line overwrites its local
            // position.
            Vector3 vec = new Vector3(320, row_height - 25, 0);
            // Each remaining text becomes a row parented to this object. Row n sits at y −(125 +
            // the sum of the earlier row heights plus 10 each). Two rows measuring 20 px and 40 px
            // go to y −125 and y −155 and leave row_height at 90.
            GameObject row = objectManager.Instantiate(prefabs[0], vec, gameObject);
            row.transform.localPosition = new Vector3(77, (125 + row_height) * -1, 0);
            row.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[iteratorInt];
			// The width is fixed at 425 and the height is fitted to the wrapped text. The same
			// preferredHeight is then cut down to an int to space the next row.
			row.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2 (425, row.GetComponent<TextMeshProUGUI> ().preferredHeight);
			actual_text_height = (int)row.GetComponent<TextMeshProUGUI> ().preferredHeight;
            row_height += actual_text_height + 10;
        }
        // With no rows, row_height becomes 35. The 35 subtracted in the height formulas below then
        // cancels it, leaving the base sizes.
        if (row_height == 0)
        {
            row_height += 35;
        }

        //button
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        if (!frame_button_2.GetComponent<Button>().enabled)
        {
            frame_button_2.GetComponent<Button>().enabled = true;
        }
        if (frame_button_2.activeSelf)
        {
            frame_button_2.SetActive(false);
        }
        frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_text_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[0], 0);
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1] + "&c=1&n=" + slider.GetComponent<sliderController>().hiddenValue, "1");
        });

        // The tile is 150 plus whatever row height is beyond 35. For example, a row_height of 90
        // gives a 205 px tile and a final height of 210 + 90 − 35 = 265.
        if (row_height > 35)
        {
            height = 150 + row_height - 35;
        }
        else
        {
            height = 150;
        }

        frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, height);

        // icons[1] is optional. Only "-1" shows frame_text8 and the overlay, and any other value
        // or a missing entry hides both.
        if (layoutObject.icons.Count > 1)
        {
            if (layoutObject.icons[1] == "-1")
            {
                frame_text8.SetActive(true);
                disabled_shadow.SetActive(true);
                // The overlay is made 58 px taller than the tile, and moving it to the last
                // sibling draws it on top of every other child of the frame.
                disabled_shadow.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, height + 58);
                disabled_shadow.transform.SetAsLastSibling();
            }else
            {
                disabled_shadow.SetActive(false);
                frame_text8.SetActive(false);
            }
        }else
        {
            disabled_shadow.SetActive(false);
            frame_text8.SetActive(false);
        }
        // The final height runs 60 px beyond the tile height worked out above.
        gameObject.GetComponent<destroyer>().height = 210 + row_height - 35;
    }
    /// <summary>
    /// Follows populate_unit but differs in these ways: rows start 20 px higher, the input field is
    /// reset to "0", the tile base is 140, and the final base is 200. It wires two buttons, hides
    /// both when the unit is unavailable, and hides each one whose URL is empty.
    /// </summary>
    public void populate_unit_v2(watcherClasses.JNLayoutObject layoutObject) {
        float tmpFloat = 0;
        int iteratorInt = 13;

        int height = 0;//for the object
        int row_height = 0;//for top content row
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        frame_text.GetComponent<Text>().text = layoutObject.texts[1];
        frame_text2.GetComponent<Text>().text = layoutObject.texts[2];
        frame_text3.GetComponent<Text>().text = layoutObject.texts[3];
        frame_text4.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[4];
        frame_text5.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[5];
        frame_text6.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[6];
        frame_text7.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[7];

        frame_icon3.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/" + get_race_icon(int.Parse(layoutObject.texts[12])));

        if (layoutObject.texts[8] == "1")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-sword");
        }
        else if (layoutObject.texts[8] == "2")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-bow");
        }
        else if (layoutObject.texts[8] == "3")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-lightning");
        }
        slider.GetComponent<sliderController>().sliderCheckpoint = int.Parse(layoutObject.texts[9]);
        slider.GetComponent<sliderController>().sliderMax = int.Parse(layoutObject.texts[10]);

        if (int.Parse(layoutObject.texts[11]) > 0)
        {
            tmpFloat = System.Convert.ToSingle(layoutObject.texts[11]) / slider.GetComponent<sliderController>().sliderMax;
        }
        else
        {
            tmpFloat = 0;
        }
        Debug.Log("Slider " + tmpFloat);
        slider.GetComponent<Slider>().value = tmpFloat;
        input_field.GetComponent<InputField>().text = "0";//this is the 2 way attachment input field for number of units to send

        //populate table content...
        for (; iteratorInt < layoutObject.texts.Count; iteratorInt++)
        {
            int actual_text_height = 0;
            Vector3 vec = new Vector3(320, row_height - 25, 0);
            GameObject row = objectManager.Instantiate(prefabs[0], vec, gameObject);
            // Rows begin at y −105 here, against −125 in populate_unit.
            row.transform.localPosition = new Vector3(77, (105 + row_height) * -1, 0);
            row.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[iteratorInt];
            row.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(425, row.GetComponent<TextMeshProUGUI>().preferredHeight);
            actual_text_height = (int)row.GetComponent<TextMeshProUGUI>().preferredHeight;
            row_height += actual_text_height + 10;
        }
        if (row_height == 0)
        {
            row_height += 35;
        }

        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);

        //upkeep and capacity
        frame_button_1.SetActive(true);
        // Button 1 is activated and its old listeners cleared before the new request is wired.
        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_text_1.GetComponent<TextMeshProUGUI>().text = layoutObject.links[2];
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Both buttons send the same typed count as n, each to its own URL base, links[3] for
            // button 1 and links[1] for button 2.
            frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[3] + "&n=" + input_field.GetComponent<InputField>().text, "1");
        });

        //manage
        frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_text_2.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1] + "&n=" + input_field.GetComponent<InputField>().text, "1");
        });

        // Example: a row_height of 35 or less gives a 140 px tile, and a row_height of 95 gives
        // 200.
        if (row_height > 35)
        {
            height = 140 + row_height - 35;
        }
        else
        {
            height = 140;
        }

        frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, height);

        // This block sets the buttons' visibility first. The empty-URL checks that follow must run
        // after it, or it would show a button again that has no link.
        if (layoutObject.icons.Count > 1)
        {
            if (layoutObject.icons[1] == "-1")
            {
                frame_text8.SetActive(true);
                disabled_shadow.SetActive(true);
                disabled_shadow.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, height + 58);
                disabled_shadow.transform.SetAsLastSibling();

                frame_button_1.SetActive(false);
                frame_button_2.SetActive(false);

            }
            else
            {
                disabled_shadow.SetActive(false);
                frame_text8.SetActive(false);

                frame_button_1.SetActive(true);
                frame_button_2.SetActive(true);

            }
        }
        else
        {
            disabled_shadow.SetActive(false);
            frame_text8.SetActive(false);

            frame_button_1.SetActive(true);
            frame_button_2.SetActive(true);
        }

        //override
        if (layoutObject.links[1] == string.Empty)
        {
            // An empty URL hides its button even when the unit is available, because this runs
            // after the availability block.
            frame_button_2.SetActive(false);
        }
        if (layoutObject.links[3] == string.Empty)
        {
            frame_button_1.SetActive(false);
        }

        // The final height is 60 px more than the tile, the same offset as populate_unit.
        gameObject.GetComponent<destroyer>().height = 200 + row_height - 35;
    }
    /// <summary>
    /// Takes a raw string array instead of a layout object. With the default target of −1 the
    /// button links to army_manage.php built from texts[1], texts[11] and texts[3]. A positive
    /// target builds a reinforcements link, so target 12 with texts[3] of "7" gives
    /// "_specific.php?s=2&amp;a=reinforcements&amp;p1=12&amp;p2=7". Zero or any other negative
    /// target leaves target_url empty.
    /// </summary>
    public void populate_unit_row(string[] texts, int target = -1)
    {
        int iteratorInt = 13;
        int row_height = 0;
        string target_url = string.Empty;
        if (target == -1)
        {
            target_url =  "army_manage.php?c=1&a=" + texts[1] + "&p=" + texts[11] + "&i=" + texts[3];
        }else
        {
            if (target > 0)
            {
                target_url = "_specific.php?s=2&a=reinforcements&p1=" + target + "&p2=" + texts[3];
            }
        }
        // In this layout texts[2] is the title, texts[5] and texts[7] to texts[10] are the labels,
        // texts[6] is the attack type, texts[4] is the icon and texts[12] is the race. Rows start
        // at texts[13].
        frame_title.GetComponent<TextMeshProUGUI>().SetText(texts[2], 0);
        frame_text3.GetComponent<TextMeshProUGUI>().SetText(texts[5], 0);
        frame_text4.GetComponent<TextMeshProUGUI>().SetText(texts[7], 0);
        frame_text5.GetComponent<TextMeshProUGUI>().SetText(texts[8], 0);
        frame_text6.GetComponent<TextMeshProUGUI>().SetText(texts[9], 0);
        frame_text7.GetComponent<TextMeshProUGUI>().SetText(texts[10], 0);

        if (texts[6] == "1")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-sword");
        }
        else if (texts[6] == "2")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-bow");
        }
        else if (texts[6] == "3")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-lightning");
        }

        //populate table content...
        for (; iteratorInt < texts.Length; iteratorInt++)
        {
            int actual_text_height = 0;
            Vector3 vec = new Vector3(320, row_height - 25, 0);
            GameObject row = objectManager.Instantiate(prefabs[0], vec, gameObject);

            // Rows start 65 px down, with the same 10 px gap after each measured row as the other
            // layouts.
            row.transform.localPosition = new Vector3(77, (65 + row_height) * -1, 0);
            row.GetComponent<TextMeshProUGUI>().text = texts[iteratorInt];
            row.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(425, row.GetComponent<TextMeshProUGUI>().preferredHeight);
            actual_text_height = (int)row.GetComponent<TextMeshProUGUI>().preferredHeight;
            row_height += actual_text_height + 10;
        }
        // With no rows, row_height becomes 40, which makes the background 100 + 40 − 30 = 110 px
        // tall.
        if (row_height == 0)
        {
            row_height += 40;
        }

        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + texts[4]);

        if (!frame_button_1.GetComponent<Button>().enabled)
        {
            frame_button_1.GetComponent<Button>().enabled = true;
        }
        frame_icon3.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/" + get_race_icon(int.Parse(texts[12])));

        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        // When no target URL was built, a click only runs disableButton and sends no request.
        if (target_url != string.Empty)
        {
            frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
            {
                frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(target_url, "1");
            });
        }
        // The button's rect is given the same size as the shadow behind it. For example, a
        // row_height of 40 gives 550 × 110.
        gameObject.GetComponent<directorContentFrame>().shadow.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(550, 100 + row_height - 30);
        gameObject.GetComponent<directorContentFrame>().frame_button_1.GetComponent<RectTransform>().sizeDelta = new Vector2(550, 100 + row_height - 30);

        // This layout reports its height through recycleGameObject instead of destroyer.
        gameObject.GetComponent<recycleGameObject>().height = 100 + row_height - 30;
    }
    /// <summary>
    /// texts[2] is the current count and texts[3] is the maximum. texts[4] to texts[7] are labels,
    /// texts[8] is the attack type, texts[10] is the label for the maximum, texts[11] is the race
    /// and texts[12] onwards are rows. links[0] takes the slider value as p3 and links[1] is sent
    /// as it stands.
    /// </summary>
    public void populate_unit_manager(watcherClasses.JNLayoutObject layoutObject)
    {
        int iteratorInt = 12;
        int row_height = 0;
        float tmpFloat = 0;
        int curr_val = 0;
        int max_val = 0;

        max_val = int.Parse(layoutObject.texts[3]);
        curr_val = int.Parse(layoutObject.texts[2]);

        // The checkpoint and the maximum are both set to the maximum from texts[3].
        slider.GetComponent<sliderController>().sliderCheckpoint = max_val;
        slider.GetComponent<sliderController>().sliderMax = max_val;
        // The current count is normalised against the maximum, so 30 of 120 gives 0.25. When
        // max_val is 0 or less the Slider value is not written and keeps whatever it held before.
        if (max_val > 0)
        {
            tmpFloat = (float)curr_val / (float)max_val;
            slider.GetComponent<Slider>().value = tmpFloat;
        }else
        {
            tmpFloat = 0;
        }
        // This input field is reached through the slider's sliderController, not through this
        // class's input_field.
        slider.GetComponent<sliderController>().input_field.GetComponent<InputField>().text = curr_val.ToString();

        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        frame_text4.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[4];
        frame_text5.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[5];
        frame_text6.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[6];
        frame_text7.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[7];

        frame_icon3.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/" + get_race_icon(int.Parse(layoutObject.texts[11])));

        if (layoutObject.texts[8] == "1")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-sword");
        }
        else if (layoutObject.texts[8] == "2")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-bow");
        }
        else if (layoutObject.texts[8] == "3")
        {
            frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/icon-lightning");
        }
        //populate table content...
        for (; iteratorInt < layoutObject.texts.Count; iteratorInt++)
        {
            int actual_text_height = 0;
            Vector3 vec = new Vector3(320, row_height - 25, 0);
            GameObject row = objectManager.Instantiate(prefabs[0], vec, gameObject);

            row.transform.localPosition = new Vector3(77, (100 + row_height) * -1, 0);
            // Rows in this layout use legacy Text, so the prefab at index 0 for this frame must
            // carry Text.
            row.GetComponent<Text>().text = layoutObject.texts[iteratorInt];
            row.GetComponent<Text>().rectTransform.sizeDelta = new Vector2(425, row.GetComponent<Text>().preferredHeight);
            actual_text_height = (int)row.GetComponent<Text>().preferredHeight;
            row_height += actual_text_height + 10;
        }
        if (row_height == 0)
        {
            row_height += 40;
        }

        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_1.GetComponent<Button>().enabled = true;
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0] + "&p3=" + slider.GetComponent<sliderController>().hiddenValue, "1");
        });
        // Button 1 is wired but then made inactive, and this method does not show it again.
        if (frame_button_1.activeSelf)
        {
            frame_button_1.SetActive(false);
        }

        frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_2.GetComponent<Button>().enabled = true;
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1], "1");
        });

        //slider_max_text
        input_field2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[10], 0);

        // The empty-row minimum of 40 cancels the subtracted 40, so a frame with no rows reports
        // 240.
        gameObject.GetComponent<recycleGameObject>().height = 240 + row_height - 40;
    }
    /// <summary>
    /// links[1] is a product id. It is used to look up a local price, to build the buy.php request
    /// and to start the purchase. links[0] is the button label, icons[0] is the icon and texts[0]
    /// to texts[2] fill the text slots.
    /// </summary>
    public void populate_coin_pack(watcherClasses.JNLayoutObject layoutObject)
    {
        // The manager is reached through the shared watcherClasses.vault.data.watcherObject, not
        // through this frame.
        string local_price = watcherClasses.vault.data.watcherObject.GetComponent<MyIAPManager>().returnLocalPrice(layoutObject.links[1]);
        Debug.Log(local_price);
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        // Turns each two-character sequence of backslash and n sent by the server into a real line
        // break, then appends the local price between spaces.
        frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1].Replace("\\n", "\n") + " " + local_price + " ";
        frame_text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[2];

        frame_button_text_1.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();

        if (!frame_button_1.GetComponent<Button>().enabled)
        {
            frame_button_1.GetComponent<Button>().enabled = true;
        }

        // Three listeners run in order on each click: disableButton, then the buy.php request,
        // then OnPurchaseClicked with the same product id.
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer> ().disableButton ();
        });
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer> ().downloadUrl ("buy.php?buyCoins=" + layoutObject.links[1], "1","1");
        });
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            watcherClasses.vault.data.watcherObject.GetComponent<MyIAPManager> ().OnPurchaseClicked (layoutObject.links[1]);
        });
    }
    /// <summary>
    /// A plain frame with an icon, three texts and one button. links[0] is the button label and
    /// links[1] is the URL. The height component is not changed.
    /// </summary>
    public void populate_alchemy_project(watcherClasses.JNLayoutObject layoutObject)
    {
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        frame_text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[2];

        frame_button_text_1.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
        if (!frame_button_1.GetComponent<Button>().enabled)
        {
            frame_button_1.GetComponent<Button>().enabled = true;
        }
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1], "1");
        });
    }
    /// <summary>
    /// icons[1] is a completion percentage, and an icons[2] of "1" switches the frame and border to
    /// the v3 art. links[0] is the button label and links[1] is its URL.
    /// </summary>
    public void populate_zone(watcherClasses.JNLayoutObject layoutObject)
    {
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        // The invariant culture makes a decimal point parse the same way whatever the device
        // locale.
        float percent = System.Single.Parse(layoutObject.icons[1], CultureInfo.InvariantCulture);
        float remaining = 1 - (percent / 100);
        // The bar is pulled in from the right by the unfinished share of 430 px. At 25 % the
        // offset is −322.5, at 100 % it is 0 (full) and at 0 % it is −430 (empty).
        float bar_offset = (430*remaining)*-1;
        if (layoutObject.icons[2] == "1")
        {
            icon_border.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/border_brown");
            frame_tile.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_tile_v3");
            frame_top.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_top_v3");
            frame_bottom.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_bottom_v3");
        }
        else
        {
            icon_border.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/border_thin");
            frame_tile.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_tile");
            frame_top.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_top");
            frame_bottom.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_bottom");
        }
        // A zero offsetMin keeps the bar's left edge on its parent, so only the right edge moves.
        progress_bar.GetComponent<Image>().rectTransform.offsetMin = new Vector2(0, 0);
        progress_bar.GetComponent<Image>().rectTransform.offsetMax = new Vector2(bar_offset, 0);

        frame_button_text_1.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
        if (!frame_button_1.GetComponent<Button>().enabled)
        {
            frame_button_1.GetComponent<Button>().enabled = true;
        }
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1], "1");
        });
    }

    /// <summary>
    /// Button 1 always uses links[0] as its label and links[1] as its URL. A second button with
    /// texts[3] beside it appears only when links has exactly four entries.
    /// </summary>
    public void populate_temple(watcherClasses.JNLayoutObject layoutObject)
    {
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        frame_text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[2];
        frame_button_text_1.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
        if (!frame_button_1.GetComponent<Button>().enabled)
        {
            frame_button_1.GetComponent<Button>().enabled = true;
        }
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1], "1");
        });
        //target 2
        if(layoutObject.links.Count == 4)
        {
            // With exactly four links, button 2 uses links[2] as its label and links[3] as its
            // URL. Any other count hides button 2 and frame_text3.
            frame_button_2.SetActive(true);
            frame_text3.SetActive(true);
            frame_text3.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[3];
            frame_button_text_2.GetComponent<TextMeshProUGUI>().text = layoutObject.links[2];
            frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
            if (!frame_button_2.GetComponent<Button>().enabled)
            {
                frame_button_2.GetComponent<Button>().enabled = true;
            }
            frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
            {
                frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[3], "1");
            });
        }else
        {
            frame_button_2.SetActive(false);
            frame_text3.SetActive(false);
        }
        // The temple frame has a fixed height of 223, whether or not the second button is shown.
        gameObject.GetComponent<destroyer>().height = 223;
    }

    /// <summary>
    /// texts[1] holds entries separated by '|', each with seven ':' fields: label, colour index 1,
    /// text 2, URL 1, colour index 2, text 3, URL 2. For example, "Sound:2:On:urlA:1:Off:urlB"
    /// gives a green button for urlA and a red one for urlB. An entry with fewer than seven fields
    /// throws.
    /// </summary>
    public void populate_settings(watcherClasses.JNLayoutObject layoutObject)
    {
        int iteratorInt = 0;
        int height = 50;
        // Colour indexes 1 to 3 pick red, green or blue button art. Index 0 appends nothing, and
        // an index above 3 throws.
        var colors = new List<string>();
        colors.Add(string.Empty);
        colors.Add("red");
        colors.Add("green");
        colors.Add("blue");
        string[] tmpArray;
        

        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        tmpArray = layoutObject.texts[1].Split('|');
        for(; iteratorInt < tmpArray.Length; iteratorInt++)
        {
            string[] tmpArray2;
            tmpArray2 = tmpArray[iteratorInt].Split(':');
            
            // Entries are placed 70 px apart, starting 50 px down. The tile ends up 70 px per
            // entry, so three entries leave height at 260 and a 210 px tile.
            Vector3 vec = new Vector3(320, (height) * -1, 0);
            GameObject layoutElement = objectManager.Instantiate(prefabs[0], vec, gameObject);
            layoutElement.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(tmpArray2[0], 0);
            layoutElement.GetComponent<directorSimpleContent>().textObject2.GetComponent<TextMeshProUGUI>().SetText(tmpArray2[2], 0);
            layoutElement.GetComponent<directorSimpleContent>().textObject3.GetComponent<TextMeshProUGUI>().SetText(tmpArray2[5], 0);

            // These locals are declared inside the loop, so each lambda captures its own entry's
            // URLs, not the values from the last iteration.
            string tmpUrl = tmpArray2[3];
            string tmpUrl2 = tmpArray2[6];



            // An empty URL hides that button instead of wiring it. The colour index is parsed only
            // when the button is shown.
            if (tmpUrl != string.Empty)
            {
                layoutElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_"+colors[int.Parse(tmpArray2[1])]);
                layoutElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.RemoveAllListeners();
                layoutElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(() =>
                {
                    layoutElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<watcherClasses.talkToServer>().downloadUrl(tmpUrl, "1");
                });
            }
            else
            {
                layoutElement.GetComponent<directorSimpleContent>().buttonObject.SetActive(false);
            }

            if (tmpUrl2 != string.Empty)
            {
                layoutElement.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colors[int.Parse(tmpArray2[4])]);
                layoutElement.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Button>().onClick.RemoveAllListeners();
                layoutElement.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Button>().onClick.AddListener(() =>
                {
                    layoutElement.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<watcherClasses.talkToServer>().downloadUrl(tmpUrl2, "1");
                });
            }
            else
            {
                layoutElement.GetComponent<directorSimpleContent>().buttonObject2.SetActive(false);
            }
            layoutElement.transform.localPosition = new Vector3(0, (height) * -1, 0);
            height += 70; // 70 per element
        }
         frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, height-50);
        
        // The reported height stays 198 however many entries were added.
        gameObject.GetComponent<recycleGameObject>().height = 198;
    }

    /// <summary>
    /// Sets both sliders from the current volumes of the shared music and sounds AudioSources,
    /// which are in the range 0 to 1.
    /// </summary>
    public void populate_settings_music(watcherClasses.JNLayoutObject layoutObject)
    {
        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        frame_text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[2];
        gameObject.GetComponent<soundController>().sliderMusic.GetComponent <Slider>().value = watcherClasses.vault.data.music.GetComponent<AudioSource>().volume;
        gameObject.GetComponent<soundController>().sliderSounds.GetComponent <Slider>().value = watcherClasses.vault.data.sounds.GetComponent<AudioSource>().volume;
        gameObject.GetComponent<recycleGameObject>().height = 198;
    }

    /// <summary>
    /// texts[5] plus texts[7] is the checkpoint, texts[6] is the maximum and texts[7] is the
    /// initial count. A texts[2] of "2" shows the price input with texts[4] as its label. links[0]
    /// is a colour index, links[1] is the label and links[2] is the URL base.
    /// </summary>
    public void populate_ah_resource(watcherClasses.JNLayoutObject layoutObject)
    {
        var colors = new List<string>();
        colors.Add(string.Empty);
        colors.Add("red");
        colors.Add("green");
        colors.Add("blue");
        float tmpFloat = 0;
        slider.GetComponent<sliderController>().sliderCheckpoint = int.Parse(layoutObject.texts[5]) + int.Parse(layoutObject.texts[7]);
        slider.GetComponent<sliderController>().sliderMax = int.Parse(layoutObject.texts[6]);
        if (int.Parse(layoutObject.texts[7]) > 0)
        {
            tmpFloat = System.Convert.ToSingle(layoutObject.texts[7]) / slider.GetComponent<sliderController>().sliderMax;
        }
        slider.GetComponent<Slider>().value = tmpFloat;
        input_field.GetComponent<InputField>().text = layoutObject.texts[7];

        // Only mode "2" shows the second input. When it is hidden its text is still read and
        // appended as pr on click.
        if (layoutObject.texts[2] == "2")
        {
            input_field2.SetActive(true);
            frame_text4.SetActive(true);
            frame_text4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4], 0);
        }else
        {
            input_field2.SetActive(false);
            frame_text4.SetActive(false);
        }

        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        frame_text3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3], 0);
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        if (!frame_button_2.GetComponent<Button>().enabled)
        {
            frame_button_2.GetComponent<Button>().enabled = true;
        }
        // frame_button_2 is set up while inactive, and this method never shows it.
        if (frame_button_2.activeSelf)
        {
            frame_button_2.SetActive(false);
        }
        frame_button_2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colors[int.Parse(layoutObject.links[0])]);
        frame_button_text_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[1], 0);
        frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            // The slider's hiddenValue goes out as n and the second input's text as pr, both read
            // when the button is clicked.
            frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[2] + "&c=1&n=" + slider.GetComponent<sliderController>().hiddenValue + "&pr=" + input_field2.GetComponent<InputField>().text, "1");
        });
        gameObject.GetComponent<recycleGameObject>().height = 195; //195
    }
    /// <summary>
    /// When icons[0] is "gold", the amount input is shown, reset to 0 and frame_text3 is moved to x
    /// 230. links[0] is a base path to which "?b=1&amp;n=" is appended, so it must not carry a
    /// query string of its own.
    /// </summary>
    public void populate_buy_land(watcherClasses.JNLayoutObject layoutObject)
    {
        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        frame_text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[2];
        frame_text3.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[3];

        if(layoutObject.icons[0] == "gold")
        {
            input_field.SetActive(true);
            frame_icon2.SetActive(true);
            input_field.GetComponent<InputField>().text = 0.ToString();
            frame_text3.transform.localPosition = new Vector3(230, 0, 0);
        }else
        {
            // When the input is hidden, its current text is still sent as n on click.
            input_field.SetActive(false);
            
        }
        if (!frame_button_2.GetComponent<Button>().enabled)
        {
            frame_button_2.GetComponent<Button>().enabled = true;
        }
        frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0] + "?b=1&n=" + input_field.GetComponent<InputField>().text, "1");
        });
        gameObject.GetComponent<recycleGameObject>().height = 210;
    }
    /// <summary>
    /// A title, one text and one button. links[0] is the label and links[1] is the URL, and a click
    /// disables the button before sending.
    /// </summary>
    public void populate_declaration(watcherClasses.JNLayoutObject layoutObject)
    {
        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        if (!frame_button_2.GetComponent<Button>().enabled)
        {
            frame_button_2.GetComponent<Button>().enabled = true;
        }
        frame_button_text_2.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
        frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1], "1");
        });
        gameObject.GetComponent<recycleGameObject>().height = 195; //195
    }

    /// <summary>
    /// After the title and intro, texts come in pairs, one pair per row, and links come in groups
    /// of five per row. The row starting at texts[i] uses links[url] to links[url+4], so the second
    /// row, at i = 4, reads links[5] to links[9].
    /// </summary>
    public void populate_war_targets(watcherClasses.JNLayoutObject layoutObject)
    {
        //2 per row
        int i = 2;
        int url = 0;
        int height = 90;
        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        // Forcing the mesh update makes preferredHeight reflect the new text straight away, so the
        // rows can be placed below it.
        frame_text.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
        // Rows start under a 90 px header plus the measured intro text.
        height += (int)frame_text.GetComponent<TextMeshProUGUI>().preferredHeight;

        for (; i < layoutObject.texts.Count; i += 2, url += 5)
        {
            int actual_text_height = 0;
            Vector3 vec = new Vector3(320, height - 25, 0);
            GameObject layoutElement = objectManager.Instantiate(prefabs[0], vec, gameObject);

            layoutElement.transform.localPosition = new Vector3(0, (height) * -1, 0);

            // Each row keeps its three URLs on its directorSimpleContent. The click lambdas read
            // them from there when clicked.
            layoutElement.GetComponent<directorSimpleContent>().storedString1 = layoutObject.links[url];  //btn1 target
            layoutElement.GetComponent<directorSimpleContent>().storedString2 = layoutObject.links[url+2];//btn2 hide
            layoutElement.GetComponent<directorSimpleContent>().storedString3 = layoutObject.links[url+4];//btn3 hostile

            layoutElement.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[i];
            layoutElement.GetComponent<directorSimpleContent>().textObject2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[i + 1];

            layoutElement.GetComponent<directorSimpleContent>().textObject3.GetComponent<TextMeshProUGUI>().text = layoutObject.links[url + 1];//hide text
            // buttonObject is shown only when both links[url] and links[url+1] are non-empty, and
            // then it shows links[url+3] as its text.
            if (layoutObject.links[url] != string.Empty && layoutObject.links[url+1] != string.Empty)
            {
                layoutElement.GetComponent<directorSimpleContent>().buttonObject.SetActive(true);
                layoutElement.GetComponent<directorSimpleContent>().textObject4.GetComponent<TextMeshProUGUI>().text = layoutObject.links[url+3];//target text
                //set target
                layoutElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // This sends storedString2, which is links[url+2].
                    layoutElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutElement.GetComponent<directorSimpleContent>().storedString2, "1");
                });
            }
            else
            {
                layoutElement.GetComponent<directorSimpleContent>().buttonObject.SetActive(false);
            }
            Debug.Log("links(" + url + "):" + layoutObject.links[url]);
            Debug.Log("links(" + url + "+1):" + layoutObject.links[url + 1]);
            Debug.Log("links(" + url + "+2):" + layoutObject.links[url + 2]);
            Debug.Log("links(" + url + "+3):" + layoutObject.links[url + 3]);
            Debug.Log("links(" + url + "+4):" + layoutObject.links[url + 4]);
            //hide
            layoutElement.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Button>().onClick.AddListener(() =>
            {
                // buttonObject2 sends storedString3, which is links[url+4]. The row's
                // directorMessageRow button below sends storedString1, which is links[url].
                layoutElement.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutElement.GetComponent<directorSimpleContent>().storedString3, "1");
            });
            layoutElement.GetComponent<directorMessageRow>().button.GetComponent<Button>().onClick.AddListener(() =>
            {
                layoutElement.GetComponent<directorMessageRow>().button.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutElement.GetComponent<directorSimpleContent>().storedString1, "1");
            });

            // Each row takes a fixed 60 px plus 10. With a 40 px intro, rows start at 130, and two
            // rows end at 270, giving a 200 px tile and a reported height of 258.
            actual_text_height = 60;
            height += actual_text_height + 10;
        }
        frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, height - 70);
        gameObject.GetComponent<recycleGameObject>().height = height - 12; 
    }

    /// <summary>
    /// Fills the title and the texts from texts[0] to texts[3]. The button sends links[0] after
    /// disabling itself. The height is fixed at 213.
    /// </summary>
    public void populate_castle_upgrade(watcherClasses.JNLayoutObject layoutObject)
    {
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        frame_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1], 0);
        frame_text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);
        frame_text3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3], 0);
        frame_text4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3], 0);
        frame_text5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3], 0);

        if (!frame_button_1.GetComponent<Button>().enabled)
        {
            frame_button_1.GetComponent<Button>().enabled = true;
        }

        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer>().disableButton();
        });
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0], "1");
        });
        gameObject.GetComponent<recycleGameObject>().height = 213;
    }

    /// <summary>
    /// The four input_field slots each hold a directorSimpleContent with two texts and two fill
    /// images. texts[5] to texts[20] fill them in groups of four: text, text, fill, fill.
    /// </summary>
    public void populate_castle_vault(watcherClasses.JNLayoutObject layoutObject)
    {
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        frame_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1], 0);
        frame_text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);
        frame_text3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3], 0);
        frame_text4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4], 0);
        input_field.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[5], 0);
        input_field.GetComponent<directorSimpleContent>().textObject2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[6], 0);
        // Fill values are parsed with the invariant culture, and Image.fillAmount keeps them
        // within 0 to 1.
        input_field.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().fillAmount = float.Parse(layoutObject.texts[7], CultureInfo.InvariantCulture);
        input_field.GetComponent<directorSimpleContent>().iconObject2.GetComponent<Image>().fillAmount = float.Parse(layoutObject.texts[8], CultureInfo.InvariantCulture);

        input_field2.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[9], 0);
        input_field2.GetComponent<directorSimpleContent>().textObject2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[10], 0);
        input_field2.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().fillAmount = float.Parse(layoutObject.texts[11], CultureInfo.InvariantCulture);
        input_field2.GetComponent<directorSimpleContent>().iconObject2.GetComponent<Image>().fillAmount = float.Parse(layoutObject.texts[12], CultureInfo.InvariantCulture);

        input_field3.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[13], 0);
        input_field3.GetComponent<directorSimpleContent>().textObject2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[14], 0);
        input_field3.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().fillAmount = float.Parse(layoutObject.texts[15], CultureInfo.InvariantCulture);
        input_field3.GetComponent<directorSimpleContent>().iconObject2.GetComponent<Image>().fillAmount = float.Parse(layoutObject.texts[16], CultureInfo.InvariantCulture);

        input_field4.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[17], 0);
        input_field4.GetComponent<directorSimpleContent>().textObject2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[18], 0);
        input_field4.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().fillAmount = float.Parse(layoutObject.texts[19], CultureInfo.InvariantCulture);
        input_field4.GetComponent<directorSimpleContent>().iconObject2.GetComponent<Image>().fillAmount = float.Parse(layoutObject.texts[20], CultureInfo.InvariantCulture);

        gameObject.GetComponent<recycleGameObject>().height = 178;
    }

    /// <summary>
    /// texts[0] of "-1" shows the unavailable overlay and texts[1] is the title. texts[2] is the
    /// progress caption or description, texts[3] is the upper text and texts[4] fills frame_text3.
    /// icons[1] is a percentage or empty, and icons[2] is a border sprite name or empty. links[0]
    /// is a colour index, links[1] is a label (empty hides the button), links[2] is its URL, and
    /// links[3] is a second URL.
    /// </summary>
    public void populate_rnb(watcherClasses.JNLayoutObject layoutObject)
    {
        float progress_width = 430;
        float y_pos = -44;
        float frame_height = 170;
        int top = 25;
        int bot = 25;
        int group_height = 228;
        string path = string.Empty;
        if (layoutObject.prefab == 52)
        {
            // For prefab 52 the icon folder depends on the name. "units/archer" loads from
            // images/icons/, while "farm" loads from images/icons/buildings/.
            if (layoutObject.icons[0].IndexOf("units") != -1)
            {
                path = "images/icons/";
            }else
            {
                path = "images/icons/buildings/";
            }
        }else
        {
            path = "images/icons/";
        }

        var colors = new List<string>();
        colors.Add(string.Empty);
        colors.Add("red");
        colors.Add("green");
        colors.Add("blue");

        frame_title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(path + layoutObject.icons[0]);
        if (layoutObject.texts[0] == "-1")
        {
            disabled_shadow.SetActive(true);
        }
        else
        {
            disabled_shadow.SetActive(false);
        }
        //progress bar exists
        if (layoutObject.icons[1] != string.Empty)
        {
            // With a percentage present, the bar replaces the description icon and text, and the
            // lower block is fixed at 55 px. The bar uses the same 430 px formula as
            // populate_zone.
            progress_bar_parent.SetActive(true);
            frame_text4.SetActive(false);
            shadow.SetActive(true);
            frame_icon2.SetActive(false);
            float percent = System.Single.Parse(layoutObject.icons[1], CultureInfo.InvariantCulture);
            float remaining = 1 - (percent / 100);
            float bar_offset = (progress_width * remaining) * -1;

            progress_bar.GetComponent<Image>().rectTransform.offsetMin = new Vector2(0, 0);
            progress_bar.GetComponent<Image>().rectTransform.offsetMax = new Vector2(bar_offset, 0);
            frame_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);

            bot = 55;
        }else
        {
            shadow.SetActive(false);
            progress_bar_parent.SetActive(false);
            frame_text4.SetActive(true);
            frame_icon2.SetActive(true);
            frame_text4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);
            frame_text4.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
            // Without a bar the description is measured, plus 4 px, with a floor of 50. A 30 px
            // description therefore counts as 50.
            bot = (int)frame_text4.GetComponent<TextMeshProUGUI>().preferredHeight + 4;
            if(bot < 50)
            {
                bot = 50;
            }
            frame_text4.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(422, bot);
        }
        
        if(layoutObject.icons[2] != string.Empty)
        {
            // icons[2] names the border sprite directly, and any non-empty value also switches the
            // frame pieces to the v3 art.
            icon_border.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/" + layoutObject.icons[2]);
            frame_tile.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_tile_v3");
            frame_top.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_top_v3");
            frame_bottom.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_bottom_v3");
        }else
        {
            icon_border.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/border_thin");
            frame_tile.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_tile");
            frame_top.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_top");
            frame_bottom.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/frames/content_frame_bottom");
        }

        frame_text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[3];
        frame_text2.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();

        frame_text3.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[4];
        

        // The upper text is measured after the forced update, with a floor of 50.
        top = (int)frame_text2.GetComponent<TextMeshProUGUI>().preferredHeight;

        if (top < 50)
        {
            top = 50;
        }
        frame_text2.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(422, top);

        y_pos = -100 + ((bot - 52) * -1);

        // Only the part of top + bot above 100 grows the frame. With top 80 and bot 70 the frame
        // is 220 and the group is 278. With top 50 and bot 50 they stay 170 and 228.
        if (top + bot > 100)
        {
            frame_height = 170 + (top + bot - 100);
            group_height += (int)(top + bot - 100);
        }

        frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, frame_height);
        // The overlay stays 58 px taller than the tile, as in the unit layouts.
        disabled_shadow.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, frame_height + 58);

        //button
        if (layoutObject.links[1] != string.Empty)
        {
            frame_button_1.SetActive(true);
            // links[0] must parse to a colour index from 0 to 3.
            frame_button_1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colors[int.Parse(layoutObject.links[0])]);
            if (!frame_button_1.GetComponent<Button>().enabled)
            {
                frame_button_1.GetComponent<Button>().enabled = true;
            }
            frame_button_text_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[1], 0);
            frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
            frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
            {
                frame_button_1.GetComponent<watcherClasses.talkToServer>().disableButton();
            });
            frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
            {
                frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[2], "1");
            });
        }
        else
        {
            frame_button_1.SetActive(false);
        }
        //target 2
        if (layoutObject.links.Count == 4)
        {
            // The second button only sends links[3]. Its label is not set and it does not call
            // disableButton first.
            frame_button_2.SetActive(true);
            frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
            frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
            {
                frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[3], "1");
            });
        }
        else
        {
            frame_button_2.SetActive(false);
        }

        // The grown group height is what this frame reports to destroyer.
        gameObject.GetComponent<destroyer>().height = group_height;
    }

    /// <summary>
    /// Fills a profession icon, a TextMeshPro title and three legacy Text slots. The height is
    /// fixed at 210.
    /// </summary>
    public void populate_soldiers_frame(watcherClasses.JNLayoutObject layoutObject)
    {
        frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/professions/" + layoutObject.icons[0]);
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        frame_text.GetComponent<Text>().text = layoutObject.texts[1];
        frame_text2.GetComponent<Text>().text = layoutObject.texts[2];
        frame_text3.GetComponent<Text>().text = layoutObject.texts[3];
        gameObject.GetComponent<recycleGameObject>().height = 210;
    }

    /// <summary>
    /// Three forms. Button 1 sends input_field as p1 to links[1], button 2 sends input_field2 to
    /// links[3], and button 3 sends input_field3 and input_field4 as p1 and p2 to links[5].
    /// links[0], links[2] and links[4] are the labels.
    /// </summary>
    public void populate_settings_account(watcherClasses.JNLayoutObject layoutObject)
    {
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        frame_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1], 0);
        frame_text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);
        frame_text3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3], 0);
        frame_text4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4], 0);
        frame_text5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[5], 0);
        input_field.GetComponent<InputField>().text = layoutObject.texts[6];
        input_field2.GetComponent<InputField>().text = layoutObject.texts[7];
        input_field3.GetComponent<InputField>().text = layoutObject.texts[8];
        input_field4.GetComponent<InputField>().text = layoutObject.texts[8];

        if (!frame_button_1.GetComponent<Button>().enabled)
        {
            frame_button_1.GetComponent<Button>().enabled = true;
        }
        if (!frame_button_2.GetComponent<Button>().enabled)
        {
            frame_button_2.GetComponent<Button>().enabled = true;
        }
        if (!frame_button_3.GetComponent<Button>().enabled)
        {
            frame_button_3.GetComponent<Button>().enabled = true;
        }
        // The listeners are cleared on all three buttons before any is rewired, so no earlier
        // request survives repopulation.
        frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_2.GetComponent<Button>().onClick.RemoveAllListeners();
        frame_button_3.GetComponent<Button>().onClick.RemoveAllListeners();

        //1
        frame_button_text_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[0], 0);
        
        frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
        {
            // EscapeDataString percent-encodes the typed text, so "a b&c" goes out as "a%20b%26c"
            // and cannot add query parameters of its own.
            frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1] + "&p1=" + System.Uri.EscapeDataString(input_field.GetComponent<InputField>().text), "1");
        });

        //2
        frame_button_text_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[2], 0);
        frame_button_2.GetComponent<Button>().onClick.AddListener(() =>
        {
            frame_button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[3] + "&p1=" + System.Uri.EscapeDataString(input_field2.GetComponent<InputField>().text), "1");
        });

        //3
        frame_button_text_3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[4], 0);
        frame_button_3.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Both values are escaped separately before being joined as p1 and p2.
            frame_button_3.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[5] + "&p1=" + System.Uri.EscapeDataString(input_field3.GetComponent<InputField>().text)+ "&p2=" + System.Uri.EscapeDataString(input_field4.GetComponent<InputField>().text), "1");
        });
        // The account frame has a fixed height of 358.
        gameObject.GetComponent<recycleGameObject>().height = 358;
    }

    /// <summary>
    /// texts[1], texts[3] and texts[4] are single-line labels sized to their own width and 26 px
    /// high. texts[5] is a wrapped description that can grow the frame. texts[6] replaces the
    /// button when icons[1] is "-1". links[0] and links[1] are the button's label and URL.
    /// </summary>
    public void populate_spell(watcherClasses.JNLayoutObject layoutObject)
    {
        float group_height = 160;
        float bot = 30;
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        frame_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1], 0);

        frame_text.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
        // The width is fitted to the measured text so that the positioning below can use it.
        Vector2 tmpVec = new Vector2(frame_text.GetComponent<TextMeshProUGUI>().preferredWidth, 26);
        frame_text.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = tmpVec;

        frame_text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);

        frame_text4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3], 0);
        frame_text4.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
        tmpVec = new Vector2(frame_text4.GetComponent<TextMeshProUGUI>().preferredWidth, 26);
        frame_text4.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = tmpVec;

        frame_text5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4], 0);
        frame_text5.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
        tmpVec = new Vector2(frame_text5.GetComponent<TextMeshProUGUI>().preferredWidth, 26);
        frame_text5.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = tmpVec;
        // Places frame_text4 so that it and frame_text5, with 20 px to spare, end at x 214. Widths
        // of 60 and 40 put it at x 94.
        frame_text4.transform.localPosition = new Vector3(214 - (frame_text4.GetComponent<TextMeshProUGUI>().preferredWidth + frame_text5.GetComponent<TextMeshProUGUI>().preferredWidth + 20), 0);

        frame_text3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[5], 0);
        frame_text3.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
        // The description is laid out 410 px wide and measured. Every pixel above 63 adds to the
        // group, so 100 px gives 197 and a reported height of 255.
        bot = frame_text3.GetComponent<TextMeshProUGUI>().preferredHeight;
        tmpVec = new Vector2(410, bot);
        frame_text3.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = tmpVec;

        if (bot > 63)
        {
            group_height += bot - 63;
        }
        // An unavailable spell has no button. Its reason text, texts[6], is shown and fitted to
        // 410 px instead.
        if (layoutObject.icons[1] == "-1")
        {
            frame_button_1.SetActive(false);
            frame_text6.SetActive(true);
            frame_text6.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[6], 0);
            frame_text6.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
            tmpVec = new Vector2(410, frame_text6.GetComponent<TextMeshProUGUI>().preferredHeight);
            frame_text6.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = tmpVec;
        }
        else
        {
            frame_text6.SetActive(false);
            frame_button_1.SetActive(true);
            if (!frame_button_1.GetComponent<Button>().enabled)
            {
                frame_button_1.GetComponent<Button>().enabled = true;
            }
            frame_button_1.GetComponent<Button>().onClick.RemoveAllListeners();
            frame_button_text_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[0], 0);
            frame_button_1.GetComponent<Button>().onClick.AddListener(() =>
            {
                frame_button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1], "1");
            });
        }

        // An icon name containing '/' is treated as a path under images/icons/, and any other name
        // is looked up in images/icons/spells/.
        if (layoutObject.icons[0].IndexOf("/") != -1)
        {
            frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
            Debug.Log("images/icons/" + layoutObject.icons[0]);
        }
        else
        {
            frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/spells/" + layoutObject.icons[0]);
        }
        if (layoutObject.icons[1] == "-1")
        {
            disabled_shadow.SetActive(true);
        }
        else
        {
            disabled_shadow.SetActive(false);
        }
        // The overlay is sized even when hidden, so showing it later covers the full frame.
        disabled_shadow.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, group_height + 58);
        frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, group_height);
        gameObject.GetComponent<destroyer>().height = (int)group_height + 58;
    }

    /// <summary>
    /// Lays icons[] out as a grid inside shadow, then fills nine labels from texts[1] to texts[9].
    /// The extra grid height is added to the tile and to the reported height.
    /// </summary>
    public void populate_population(watcherClasses.JNLayoutObject layoutObject)
    {
        int padding = -276;
        int group_height = 0;
        int additional_height = 0;
        int iterator_i = 0;

        int population_height = 50;
        
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        if (layoutObject.icons.Count > 0)
        {
            shadow.SetActive(true);
            group_height += 46;
            // Icons step 46 px from x −276. The check runs after each icon is created but before
            // it is placed, so the icon that would land past x 280 starts a new row at −275. That
            // gives 13 per row. With 14 icons the 14th sits at (−275, −71), the group is 104, the
            // tile is 224 and the reported height is 282.
            for (; iterator_i < layoutObject.icons.Count; iterator_i++)
            {
                Vector3 vec = new Vector3(padding, (group_height - 25), 0);
                GameObject icons = objectManager.Instantiate(prefabs[1], vec, shadow);
                if (padding > 280)
                {
                    padding = -275;
                    group_height += 48;
                    population_height += 48;
                    additional_height += 46;
                    // Each wrap makes the shadow 48 px taller.
                    shadow.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(600, population_height);
                }
                icons.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[iterator_i]);
                icons.transform.localPosition = new Vector3(padding, (-25 - additional_height), 0);
                padding += 46;
            }
            group_height += 10;
            // When icons are present the overlay moves 58 px down, and without them it returns to
            // 0.
            disabled_shadow.transform.localPosition = new Vector3(0, -58, 0);
        }
        else
        {
            shadow.SetActive(false);
            disabled_shadow.transform.localPosition = new Vector3(0, 0, 0);
        }
        frame_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1], 0);
        frame_text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);
        frame_text3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3], 0);
        frame_text4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4], 0);
        frame_text5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[5], 0);
        frame_text6.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[6], 0);
        frame_text7.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[7], 0);
        frame_text8.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[8], 0);
        frame_text9.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[9], 0);
        frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, 120 + group_height);
        gameObject.GetComponent<recycleGameObject>().height = 178+ group_height;
    }

    /// <summary>
    /// Uses the same icon grid as populate_population, then lists texts after texts[0] as
    /// label/value pairs, one row 32 px apart. texts must therefore hold the title plus whole
    /// pairs, or the last iteration reads one past the end. i tracks the running y offset and
    /// doubles as the height.
    /// </summary>
    public void populate_stats(watcherClasses.JNLayoutObject layoutObject)
    {
        int padding = -276;
        int i = 46;
        int group_height = 0;
        int iterator_i = 0;

        int population_height = 50;
        frame_title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        if (layoutObject.icons.Count > 0)
        {
            shadow.SetActive(true);
            for (; iterator_i < layoutObject.icons.Count; iterator_i++)
            {
                // The wrap rule matches populate_population. Here group_height only shifts the
                // icons down, while i grows by 48 per wrap.
                Vector3 vec = new Vector3(padding, (i- 25), 0);
                GameObject icons = objectManager.Instantiate(prefabs[1], vec, shadow);
                if (padding > 280)
                {
                    padding = -275;
                    i += 48;
                    population_height += 48;
                    group_height += 46;
                    shadow.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(600, population_height);
                }
                icons.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[iterator_i]);
                icons.transform.localPosition = new Vector3(padding, (-25 - group_height), 0);
                padding += 46;
            }
            // With icons, a 46 px gap is left below the grid before the rows. Without icons, rows
            // start at 46.
            i += 46;
        }
        else
        {
            shadow.SetActive(false);
        }
        // Example: 5 icons and 3 pairs. i goes to 92, the rows sit at −92, −124 and −156, and i
        // ends at 188, giving a 148 px tile and a reported height of 206.
        for (iterator_i = 1; iterator_i < layoutObject.texts.Count; iterator_i += 2)
        {
            Vector3 vec = new Vector3(320, (i), 0);
            GameObject row = objectManager.Instantiate(prefabs[0], vec, gameObject);
            row.GetComponent<directorMessageRow>().frame_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[iterator_i], 0);
            row.GetComponent<directorMessageRow>().frame_text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[iterator_i+1], 0);
            row.transform.localPosition = new Vector3(0, (i) * -1, 0);
            i += 32;
        }
        if (i == 0)
        {
            i += 40;
        }
        frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, i - 40);
        gameObject.GetComponent<recycleGameObject>().height = 58 + i - 40;
    }

    /**
     * 
     * End of the other objects
     * 
     */
    public void enable_button( watcherClasses.JNLayoutObject layoutObject)
    {
        // Turns frame_button_1's Button component back on.
        Debug.Log("reenabled button");
        gameObject.GetComponent<directorContentFrame>().frame_button_1.GetComponent<Button>().enabled = true;
    }
}
