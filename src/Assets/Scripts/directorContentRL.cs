/*
 * Fills one reusable UI row from a JNLayoutObject, whose texts, links and icons lists carry the
 * row's content at fixed positions that differ per layout. Each populate method handles one
 * layout. It writes strings into text components, loads sprites from Resources by path and binds
 * button clicks to talkToServer.downloadUrl with a link taken from the layout object. Most methods
 * clear a button's listeners before adding one, so calling a populate method again does not stack
 * clicks from an earlier call. Most then write a derived height to recycleGameObject. The general
 * populate, populate_war_info, populate_end_turn and populate_empty also spawn child rows from the
 * prefabs array.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;

/// <summary>
/// The public GameObject fields are scene references; each populate method touches only the subset
/// its layout needs and leaves the others as they were.
/// </summary>
public class directorContentRL: MonoBehaviour {
    /// <summary>
    /// Parent handed to objectManager.Instantiate for the child rows spawned by populate and
    /// populate_war_info; populate_end_turn and populate_empty pass this.gameObject instead.
    /// </summary>
    public GameObject parent_object;
    public GameObject title;
    public GameObject text;
    public GameObject text2;
    public GameObject text3;
    public GameObject text4;
    public GameObject icon;
    public GameObject icon2;
    public GameObject icon3;
    public GameObject icon4;
    public GameObject icon5;
    public GameObject icon6;
    public GameObject icon7;
    public GameObject icon8;
    public GameObject frame_tile;
    public GameObject button1;
    public GameObject button1_text;
    public GameObject button2;
    public GameObject button2_text;
    public GameObject button3;
    public GameObject button3_text;
    public GameObject button4;
    public GameObject button5;
    public GameObject shadow1;
    public GameObject shadow2;
    public GameObject shadow3;
    public GameObject shadow4;
    public GameObject shadow5;
    public GameObject progress_bar;
    public GameObject progress_bar2;
    public GameObject progress_bar3;
    public GameObject slider;
    public GameObject input;
    /// <summary>
    /// Row prefabs picked by index: populate uses 0, 2 or 3, populate_war_info uses 1 and 2,
    /// populate_end_turn and populate_empty use 0. The array must reach the highest index the
    /// chosen layout reads, or Instantiate's argument throws.
    /// </summary>
    public GameObject[] prefabs;

    /// <summary>
    /// Builds a titled list: texts[0] is the title and every later entry becomes one spawned row
    /// stacked downward, then up to two link buttons follow. height_start is the running offset
    /// from the top and ends up sizing both the frame and the recycled row.
    /// </summary>
    public void populate(JNLayoutObject layoutObject) {
        // Offset below this object's position at which the next row is placed; it starts at 50 to
        // leave room for the title.
        int height_start = 50;
        int i = 1;
        int height_modifier = 0;
        // Buttons go back to their home spot before any layout work because the two-button case
        // below shifts them by 110 each way; without the reset, repeated calls would keep pushing
        // them further apart.
        button1.transform.localPosition = new Vector3(0, 24, 0);
        button1.GetComponent<Button>().onClick.RemoveAllListeners();
        button1.SetActive(false);
        button2.transform.localPosition = new Vector3(0, 24, 0);
        button2.GetComponent<Button>().onClick.RemoveAllListeners();
        button2.SetActive(false);
        // An empty texts list throws here, so a layout for this method needs at least a title.
        title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        for (i = 1; i < layoutObject.texts.Count; i++) {
            // The y offset is taken from the world position, so rows are placed relative to
            // wherever this object currently sits.
            Vector3 temp_pos = this.transform.position;
            temp_pos.y -= height_start;
            int prefab_to_chose = 0;
            // Prefab 2 for a "*mc*|" row, 3 for "*ms*|", else 0; a text holding both markers ends
            // on 3 because that check runs second.
            if (layoutObject.texts[i].IndexOf("*mc*|") != -1) {
                prefab_to_chose = 2;
            }
            if (layoutObject.texts[i].IndexOf("*ms*|") != -1) {
                prefab_to_chose = 3;
            }
            GameObject layoutElement = objectManager.Instantiate(prefabs[prefab_to_chose], temp_pos, this.parent_object);
            string temp_text = layoutObject.texts[i];
            string icon_name = string.Empty;
            string params_text = string.Empty;
            string text_start = string.Empty;
            // Extra text style setting
            if ((layoutObject.texts[i].IndexOf("*mc*|") != -1) || (layoutObject.texts[i].IndexOf("*ms*|") != -1)) {
                // Menu rows need at least three bar-separated parts (text and params after the
                // part ending in the marker), or indexing split_param[2] throws.
                string[] split_param = layoutObject.texts[i].Split('|');
                text_start = split_param[0];
                temp_text = split_param[1];
                params_text = split_param[2];
            } else if (layoutObject.texts[i].IndexOf("|") != -1) {
                // A plain bar form is "icon|text"; parts after a second bar are ignored, and a
                // text with no bar keeps an empty icon name.
                string[] split_param = layoutObject.texts[i].Split('|');
                icon_name = split_param[0];
                temp_text = split_param[1];
            }
            // Get real text stuff
            if ((text_start) != string.Empty) {
                // text_start is only set in the menu branch, so a non-empty value is what routes
                // the row to populate_menu with its params instead of the icon path.
                height_modifier = layoutElement.GetComponent<directorContentRLRow>().populate_menu(temp_text, params_text);
            } else {
                height_modifier = layoutElement.GetComponent<directorContentRLRow>().populate(temp_text, icon_name);
            }
            // Each row's reported height plus a 20 gap pushes the next row down. Example: two rows
            // reporting 30 take height_start from 50 to 100 to 150.
            height_start += height_modifier + 20;
        }
        height_start += 10;
        // links must hold at least one entry even for a layout with no buttons; links[0] is the
        // first button's label and links[1] its URL.
        if (layoutObject.links[0] != string.Empty) {
            this.button1.SetActive(true);
            this.button1_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
            // The delegate captures layoutObject itself, so links[1] is read when the button is
            // clicked, not now.
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1]);
            });
            // Continuing the example: 150 plus the 10 above gives 160, and a first button adds 50
            // for 210.
            height_start += 50;
        }
        // A second button uses links[2] as label and links[3] as URL; only the label must exist
        // here, the URL is read on click.
        if ((layoutObject.links.Count) > 2) {
            this.button2.SetActive(true);
            this.button2_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[2];
            this.button2.GetComponent<Button>().onClick.AddListener(delegate {
                this.button2.GetComponent<talkToServer>().downloadUrl(layoutObject.links[3]);
            });
            // With two buttons they are spread 110 units left and right of centre in world space;
            // the reset at the top of the method undoes this on the next call.
            this.button1.transform.position += new Vector3(-110, 0, 0);
            this.button2.transform.position += new Vector3(110, 0, 0);
        }
        // Continuing the example with 210: the frame gets 620 by 140 and the recycled row height
        // becomes 250.
        this.frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2((620), (height_start - 70));
        this.gameObject.GetComponent<recycleGameObject>().height = (40 + height_start);
    }

    /// <summary>
    /// Single-button avatar row: icons[0] picks the image and texts[0] labels the button. An empty
    /// links[0] gives a green button with no click, otherwise a blue one that downloads links[0].
    /// The height is fixed at 105.
    /// </summary>
    public void populate_avatar(JNLayoutObject layoutObject) {
        // Colour codes map by index: 1 red, 2 green, 3 blue; other methods parse a link into this
        // index, and a value outside 0 to 3 throws.
        List<string> colour_list = new List<string>();
        colour_list.Add(string.Empty);
        colour_list.Add("red");
        colour_list.Add("green");
        colour_list.Add("blue");
        this.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        if (layoutObject.links[0] == string.Empty) {
            this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
            this.button1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colour_list[2]);
            this.button1_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        } else {
            this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
            this.button1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colour_list[3]);
            this.button1_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0]);
            });
        }
        this.gameObject.GetComponent<recycleGameObject>().height = (105);
    }

    /// <summary>
    /// Header row with one text and one icon at a fixed height of 200. SetText with a numeric
    /// second argument selects TextMeshPro's formatting overload, so a {0} placeholder in the text
    /// would be replaced by that number.
    /// </summary>
    public void populate_head(JNLayoutObject layoutObject) {
        this.text.GetComponent<TextMeshProUGUI>().SetText(
            layoutObject.texts[0], 0
        );
        this.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        this.gameObject.GetComponent<recycleGameObject>().height = (200);
    }

    /// <summary>
    /// Like populate_head but with a button: links[0] is its label and links[1] its URL, read on
    /// click. The button's active state is left as it was.
    /// </summary>
    public void populate_temple_head(JNLayoutObject layoutObject) {
        this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button1_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
        this.button1.GetComponent<Button>().onClick.AddListener(delegate {
            this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1]);
        });
        this.text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        this.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        this.gameObject.GetComponent<recycleGameObject>().height = (200);
    }

    /// <summary>
    /// Lays out one clickable icon per icons entry in a grid whose cells are 100 units apart, and
    /// needs at least as many links as icons.
    /// </summary>
    public void populate_end_turn(JNLayoutObject layoutObject) {
        int start_x = -255;
        int start_y = -57;
        for (int i = 0; i < layoutObject.icons.Count; i++) {
            string tmpLink = string.Empty;
            // Copying the link into a variable declared inside the loop gives each delegate its
            // own value; a for loop's i is shared by every closure, so reading links[i] on click
            // would see the final i and run past the end.
            tmpLink = layoutObject.links[i];
            Vector3 temp_pos = this.transform.position;
            temp_pos.x += start_x;
            temp_pos.y += start_y;
            GameObject layoutElement = objectManager.Instantiate(prefabs[0], temp_pos, this.gameObject);
            // The sprite goes on the spawned element's own Image, while the click is bound to its
            // row_icon button.
            layoutElement.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[i]);
            layoutElement.GetComponent<directorContentRLRow>().row_icon.GetComponent<Button>().onClick.AddListener(delegate {
                layoutElement.GetComponent<directorContentRLRow>().row_icon.GetComponent<Button>().GetComponent<talkToServer>().downloadUrl(tmpLink);
            });
            start_x += 100;
            // After the fourth icon the row wraps once: icons 0 to 3 sit at x -255, -155, -55 and
            // 45 with y -57, then icon 4 restarts at x -255 with y -148. Later icons stay on that
            // second row, since only i == 3 wraps.
            if (i == 3) {
                start_y = -148;
                start_x = -255;
            }
        }
        this.gameObject.GetComponent<recycleGameObject>().height = (200);
    }

    /// <summary>
    /// Note row using the legacy Text component; the text's measured height, capped at 150, drives
    /// the frame, the text position and the row height.
    /// </summary>
    public void populate_alliance_note(JNLayoutObject layoutObject) {
        int max_size = 590;
        int frame_height = 40;
        int max_height = 0;
        string temp_text = string.Empty;
        // The note arrives with literal backslash sequences; a two-character backslash-n becomes a
        // real line break and a backslash-r is dropped.
        temp_text = layoutObject.texts[0].Replace("\\n", "\n");
        temp_text = temp_text.Replace("\\r", string.Empty);
        this.text.GetComponent<Text>().text = temp_text;
        // preferredHeight reflects the text just assigned, so the cap below applies to the wrapped
        // note.
        max_height = (int)(this.text.GetComponent<Text>().preferredHeight);
        if (max_height >= 150) {
            max_height = 150;
        }
        this.text.GetComponent<Text>().rectTransform.sizeDelta = new Vector2(max_size, max_height);
        // Short notes keep the 40 frame. Example: a preferredHeight of 120 gives a frame of 80,
        // and the 150 cap gives at most 110.
        if (max_height > 80) {
            frame_height = max_height - 40;
        }
        // Integer division truncates: for the frame of 80 this is 150 / -2 = -75, and for the
        // default 40 it is 110 / -2 = -55.
        this.text.transform.localPosition = new Vector3(0, ((frame_height + 46 + 24) / -2), 0);
        this.frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2((620), (frame_height));
        // The row height is the frame plus a fixed 70 (46 + 24); for the frame of 80 that is 150.
        this.gameObject.GetComponent<recycleGameObject>().height = (frame_height + 46 + 24);
    }

    /// <summary>
    /// Text plus up to two optional buttons, each shown only when its data is present; listeners
    /// are cleared whether or not a button ends up shown.
    /// </summary>
    public void populate_alliance_apply(JNLayoutObject layoutObject) {
        this.text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
        // An empty links[0] hides the first button; otherwise links[0] is its label and links[1]
        // its URL.
        if (layoutObject.links[0] != string.Empty) {
            this.button1.SetActive(true);
            this.button1_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[0], 0);
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1]);
            });
        } else {
            this.button1.SetActive(false);
        }
        this.button2.GetComponent<Button>().onClick.RemoveAllListeners();
        // A second button needs more than two links; links[2] labels it and links[3] is read on
        // click.
        if (layoutObject.links.Count > 2) {
            this.button2.SetActive(true);
            this.button2_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[2], 0);
            this.button2.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[3]);
            });
        } else {
            this.button2.SetActive(false);
        }
    }

    /// <summary>
    /// Row sized to its text: the frame is the text's preferred height minus 45 and the row height
    /// is that plus 70.
    /// </summary>
    public void populate_small(JNLayoutObject layoutObject) {
        float frame_height = 1;
        this.text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        // Forcing a mesh update after setting the text makes preferredHeight measure the new
        // content rather than what was shown before.
        this.text.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
        // Example: a preferred height of 100 gives a frame of 55 and a row height of 125; text
        // shorter than 45 gives a negative frame height.
        frame_height = (this.text.GetComponent<TextMeshProUGUI>().preferredHeight - 45);
        this.text.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2((570), this.text.GetComponent<TextMeshProUGUI>().preferredHeight);
        // The second update re-lays out the text after its box was resized to 570 wide.
        this.text.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
        this.frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2((620), (frame_height));
        this.gameObject.GetComponent<recycleGameObject>().height = ((int)frame_height + 70);
    }

    /// <summary>
    /// Search row: links[0] labels the button and links[1] is a URL prefix onto which the input is
    /// appended.
    /// </summary>
    public void populate_search(JNLayoutObject layoutObject) {
        this.text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        this.button1_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
        this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button1.GetComponent<Button>().onClick.AddListener(delegate {
            // The input is read at click time and percent-encoded, so typing "a b" sends links[1]
            // followed by "a%20b".
            this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1] + Uri.EscapeDataString(this.input.GetComponent<TMP_InputField>().text));
        });
    }
    /// <summary>
    /// Same backslash-n and backslash-r handling as the alliance note, but with a fixed frame of 20
    /// and a row height of 90 whatever the text length.
    /// </summary>
    public void populate_champion_item_bonuses(JNLayoutObject layoutObject) {
        int frame_height = 20;
        string temp_text = string.Empty;
        temp_text = layoutObject.texts[0].Replace("\\n", "\n");
        temp_text = temp_text.Replace("\\r", string.Empty);
        this.text.GetComponent<TextMeshProUGUI>().text = temp_text;
        this.frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2((620), (frame_height));
        this.gameObject.GetComponent<recycleGameObject>().height = (frame_height + 46 + 24);
    }

    /// <summary>
    /// Title, text and icon from texts[0], texts[1] and icons[0] with a fixed frame of 20; the
    /// height on recycleGameObject is left unchanged.
    /// </summary>
    public void populate_champion_effect(JNLayoutObject layoutObject) {
        int frame_height = 20;
        this.title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        this.text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        this.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        this.frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2((620), (frame_height));
    }

    /// <summary>
    /// Status row whose optional first button is styled by a colour code and which moves the text
    /// to make room when that button is shown. links[0] label, links[1] colour code, links[2] URL,
    /// and links[3] an optional second URL.
    /// </summary>
    void populate_war_status(JNLayoutObject layoutObject) {
        List<string> colour_list = new List<string>();
        colour_list.Add(string.Empty);
        colour_list.Add("red");
        colour_list.Add("green");
        colour_list.Add("blue");
        this.button2.GetComponent<Button>().onClick.RemoveAllListeners();
        this.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        this.text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0].Replace("\\n", "\n"), 0);
        if (layoutObject.links[0] != string.Empty) {
            this.button1.SetActive(true);
            this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
            // links[1] must be an integer from 0 to 3; int.Parse throws on other text and the list
            // index throws out of range.
            this.button1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colour_list[int.Parse(layoutObject.links[1])]);
            this.button1_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[0], 0);
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[2]);
            });
            // With the button visible the text sits 20 units left of centre; without it, 20 units
            // right.
            this.text.transform.localPosition = new Vector3(-20, -54, 0);
        } else {
            this.button1.SetActive(false);
            this.text.transform.localPosition = new Vector3(20, -54, 0);
        }
        // The second button only gets a listener when exactly four links are present; its old
        // listeners were already cleared above.
        if ((layoutObject.links.Count) == 4) {
            this.button2.GetComponent<Button>().onClick.AddListener(delegate {
                this.button2.GetComponent<talkToServer>().downloadUrl(layoutObject.links[3]);
            });
        }
    }
    /// <summary>
    /// Three buttons described by link triples of label, colour code and URL at indices 0 to 2, 3
    /// to 5 and 6 to 8. An empty label hides that button; links needs at least seven entries
    /// because links[6] is always read.
    /// </summary>
    void populate_3_buttons(JNLayoutObject layoutObject) {
        List<string> colour_list = new List<string>();
        colour_list.Add(string.Empty);
        colour_list.Add("red");
        colour_list.Add("green");
        colour_list.Add("blue");
        if (layoutObject.links[0] != string.Empty) {
            this.button1.SetActive(true);
            this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
            this.button1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colour_list[int.Parse(layoutObject.links[1])]);
            this.button1_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[2]);
            });
        } else {
            this.button1.SetActive(false);
        }
        // Second triple: label links[3], colour links[4], URL links[5].
        if (layoutObject.links[3] != string.Empty) {
            this.button2.SetActive(true);
            this.button2.GetComponent<Button>().onClick.RemoveAllListeners();
            this.button2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colour_list[int.Parse(layoutObject.links[4])]);
            this.button2_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[3];
            this.button2.GetComponent<Button>().onClick.AddListener(delegate {
                this.button2.GetComponent<talkToServer>().downloadUrl(layoutObject.links[5]);
            });
        } else {
            this.button2.SetActive(false);
        }
        // Third triple: label links[6], colour links[7], URL links[8].
        if (layoutObject.links[6] != string.Empty) {
            this.button3.SetActive(true);
            this.button3.GetComponent<Button>().onClick.RemoveAllListeners();
            this.button3.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colour_list[int.Parse(layoutObject.links[7])]);
            this.button3_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[6];
            this.button3.GetComponent<Button>().onClick.AddListener(delegate {
                this.button3.GetComponent<talkToServer>().downloadUrl(layoutObject.links[8]);
            });
        } else {
            this.button3.SetActive(false);
        }
    }
    /// <summary>
    /// Writes a name and a rank into the two text objects of the directorSimpleContent found on the
    /// given GameObject.
    /// </summary>
    void set_speciality(GameObject speciality, string name, string rank) {
        speciality.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(name, 0);
        speciality.GetComponent<directorSimpleContent>().textObject2.GetComponent<TextMeshProUGUI>().SetText(rank, 0);
    }

    /// <summary>
    /// Eight speciality slots filled from consecutive text pairs, so texts needs at least 16
    /// entries: icon gets texts 0 and 1, and icon8 gets texts 14 and 15.
    /// </summary>
    public void populate_champion_specialities(JNLayoutObject layoutObject) {
        set_speciality(this.icon, layoutObject.texts[0], layoutObject.texts[1]);
        set_speciality(this.icon2, layoutObject.texts[2], layoutObject.texts[3]);
        set_speciality(this.icon3, layoutObject.texts[4], layoutObject.texts[5]);
        set_speciality(this.icon4, layoutObject.texts[6], layoutObject.texts[7]);
        set_speciality(this.icon5, layoutObject.texts[8], layoutObject.texts[9]);
        set_speciality(this.icon6, layoutObject.texts[10], layoutObject.texts[11]);
        set_speciality(this.icon7, layoutObject.texts[12], layoutObject.texts[13]);
        set_speciality(this.icon8, layoutObject.texts[14], layoutObject.texts[15]);
    }

    /// <summary>
    /// Two 0-to-100 values in texts[1] and texts[3] set two bar widths by pulling each bar's right
    /// edge in from a 500-unit span; texts[0] and texts[2] are the captions.
    /// </summary>
    public void populate_rnb(JNLayoutObject layoutObject) {
        int progress = 499;
        int result = 0;
        int.TryParse(layoutObject.texts[1], out result);
        // Example: 40 gives 500 - 200 = 300, so offsetMax.x is -300. Text that fails to parse
        // leaves result at 0 and the bar empty, and values above 100 push the edge past the span.
        progress = 500 - (int)((float)result / 100f * 500f);
        this.progress_bar.GetComponent<Image>().rectTransform.offsetMax = new Vector2(((float)progress * -1), 0);
        int.TryParse(layoutObject.texts[3], out result);
        progress = 500 - (int)((float)result / 100f * 500f);
        this.progress_bar2.GetComponent<Image>().rectTransform.offsetMax = new Vector2(((float)progress * -1), 0);
        // These icon names are used as full Resources paths, without the images/icons/ prefix the
        // other layouts add.
        this.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(layoutObject.icons[0]);
        this.icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(layoutObject.icons[1]);
        this.text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        this.text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);
        this.gameObject.GetComponent<recycleGameObject>().height = (200);
    }
    /// <summary>
    /// Text plus up to two colour-coded buttons built from link triples (label, colour code, URL).
    /// An empty links[0] hides the first button, and the second needs more than three links.
    /// </summary>
    public void populate_small_rl_frame_with_buttons(JNLayoutObject layoutObject) {
        List<string> colour_list = new List<string>();
        colour_list.Add(string.Empty);
        colour_list.Add("red");
        colour_list.Add("green");
        colour_list.Add("blue");
        this.text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
        if (layoutObject.links[0] != string.Empty) {
            this.button1.SetActive(true);
            this.button1_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
            this.button1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colour_list[int.Parse(layoutObject.links[1])]);
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[2]);
            });
        } else {
            this.button1.SetActive(false);
        }
        this.button2.GetComponent<Button>().onClick.RemoveAllListeners();
        // Shown only when links[3] exists, with its colour code in links[4] and its URL in
        // links[5] read on click.
        if ((layoutObject.links.Count) > 3) {
            this.button2.SetActive(true);
            this.button2_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[3];
            this.button2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + colour_list[int.Parse(layoutObject.links[4])]);
            this.button2.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[5]);
            });
        } else {
            this.button2.SetActive(false);
        }
    }
    /// <summary>
    /// Title, two texts and two icons from texts 0 to 2 and icons 0 and 1, at a fixed height of
    /// 130.
    /// </summary>
    public void populate_specialty(JNLayoutObject layoutObject) {
        this.title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        this.text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1], 0);
        this.text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);
        this.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        this.icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[1]);
        this.gameObject.GetComponent<recycleGameObject>().height = (130);
    }

    /// <summary>
    /// Text, icon and an optional button whose URL is links[0]; its listeners are only cleared when
    /// it is shown, and the height is fixed at 100.
    /// </summary>
    public void populate_with_icon(JNLayoutObject layoutObject) {
        this.text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        this.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        if (layoutObject.links[0] != string.Empty) {
            this.button1.SetActive(true);
            this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0]);
            });
        } else {
            this.button1.SetActive(false);
        }
        this.gameObject.GetComponent<recycleGameObject>().height = (100);
    }
    /// <summary>
    /// Like populate_with_icon with an added title; listeners are cleared before the empty-link
    /// check, so a hidden button keeps no old click.
    /// </summary>
    public void populate_leadership(JNLayoutObject layoutObject) {
        this.title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        this.text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1], 0);
        this.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
        if (layoutObject.links[0] != string.Empty) {
            this.button1.SetActive(true);
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0]);
            });
        } else {
            this.button1.SetActive(false);
        }
        // The height goes to a destroyer component rather than recycleGameObject, so the object
        // populated here must carry a destroyer.
        this.gameObject.GetComponent<destroyer>().height = (80);
    }
    /// <summary>
    /// Sets one school slot from a style code: "2" shows the school's own spell icon with the
    /// shadow hidden, "0" shows that icon with the shadow, and "1" or any other value shows the
    /// tome_epic sprite with the shadow.
    /// </summary>
    public void set_school(string objectStyle, string defaultIcon, GameObject selectedIcon, GameObject selectedShadow) {
        if (objectStyle == "2") {
            selectedIcon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/spells/" + defaultIcon);
            selectedShadow.SetActive(false);
        } else if (objectStyle == "1") {
            // temple.
            selectedIcon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/items/tome_epic");
            selectedShadow.SetActive(true);
        } else if (objectStyle == "0") {
            selectedIcon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/spells/" + defaultIcon);
            selectedShadow.SetActive(true);
        } else {
            selectedIcon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/items/tome_epic");
            selectedShadow.SetActive(true);
        }
    }

    /// <summary>
    /// The five icons entries are style codes, not sprite names; the school icon names are fixed
    /// here, one per slot.
    /// </summary>
    public void populate_magic_schools(JNLayoutObject layoutObject) {
        set_school(layoutObject.icons[0], "bloom", this.icon, this.shadow1);
        set_school(layoutObject.icons[1], "arcane", this.icon2, this.shadow2);
        set_school(layoutObject.icons[2], "protection", this.icon3, this.shadow3);
        set_school(layoutObject.icons[3], "rof", this.icon4, this.shadow4);
        set_school(layoutObject.icons[4], "death", this.icon5, this.shadow5);
        // Call the server.
        this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button2.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button3.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button4.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button5.GetComponent<Button>().onClick.RemoveAllListeners();
        // A non-empty links[0] is a base URL for all five buttons; otherwise each goes to
        // magic.php with its school number.
        if (layoutObject.links[0] != string.Empty) {
            Debug.Log("override magic school links");
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                // The suffix is joined with &, so it only forms a separate query parameter if
                // links[0] already contains a ? part.
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0] + "&s=1");
            });
            this.button2.GetComponent<Button>().onClick.AddListener(delegate {
                this.button2.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0] + "&s=2");
            });
            this.button3.GetComponent<Button>().onClick.AddListener(delegate {
                this.button3.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0] + "&s=3");
            });
            this.button4.GetComponent<Button>().onClick.AddListener(delegate {
                this.button4.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0] + "&s=4");
            });
            this.button5.GetComponent<Button>().onClick.AddListener(delegate {
                this.button5.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0] + "&s=5");
            });
        } else {
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl("magic.php?s=1");
            });
            this.button2.GetComponent<Button>().onClick.AddListener(delegate {
                this.button2.GetComponent<talkToServer>().downloadUrl("magic.php?s=2");
            });
            this.button3.GetComponent<Button>().onClick.AddListener(delegate {
                this.button3.GetComponent<talkToServer>().downloadUrl("magic.php?s=3");
            });
            this.button4.GetComponent<Button>().onClick.AddListener(delegate {
                this.button4.GetComponent<talkToServer>().downloadUrl("magic.php?s=4");
            });
            this.button5.GetComponent<Button>().onClick.AddListener(delegate {
                this.button5.GetComponent<talkToServer>().downloadUrl("magic.php?s=5");
            });
        }

    }
    /// <summary>
    /// Four buttons bound one-to-one to links 0 to 3, read on click; nothing else on the row is
    /// changed.
    /// </summary>
    public void populate_ah_resources(JNLayoutObject layoutObject) {
        this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button2.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button3.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button4.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button1.GetComponent<Button>().onClick.AddListener(delegate {
            this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0]);
        });
        this.button2.GetComponent<Button>().onClick.AddListener(delegate {
            this.button2.GetComponent<talkToServer>().downloadUrl(layoutObject.links[1]);
        });
        this.button3.GetComponent<Button>().onClick.AddListener(delegate {
            this.button3.GetComponent<talkToServer>().downloadUrl(layoutObject.links[2]);
        });
        this.button4.GetComponent<Button>().onClick.AddListener(delegate {
            this.button4.GetComponent<talkToServer>().downloadUrl(layoutObject.links[3]);
        });
    }
    /// <summary>
    /// Only a "spells" layout adds content: one spell row per icon, each given its icon and
    /// matching link, so links needs at least as many entries as icons.
    /// </summary>
    public void populate_empty(JNLayoutObject layoutObject) {
        int frame_height = 20;
        int height_start = 50; // Used for finding the pos of the icon in x
        int only_empty_spells_checker = 0;
        int gameobject_height_size = 90;
        if (layoutObject.texts[0] == "spells") {
            for (; only_empty_spells_checker < layoutObject.icons.Count; only_empty_spells_checker++) {
                Vector3 temp_pos = this.transform.position;
                // The x coordinate is assigned rather than added, so spell rows sit at absolute
                // world x 50, 140, 230 and so on, while y stays 44 below this object.
                temp_pos.x = height_start;
                temp_pos.y -= 44;
                GameObject layoutElement = objectManager.Instantiate(prefabs[0], temp_pos, this.gameObject);
                layoutElement.GetComponent<directorMessageRow>().populate_spell(layoutObject.icons[only_empty_spells_checker], layoutObject.links[only_empty_spells_checker]);
                height_start += 90;
            }
        }
        this.frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2((620), (frame_height));
        // The row height stays at 90 however many spell rows were spawned, because they run
        // sideways rather than down.
        this.gameObject.GetComponent<recycleGameObject>().height = (gameobject_height_size);
    }

    /// <summary>
    /// Council member card: three texts, an icon, a button to links[0], and progress bars whose
    /// fill comes from "current/max" strings. texts needs at least six entries, and texts[3] to
    /// texts[5] each need a slash.
    /// </summary>
    public void populate_council_member(JNLayoutObject layoutObject) {
        int progress, result;
        this.title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        this.text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1], 0);
        this.text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);
        this.icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
        this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button1.GetComponent<Button>().onClick.AddListener(delegate {
            this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[0]);
        });
        // AP
        int.TryParse(layoutObject.texts[0], out result);
        // The same width rule as populate_rnb but over a 620-unit span; texts[0] is also the
        // title, and text that does not parse gives 0.
        progress = 620 - (int)((float)result / 100f * 620f);
        this.progress_bar.GetComponent<Image>().rectTransform.offsetMax = new Vector2(((float)progress * -1), 0);
        // Level progress
        string[] Strings = layoutObject.texts[4].Split('/');
        int.TryParse(Strings[0].Trim(), out result);
        int.TryParse(Strings[1].Trim(), out progress);
        // Integer percent: "30/120" gives 3000 / 120 = 25, so progress becomes 620 - 155 = 465 and
        // offsetMax.x is -465. A max of 0 or an unparsable max throws DivideByZeroException, and a
        // current above about 21 million overflows the times-100 step.
        result = ((result * 100) / progress);
        progress = 620 - (int)((float)result / 100f * 620f);
        this.progress_bar.GetComponent<Image>().rectTransform.offsetMax = new Vector2(((float)progress * -1), 0);
        this.button1_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4], 0);
        // Exp progress
        Strings = layoutObject.texts[3].Split('/');
        // Experience uses the same percent rule on texts[3] and drives the second bar and
        // button2_text.
        int.TryParse(Strings[0].Trim(), out result);
        int.TryParse(Strings[1].Trim(), out progress);
        result = ((result * 100) / progress);
        progress = 620 - (int)((float)result / 100f * 620f);
        this.progress_bar2.GetComponent<Image>().rectTransform.offsetMax = new Vector2(((float)progress * -1), 0);
        this.button2_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3], 0);
        // Kills
        Strings = layoutObject.texts[5].Split('/');
        // Kill count uses the same percent rule on texts[5] for the third bar.
        int.TryParse(Strings[0].Trim(), out result);
        int.TryParse(Strings[1].Trim(), out progress);
        result = ((result * 100) / progress);
        progress = 620 - (int)((float)result / 100f * 620f);
        this.progress_bar3.GetComponent<Image>().rectTransform.offsetMax = new Vector2(((float)progress * -1), 0);
        // End
        this.gameObject.GetComponent<recycleGameObject>().height = (130);
    }

    /// <summary>
    /// War card: a fill bar, three state-styled buttons, five fixed texts, then a variable list of
    /// rows from texts[5] onward whose total height sizes the frame. frame_height starts at 130,
    /// which is where the first row is placed.
    /// </summary>
    public void populate_war_info(JNLayoutObject layoutObject) {
        int frame_height = 130;
        int i = 5;
        bool stat_section_found = false;
        int row_height = 0;
        float temp_progress_amount = 0;
        float temp_progress = 0;

        // icons[0] is a whole percent, so "75" fills the bar to 0.75; non-numeric text makes
        // int.Parse throw.
        temp_progress = ((int.Parse(layoutObject.icons[0]))) / 100f;
        this.progress_bar.GetComponent<Image>().fillAmount = temp_progress;
        // Attack button
        this.button1.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button1.GetComponent<Button>().onClick.AddListener(delegate {
            this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[2]);
        });
        // Buttons are link triples of state, label and URL at 0 to 2, 3 to 5 and 6 to 8, and a
        // state of "a" picks the bright sprite. The 1 passed to SetText goes to TextMeshPro's
        // formatting overload, like the 0 used elsewhere.
        this.button1_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[1], 1);
        if (layoutObject.links[0] == "a") {
            this.button1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_rl");
        } else {
            this.button1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_rl_dark");
        }
        // Defend button
        if (layoutObject.links[3] == "a") {
            this.button2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_rl");
        } else {
            this.button2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_rl_dark");
        }
        this.button2.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button2.GetComponent<Button>().onClick.AddListener(delegate {
            this.button2.GetComponent<talkToServer>().downloadUrl(layoutObject.links[5]);
        });
        this.button2_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[4], 1);
        // Gold button
        if (layoutObject.links[6] == "a") {
            this.button3.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_rl");
        } else {
            this.button3.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_rl_dark");
        }
        this.button3.GetComponent<Button>().onClick.RemoveAllListeners();
        this.button3.GetComponent<Button>().onClick.AddListener(delegate {
            this.button3.GetComponent<talkToServer>().downloadUrl(layoutObject.links[8]);
        });
        this.button3_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[7], 1);
        this.title.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1], 0);
        this.text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0);
        this.text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0);
        this.text3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3], 0);
        this.text4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4], 0);
        // Rows before a "*sts*" line may be "*txt*|icon|text[|percent[|direction]]" rows; every
        // row after the marker is a three-column stat row "a|b|c".
        for (; i < layoutObject.texts.Count; i++) {
            Vector3 temp_pos = this.transform.position;
            temp_pos.y -= frame_height;
            // Actually add the stuff
            if (stat_section_found) {
                string[] stat_split_param = layoutObject.texts[i].Split('|');
                int check_val = 3;
                // The length check only logs: a stat row with fewer than three parts still throws
                // when a missing column is indexed.
                if (check_val > stat_split_param.Length) {
                    Debug.Log("Error retrieving stat row data!");
                }
                row_height = 25;
                // Add the object and set the correct text.
                GameObject layoutElement = objectManager.Instantiate(prefabs[2], temp_pos, this.parent_object);
                layoutElement.GetComponent<directorContentRLRow>().row_text.GetComponent<TextMeshProUGUI>().SetText(stat_split_param[0], 1);
                layoutElement.GetComponent<directorContentRLRow>().row_text2.GetComponent<TextMeshProUGUI>().SetText(stat_split_param[1], 1);
                layoutElement.GetComponent<directorContentRLRow>().row_text3.GetComponent<TextMeshProUGUI>().SetText(stat_split_param[2], 1);
            } else if (layoutObject.texts[i].IndexOf("*txt*") != -1) {
                // In a text row, part 0 holds the marker, part 1 the icon name and part 2 the
                // text; the same log-only check applies.
                string[] text_split_param = layoutObject.texts[i].Split('|');
                int check_val = 3;
                if (check_val > text_split_param.Length) {
                    Debug.Log("Error retrieving text data!");
                }
                row_height = 40;
                GameObject layoutElement = objectManager.Instantiate(prefabs[1], temp_pos, this.parent_object);
                layoutElement.GetComponent<directorContentRLRow>().row_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + text_split_param[1]);
                layoutElement.GetComponent<directorContentRLRow>().row_text.GetComponent<TextMeshProUGUI>().SetText(text_split_param[2], 1);
                // A fourth part turns on the row's shadow overlay with fill set to that percent,
                // so "50" gives 0.5; without it the shadow is hidden.
                if ((text_split_param.Length) >= 4) {
                    layoutElement.GetComponent<directorContentRLRow>().row_shadow.SetActive(true);
                    temp_progress_amount = ((int.Parse(text_split_param[3])) / 100f);
                    layoutElement.GetComponent<directorContentRLRow>().row_shadow.GetComponent<Image>().fillAmount = temp_progress_amount;
                    // Only a fifth part of "0" turns the fill counter-clockwise; a missing or
                    // other fifth part leaves it clockwise.
                    if ((text_split_param.Length) == 5) {
                        if (text_split_param[4] == "0") {
                            layoutElement.GetComponent<directorContentRLRow>().row_shadow.GetComponent<Image>().fillClockwise = false;
                        } else {
                            layoutElement.GetComponent<directorContentRLRow>().row_shadow.GetComponent<Image>().fillClockwise = true;
                        }
                    } else {
                        layoutElement.GetComponent<directorContentRLRow>().row_shadow.GetComponent<Image>().fillClockwise = true;
                    }
                } else {
                    layoutElement.GetComponent<directorContentRLRow>().row_shadow.SetActive(false);
                }

            } else if (layoutObject.texts[i].IndexOf("*sts*") != -1) {
                // The marker subtracts its own spacing so that, with the add below, it takes no
                // vertical space.
                stat_section_found = true;
                frame_height -= (row_height + 10);
            }
            // An entry matching no format still adds the previous row_height plus 10, or just 10
            // before any row. Example: a txt row, the marker and one stat row move frame_height
            // from 130 to 180, 180 and 215.
            frame_height += (row_height + 10);
        }
        frame_height += 10;
        // With the final 10 the example reaches 225 and is raised to the 350 minimum, giving a
        // frame tile of 260 and a row height of 360.
        if (frame_height < 350) {
            frame_height = 350;
        }
        this.frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2((620), (frame_height - 90));
        this.gameObject.GetComponent<recycleGameObject>().height = (10 + frame_height);
    }

    /// <summary>
    /// Vault card: five texts, a mode code in icons[0] that hides one icon and enables two buttons,
    /// and a mode in texts[5] that colours the buttons and enables a slider-driven third button.
    /// The height grows from 190 as these parts appear.
    /// </summary>
    public void populate_vault(JNLayoutObject layoutObject) {
        int frame_height = 190;
        List<string> colour_list = new List<string>();
        colour_list.Add(string.Empty);
        colour_list.Add("red");
        colour_list.Add("green");
        colour_list.Add("blue");
        title.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
        text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
        text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[2];
        text3.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[3];
        text4.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[4];
        // Codes "1" to "4" each hide only the matching icon and leave the other three shown; any
        // other code shows all four.
        if (layoutObject.icons[0] == "1") {
            this.icon.SetActive(false);
        } else {
            this.icon.SetActive(true);
        }
        if (layoutObject.icons[0] == "2") {
            this.icon2.SetActive(false);
        } else {
            this.icon2.SetActive(true);
        }
        if (layoutObject.icons[0] == "3") {
            this.icon3.SetActive(false);
        } else {
            this.icon3.SetActive(true);
        }
        if (layoutObject.icons[0] == "4") {
            this.icon4.SetActive(false);
        } else {
            this.icon4.SetActive(true);
        }
        // Any code but "0" shows the first two buttons with labels links[0] and links[3] and URLs
        // links[2] and links[5], and adds 55 to the height.
        if (layoutObject.icons[0] != "0") {
            frame_height += 55;
            button1.SetActive(true);
            button2.SetActive(true);
            button1.GetComponent<Button>().onClick.RemoveAllListeners();
            this.button1.GetComponent<Button>().onClick.AddListener(delegate {
                this.button1.GetComponent<talkToServer>().downloadUrl(layoutObject.links[2]);
            });
            button2.GetComponent<Button>().onClick.RemoveAllListeners();
            this.button2.GetComponent<Button>().onClick.AddListener(delegate {
                this.button2.GetComponent<talkToServer>().downloadUrl(layoutObject.links[5]);
            });
            button1_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
            button2_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[3];
        } else {
            button1.SetActive(false);
            button2.SetActive(false);
        }
        // texts[5] of "1" or "2" adds 45 and picks which of the two buttons is green and which is
        // blue; any other value makes both blue. Example: icons[0] "2" with texts[5] "1" gives 190
        // + 55 + 45 = 290 and a frame tile of 200.
        if (layoutObject.texts[5] == "1") {
            frame_height += 45;
            button3.SetActive(true);
            this.button1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_green");
            this.button2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_blue");
        } else if (layoutObject.texts[5] == "2") {
            frame_height += 45;
            button3.SetActive(true);
            this.button1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_blue");
            this.button2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_green");
        } else {
            this.button1.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_blue");
            this.button2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_blue");
            button3.SetActive(false);
        }
        // Any mode but "0" shows the slider, the input and the third button.
        if (layoutObject.texts[5] != "0") {
            float temp = 0;
            this.slider.SetActive(true);
            this.input.SetActive(true);
            button3.SetActive(true);
            // texts[6] sets both the slider checkpoint and its maximum and must be an integer, or
            // int.Parse throws.
            this.slider.GetComponent<sliderController>().sliderCheckpoint = int.Parse(layoutObject.texts[6]);
            this.slider.GetComponent<sliderController>().sliderMax = int.Parse(layoutObject.texts[6]);
            temp = 0;
            this.slider.GetComponent<Slider>().value = temp;
            // The slider and the input restart at 0 each time the card is populated; the input is
            // read as a legacy InputField here, while populate_search reads the same field as a
            // TMP_InputField.
            this.input.GetComponent<InputField>().text = "0";
            if (layoutObject.texts[5] == "1") {
                // Mode "1" labels the third button with the first button's label, and any other
                // mode with the second's.
                button3_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
            } else {
                button3_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[3];
            }
            button3.GetComponent<Button>().onClick.RemoveAllListeners();
            this.button3.GetComponent<Button>().onClick.AddListener(delegate {
                // The slider's hiddenValue is appended to links[6] when the button is clicked, so
                // the amount sent is the one chosen at that moment.
                this.button3.GetComponent<talkToServer>().downloadUrl(layoutObject.links[6] + this.slider.GetComponent<sliderController>().hiddenValue);
            });
        } else {
            this.slider.SetActive(false);
            this.input.SetActive(false);
            button3.SetActive(false);
        }
        // The frame tile is 90 shorter than the row height, the same margin populate_war_info
        // uses.
        this.frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2((620), (frame_height - 90));
        this.gameObject.GetComponent<recycleGameObject>().height = frame_height;
    }


}
