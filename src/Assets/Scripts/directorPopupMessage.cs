/*
 * Builds the body of a popup message frame from one of two sources. populate_message adds one row
 * per icon and text pair. populate_custom walks a layout object's texts list, where each entry is
 * either plain text or a token such as *army*, *buttons* or *unit* followed by '|'-separated
 * fields, and instantiates a matching prefab under msg_tile. Both keep a running rowOffset that
 * places each new row below the previous one and finally sets the tile height, within a cap. The
 * buttons are reused from popup to popup, so their onClick listeners are cleared and rebuilt on
 * every call, and most listeners hand a link to a talkToServer component's downloadUrl.
 * populate_custom may also store a progress bar and a scrolling panel in fields and then start
 * animateEvent and processPanel, which read those fields; skip rewrites the same fields so that
 * both coroutines finish almost at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class directorPopupMessage : MonoBehaviour
{
    /// <summary>
    /// Header image of the frame. Together with msg_tile and msg_bottom it gets its sprite swapped
    /// between the red and green sets at the start of populate_custom.
    /// </summary>
    public GameObject msg_top;
    public GameObject msg_title;
    /// <summary>
    /// msg_tile is the parent of every row that populate_custom creates, and its height is set from
    /// the final rowOffset.
    /// </summary>
    public GameObject msg_bottom;
    /// <summary>
    /// Parent of the rows that populate_message creates.
    /// </summary>
    public GameObject msg_row_panel;
    /// <summary>
    /// Main button. By default it slides the frame off screen and hides the shadow; a *bOvr* layout
    /// replaces those listeners with a link download.
    /// </summary>
    public GameObject msg_button;
    public GameObject msg_button_text;
    /// <summary>
    /// Second button. It is shown only when a link is supplied and carries the link-following
    /// listener; processPanel hides it once the last panel row is shown.
    /// </summary>
    public GameObject msg_button_optional;
    public GameObject msg_button_optional_text;
    public GameObject msg_tile;
    /// <summary>
    /// Single shared input field. It is hidden and emptied at the start of populate_custom and
    /// shown only by a *text_input* entry; its escaped text is appended to the optional button's
    /// link.
    /// </summary>
    public GameObject input;
    /// <summary>
    /// Top y used by processPanel when it instantiates panel rows; a *panel* entry sets it to
    /// currentPosition minus the rowOffset at that point.
    /// </summary>
    public int panel_current_position;
    /// <summary>
    /// Image row whose frame_icon fill animateEvent drives; it is assigned by a *prg_bar* entry.
    /// </summary>
    public GameObject progress_bar;
    /// <summary>
    /// Deactivated by the listener that a *bat_c* entry adds. It also holds the battleManager whose
    /// score bar button a *bOvr* layout rewires.
    /// </summary>
    public GameObject battle_canvas;
    /// <summary>
    /// Current fill fraction of the progress bar. animateEvent raises it in steps, *prg_bar* resets
    /// it to 0.001, and skip pushes it to just under 1.
    /// </summary>
    public float progress_bar_fill = 0.001f;
    /// <summary>
    /// Seconds between progress steps. It is also the divisor in the step size, so changing it
    /// keeps the total duration near eventLength seconds.
    /// </summary>
    public float animate_delay = 0.05f;

    /// <summary>
    /// Prefabs are read by fixed index (0 to 19 and 21 to 26), so every entry kind that is used
    /// needs its slot filled at that exact position.
    /// </summary>
    public GameObject[] prefabs;
    /// <summary>
    /// Index into msg_texts of the next panel line. It starts at 1 because element 0 is the *panel*
    /// token part itself.
    /// </summary>
    public int active_panel_element = 1;
    /// <summary>
    /// Seconds processPanel waits after each panel line.
    /// </summary>
    public float panel_delay = 1;
    /// <summary>
    /// Numerator of the progress step: each step adds progress_bar_to_fill divided by (eventLength
    /// / animate_delay).
    /// </summary>
    public float progress_bar_to_fill = 0.99f;
    /// <summary>
    /// Running downward offset of panel rows. It is reset to 5 by *panel* and grows by each row's
    /// height plus 5.
    /// </summary>
    public int panel_y_offset = 55;

    /// <summary>
    /// Duration in seconds taken from a *prg_bar* entry. A positive value at the end of
    /// populate_custom starts animateEvent; populate_custom assigns it nowhere else, and skip sets
    /// it to 1.
    /// </summary>
    public int eventLength;

    /// <summary>
    /// All '|'-separated parts of the last *panel* entry, token part included; processPanel shows
    /// them one by one from index 1.
    /// </summary>
    public List<string> msg_texts;
    /// <summary>
    /// Object carrying the ScrollRect that processPanel keeps scrolled to the bottom.
    /// </summary>
    public GameObject scrollRect;
    /// <summary>
    /// Parent of the rows processPanel adds; it is the panel prefab's frame_text.
    /// </summary>
    public GameObject msg_panel;

    /// <summary>
    /// Pairs popupObject.icons[i] with popupObject.texts[i] by position, so texts needs at least as
    /// many entries as icons. Each row's returned height is added to rowOffset. The main button is
    /// wired to close the frame and hide shadowObject, and the optional button is shown only when
    /// button_link is non-empty.
    /// </summary>
    public void populate_message(watcherClasses.JNPopupObject popupObject, int currentPosition, watcherClasses.layoutManager layoutManager, GameObject shadowObject)
    {
        // Start offset before the first row; it is also the base of the tile height, which is
        // rowOffset minus 60.
        int rowOffset = 100; // row height;
        int textCount = 0;
        // kill slider script listeners
        msg_button.GetComponent<Button>().onClick.RemoveAllListeners();
        // The same buttons and the shadow are reused for every popup, so old listeners are dropped
        // here; otherwise clicks would also run handlers from earlier messages.
        msg_button_optional.GetComponent<Button>().onClick.RemoveAllListeners();
        shadowObject.GetComponent<Button>().onClick.RemoveAllListeners();

        // Both listeners run on one click: the frame slides off to the left and the shadow overlay
        // is hidden.
        msg_button.GetComponent<Button>().onClick.AddListener(delegate
        {
            this.gameObject.GetComponent<messageFrameMover>().animate_off_screen_left(0.3f, 1);
        });
        msg_button.GetComponent<Button>().onClick.AddListener(delegate
        {
            shadowObject.SetActive(false);
        });

        // textCount walks texts in step with the icons, so icon n is shown beside text n.
        foreach (string icon in popupObject.icons)
        {
            // create image object

            Vector3 ImagePosition = new Vector3(0, currentPosition - rowOffset, 0);
            // The row is placed from the running rowOffset, and its localScale is reset to 1
            // below.
            GameObject new_message_row = objectManager.Instantiate(prefabs[0], //GenericMessageRow,
                                                                ImagePosition, msg_row_panel);

            // The row reports its own height. That height, rather than a fixed value, advances
            // rowOffset, so long texts push later rows further down.
            int height = new_message_row.GetComponent<directorMessageRow>().populate_row(icon, popupObject.texts[textCount], 0);

            new_message_row.transform.localScale = new Vector3(1, 1, 1);
            // Example: with three rows each reporting 120, rowOffset goes 100 → 220 → 340 → 460,
            // and the tile ends up 400 high.
            rowOffset += height;

           
            textCount++;
        }
        // check for button overrides
        if (popupObject.button_link != "")
        {
            // we have a button link
            msg_button_optional.GetComponent<Button>().enabled = true;
            // The first listener calls disableButton on the button's talkToServer, and the second
            // downloads the link with spaces turned into '+'.
            msg_button_optional.GetComponent<Button>().onClick.AddListener(delegate
            {
                msg_button_optional.GetComponent<watcherClasses.talkToServer>().disableButton();
            });
            msg_button_optional.GetComponent<Button>().onClick.AddListener(delegate
            {
                // The link string is captured from popupObject, so the value read at click time is
                // the popup's button_link.
                msg_button_optional.GetComponent<watcherClasses.talkToServer>().downloadUrl(popupObject.button_link.Replace(" ", "+"), "1");
            });
            msg_button_optional_text.GetComponent<TMPro.TextMeshProUGUI>().text = popupObject.button_text;
            msg_button_optional.SetActive(true);
            // The main button is put at the mirrored x of the optional button on the same y, so
            // the two sit on either side of the centre.
            msg_button.transform.localPosition = new Vector3(msg_button_optional.transform.localPosition.x * -1, msg_button_optional.transform.localPosition.y, 0);
        }
        else
        {
            // Without a link, the main button takes the optional button's world position moved 100
            // world units to the left, and the optional button is hidden.
            msg_button.transform.position = msg_button_optional.transform.position;
            msg_button.transform.position += new Vector3(-100, 0, 0);
            msg_button_optional.SetActive(false);
        }


        // Tile height is capped. Example: rows totalling 900 give rowOffset 1000, which is clamped
        // to 700, so the tile becomes 640 high.
        if (rowOffset > 700)
        {
            rowOffset = 700;
        }

        // The tile width is fixed at 600; only the height follows the content.
        msg_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(600, rowOffset - 60);
    }

    /// <summary>
    /// Shows a unit preview tile only when both icon and countTxt are non-empty; otherwise the tile
    /// is deactivated, so empty slots in a formation vanish.
    /// </summary>
    public void populate_preview_unit(GameObject unit, string icon, string countTxt)
    {
        if (icon != "" && countTxt != "")
        {
            unit.SetActive(true);
            // The sprite is loaded from Resources under images/icons/units by icon name, and the
            // count text goes into the tile's directorSimpleContent text object.
            unit.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/units/" + icon);
            unit.GetComponent<directorSimpleContent>().textObject.GetComponent<TMPro.TextMeshProUGUI>().text = countTxt;
        }
        else
        {
            unit.SetActive(false);
        }
    }

    /// <summary>
    /// Maps a formation slot to a local position. row selects y (1 → -10, 2 → -100, 3 → -190), and
    /// units (1 to 4) centres unit_no (1-based) with 100 spacing. Example: row 2, units 3, unit_no
    /// 1 gives (-100, -100, 0).
    /// </summary>
    public Vector3 calculate_unit_position(int row, int units, int unit_no)
    {
        float new_x;
        float new_y;
        // Eight slots, so unit_no and row must stay in 0 to 7 or the lookup throws
        // IndexOutOfRangeException; slots that are not set stay 0.
        float[] units2 = new float[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
        // Index 0 and indexes 4 to 7 are never set, so those rows give y 0.
        float[] positions = new float[8] { 0, 0, 0, 0, 0, 0, 0, 0 }; // 1 - top, 2 - 2nd row, 3 - 3rd row

        positions[3] = -190;
        positions[2] = -100;
        positions[1] = -10;

        // A units value outside 1 to 4 sets no x offsets, so every unit lands at x 0.
        if (units == 1)
        {
            units2[1] = 0;
        }
        else if (units == 2)
        {
            units2[1] = -50;
            units2[2] = 50;
        }
        else if (units == 3)
        {
            units2[1] = -100;
            units2[2] = 0;
            units2[3] = 100;
        }
        else if (units == 4)
        {
            units2[1] = -150;
            units2[2] = -50;
            units2[3] = 50;
            units2[4] = 150;
        }


        // A unit_no greater than units reads a slot left at 0, so it lands at the centre.
        new_x = units2[unit_no];

        new_y = positions[row];

        return new Vector3(new_x, new_y, 0);
    }
    /// <summary>
    /// Lays out a layout object: texts[0] is the title and texts[1] onward are rows, each matched
    /// to a token branch or shown as plain text. links carries the button label and targets, and
    /// icons supplies the background colour flag and the row icons. After sizing the tile it starts
    /// the coroutines the entries asked for.
    /// </summary>
    public void populate_custom(watcherClasses.JNLayoutObject layoutObject, int currentPosition, watcherClasses.layoutManager layoutManager, GameObject shadowObject)
    {
        // Top margin under the title; each row then adds its height plus 15.
        int rowOffset = 80; // row height;
        // Starts at 1 because texts[0] has already been used as the title.
        int textCount = 1;
        // Next unused entry of icons, taken by *brow*, *row* and *rowNb*. It starts at 0, so
        // icons[0] both selects the background colour and gives the first row its icon.
        int iconCount = 0;
        // Counts *but* and *brow* entries together. The first of them uses links[1] and the second
        // links[2]; later ones get no link.
        int buttonNumber = 1;
        // Set by either slider entry. It makes the optional button append the slider value to
        // links[1] and then disable itself.
        bool shouldDisableButton = false;
        // Set by a *panel* entry, so that processPanel is started after the layout is finished.
        bool launchPanel = false;
        // Running y inside the unit list. It starts at 5 and grows by each unit row's height plus
        // 10.
        int unit_y = 5;

        // Colour names by number, used by *buttons* and *ranks* fields to build button_hod_ sprite
        // paths; indexes 1 to 3 give red, green and blue.
        List<string> button_colors = new List<string>();
        button_colors.Add("");
        button_colors.Add("red");
        button_colors.Add("green");
        button_colors.Add("blue");

        // Item sprite names looked up by the number in a *scroll* entry's second field. Only 1 to
        // 15 and 21 to 35 are filled; other indexes hold null.
        string[] item_icons = new string[40];
        item_icons[1] = "scroll_1_yellow";
        item_icons[2] = "scroll_2_yellow";
        item_icons[3] = "scroll_3_yellow";
        item_icons[4] = "scroll_4_yellow";
        item_icons[5] = "scroll_5_yellow";
        item_icons[6] = "scroll_1_red";
        item_icons[7] = "scroll_2_red";
        item_icons[8] = "scroll_3_red";
        item_icons[9] = "scroll_4_red";
        item_icons[10] = "scroll_5_red";
        item_icons[11] = "scroll_1_blue";
        item_icons[12] = "scroll_2_blue";
        item_icons[13] = "scroll_3_blue";
        item_icons[14] = "scroll_4_blue";
        item_icons[15] = "scroll_5_blue";
        item_icons[21] = "potion_1_red";
        item_icons[22] = "potion_2_red";
        item_icons[23] = "potion_3_red";
        item_icons[24] = "potion_4_red";
        item_icons[25] = "potion_5_red";
        item_icons[26] = "potion_1_blue";
        item_icons[27] = "potion_2_blue";
        item_icons[28] = "potion_3_blue";
        item_icons[29] = "potion_4_blue";
        item_icons[30] = "potion_5_blue";
        item_icons[31] = "potion_1_purple";
        item_icons[32] = "potion_2_purple";
        item_icons[33] = "potion_3_purple";
        item_icons[34] = "potion_4_purple";
        item_icons[35] = "potion_5_purple";

        // Row sprite names for a *scroll* entry's third field; indexes 1 to 12 are filled.
        string[] row_icons = new string[20];
        row_icons[1] = "icon-scroll-heart-big";
        row_icons[2] = "icon-scroll-flower-big";
        row_icons[3] = "icon-scroll-stone-big";
        row_icons[4] = "icon-scroll-bricks-big";
        row_icons[5] = "icon-scroll-glass-big";
        row_icons[6] = "icon-scroll-swords-big";
        row_icons[7] = "icon-scroll-shield-big";
        row_icons[8] = "icon-scroll-lightning-big";
        row_icons[9] = "icon-race-mech-big";
        row_icons[10] = "icon-scroll-eye-big";
        row_icons[11] = "icon-scroll-coins-big";
        row_icons[12] = "icon-race-elemental-big";


        // The optional button's Button component is switched on for every layout before its
        // listeners are rebuilt below.
        msg_button_optional.GetComponent<Button>().enabled = true;

        // background recolorings
        if (layoutObject.icons.Count > 0)
        {
            // An icons[0] of "r" gives the red frame; any other value, or an empty icons list,
            // gives the green one.
            if (layoutObject.icons[0] == "r")
            {
                msg_top.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/messages/msg_red_top");
                msg_tile.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/messages/msg_red_tile");
                msg_bottom.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/messages/msg_red_bottom");
            }
            else
            {
                msg_top.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/messages/msg_green_top");
                msg_tile.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/messages/msg_green_tile");
                msg_bottom.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/messages/msg_green_bottom");
            }
        }
        else
        {
            msg_top.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/messages/msg_green_top");
            msg_tile.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/messages/msg_green_tile");
            msg_bottom.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/messages/msg_green_bottom");
        }

        // The input field is hidden and cleared for every layout, so text typed into an earlier
        // popup is not sent with a new link.
        input.SetActive(false);
        input.GetComponent<InputField>().text = "";


        // end backgrounds

        msg_title.GetComponent<TMPro.TextMeshProUGUI>().text = layoutObject.texts[0];

        // kill slider script listeners
        msg_button.GetComponent<Button>().onClick.RemoveAllListeners();
        // The same button objects serve every popup, so stale listeners are dropped before new
        // ones are added.
        msg_button_optional.GetComponent<Button>().onClick.RemoveAllListeners();
        shadowObject.GetComponent<Button>().onClick.RemoveAllListeners();

        // Default behaviour of the main button: slide the frame off and hide the shadow. *bat_c*
        // adds to this, and *bOvr* replaces it.
        msg_button.GetComponent<Button>().onClick.AddListener(delegate
        {
            this.gameObject.GetComponent<messageFrameMover>().animate_off_screen_left(0.3f, 1);
        });
        msg_button.GetComponent<Button>().onClick.AddListener(delegate
        {
            shadowObject.SetActive(false);
        });

        // Entries are matched by substring in the order of the branches below, so an entry holding
        // several tokens takes the first branch listed. Any entry without a token becomes a plain
        // text row.
        while (textCount < layoutObject.texts.Count)
        {
            // custom sections here
            int height = 0;

            // currentPosition is only used for the instantiate position; each row is then moved to
            // (0, -rowOffset) in msg_tile's local space.
            Debug.Log(currentPosition + " " + rowOffset + " " + layoutObject.texts[textCount]);
            // Fields: split[1] and split[2] are row values, and split[4] is a further value. The
            // link is split[5] when there are exactly six parts, or otherwise a link built from
            // split[3].
            if (layoutObject.texts[textCount].IndexOf("*army*") != -1)
            {
                string[] split = layoutObject.texts[textCount].Split('|');

                int eventElements = 4;

                // The length check only writes a log line; the branch still goes on to index the
                // parts.
                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving army data!");
                }

                // Instantiated at a world position and then moved with localPosition, so only
                // rowOffset decides where it ends up inside the tile.
                Vector3 UnitPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject unit_panel = objectManager.Instantiate(prefabs[5], //UnitPanel,
                                                                    UnitPosition, msg_tile);

                unit_panel.transform.localScale = new Vector3(1, 1, 1);
                unit_panel.transform.localPosition = new Vector3(0, rowOffset * -1, 0);

                // With six parts the sixth is taken as a ready-made link. Otherwise split[3] is
                // appended to the army_manage.php?a= path.
                if (split.Length == 6)
                {
                    unit_panel.GetComponent<directorMessageRow>().populate_template_row(split[1], split[2], split[4], split[5]);
                }
                else
                {
                    unit_panel.GetComponent<directorMessageRow>().populate_template_row(split[1], split[2], split[4], "army_manage.php?a=" + split[3]);
                }
                height = 70;
            }
            else if (layoutObject.texts[textCount].IndexOf("*army_prev*") != -1)
            {
                // Each '|' part after the token is icon:count:row:units:unit_no. Example: a part
                // with row 2, units 3 and unit_no 1 gives the tile position (-100, -100, 0).
                string[] split = layoutObject.texts[textCount].Split('|');
                // currentPosition is a parameter changed inside the loop, so this 20 shift also
                // moves the instantiate position of every later entry.
                currentPosition -= 20;
                Vector3 UnitPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject unit_panel = objectManager.Instantiate(prefabs[22], //DetailedUnitPanel,
                                                                    UnitPosition, msg_tile);
                // Part 0 is the token, so the units start at part 1; int.Parse throws on a
                // non-numeric row, units or unit_no field.
                for (int k = 1; k < split.Length; k++)
                {
                    Debug.Log("troublesome text: " + split[k]);
                    // split again on :
                    string[] unit = split[k].Split(':');
                    // The preview tile is instantiated at the computed position and then set again
                    // through localPosition below, so that it sits relative to the unit panel.
                    GameObject bg = objectManager.Instantiate(prefabs[21],//UnitDetailBG,
                    calculate_unit_position(int.Parse(unit[2]), int.Parse(unit[3]), int.Parse(unit[4])), unit_panel);

                    populate_preview_unit(bg, unit[0], unit[1]);

                    // populate_preview_unit has already hidden the tile if its icon or count was
                    // empty, so it is positioned either way.
                    bg.transform.localPosition = calculate_unit_position(int.Parse(unit[2]), int.Parse(unit[3]), int.Parse(unit[4]));
                }
                unit_panel.transform.localScale = new Vector3(1, 1, 1);
                unit_panel.transform.localPosition = new Vector2(0, rowOffset * -1);
                // Moving the panel to first sibling makes Unity UI draw it before, and therefore
                // behind, the other children of msg_tile.
                unit_panel.transform.SetAsFirstSibling();

                // Fixed height for the formation preview; the reported row sizes are not read.
                height = 240;
            }
            else if (layoutObject.texts[textCount].IndexOf("*banner*") != -1)
            {
                // split[1] names the banner sprite, loaded from images/banners as banner_ plus
                // that name.
                string[] split = layoutObject.texts[textCount].Split('|');

                int eventElements = 2;

                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving banner data!");
                }

                Vector3 bannerPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject bannerPanel = objectManager.Instantiate(prefabs[7], //BannerPanel,
                                                                    bannerPosition, msg_tile);

                // The sprite is loaded by a built path, so a name with no matching asset leaves
                // the sprite without an override.
                bannerPanel.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/banners/banner_" + split[1]);
                bannerPanel.transform.localScale = new Vector3(1, 1, 1);
                bannerPanel.transform.localPosition = new Vector2(0, rowOffset * -1);


                height = 124;
            }
            else if (layoutObject.texts[textCount].IndexOf("*bat_c*") != -1)
            {
                // No row is drawn here. The -10 together with the +15 that follows leaves a net
                // gap of 5.
                rowOffset -= 10;
                // Added after the defaults, so clicking the main button also deactivates the
                // battle canvas; a later *bOvr* link clears this listener together with the
                // defaults.
                msg_button.GetComponent<Button>().onClick.AddListener(delegate
                {
                    battle_canvas.SetActive(false);
                });
                height = 0;
            }
            else if (layoutObject.texts[textCount].IndexOf("*bat_sum*") != -1)
            {
                // Counts '|' parts, so that part 0 (the header) is handled apart from the score
                // lines.
                int score_x = 0;


                // Gradient corners are given top-left, top-right, bottom-left and bottom-right, so
                // the text is bright at the top and darker at the bottom; this one is used for
                // lines whose flag is not 1.
                TMPro.VertexGradient redGradient = new TMPro.VertexGradient(new Color(0.93f, 0.07f, 0.0f, 1.0f),
                                                                new Color(0.93f, 0.07f, 0.0f, 1.0f),
                                                                new Color(0.51f, 0.0f, 0.0f, 1.0f),
                                                                new Color(0.51f, 0.0f, 0.0f, 1.0f));

                // Green version of the same two-tone gradient, used when the flag field is "1".
                TMPro.VertexGradient greenGradient = new TMPro.VertexGradient(new Color(0.1f, 0.69f, 0.1f, 1.0f),
                                                                new Color(0.1f, 0.69f, 0.1f, 1.0f),
                                                                new Color(0.02f, 0.38f, 0.02f, 1.0f),
                                                                new Color(0.02f, 0.38f, 0.02f, 1.0f));

                Vector3 resultsPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject results_panel = objectManager.Instantiate(prefabs[11], //ResultsPanel,
                                                                    resultsPosition, msg_tile);



                // Two containers inside the results panel; score lines choose one of them by their
                // first field.
                GameObject layoutBar1 = results_panel.GetComponent<directorSimpleContent>().iconObject;

                GameObject layoutBar2 = results_panel.GetComponent<directorSimpleContent>().iconObject2;


                // Part 0 holds the header: split on ':' its second and third fields fill the two
                // panel texts. Each later part is side:kind:flag:text or side:kind:value.
                string[] split = layoutObject.texts[textCount].Split('|');
                foreach (string str in split)
                {
                    // Score lines read: field 0 is the side ("0" or "1"; any other value is
                    // skipped), field 1 is "s" for a text line or else a row icon, field 2 is the
                    // flag or value, and field 3 is the text.
                    string[] split2 = str.Split(':');
                    //   0:exp:2:700 , 1:gld:2:420
                    if (score_x > 0)
                    {
                        // The y is only the instantiate position; these items are parented to a
                        // bar container.
                        Vector3 score_current_pos = new Vector3(0, currentPosition - rowOffset, 0);
                        // Side "0" goes to iconObject (layoutBar1) and side "1" to iconObject2
                        // (layoutBar2).
                        if (split2[0] == "0")
                        {
                            // create in bottom canvas
                            if (split2[1] == "s")
                            {


                                // Descriptive line: field 3 is shown as text, coloured green when
                                // field 2 is "1" and red otherwise.
                                GameObject text_item2 = objectManager.Instantiate(prefabs[14], //ResultsRowDescriptive,
                                                                                   score_current_pos, layoutBar1
                                                                                   );
                                text_item2.GetComponent<TMPro.TextMeshProUGUI>().text = split2[3];
                                // The colour follows only the flag string "1"; any other flag,
                                // including "0", gives red.
                                if (split2[2] == "1")
                                {
                                    text_item2.GetComponent<TMPro.TextMeshProUGUI>().colorGradient = greenGradient;
                                }
                                else
                                {
                                    text_item2.GetComponent<TMPro.TextMeshProUGUI>().colorGradient = redGradient;
                                }
                            }
                            else
                            {
                                // Non-"s" lines become a results row filled from fields 1 and 2
                                // with mode 1.
                                GameObject result_item2 = objectManager.Instantiate(prefabs[12],//ResultsRow,
                                                  score_current_pos, layoutBar1
                                  );
                                result_item2.GetComponent<directorMessageRow>().populate_row(split2[1], split2[2], 1);

                            }


                        }
                        else if (split2[0] == "1")
                        {
                            // create in top canvas
                            if (split2[1] == "s")
                            {


                                // Same as the bottom-bar text line, but placed in layoutBar2.
                                GameObject text_item2 = objectManager.Instantiate(prefabs[14], //ResultsRowDescriptive,
                                                                                   score_current_pos, layoutBar2
                                                                                   );
                                text_item2.GetComponent<TMPro.TextMeshProUGUI>().text = split2[3];
                                if (split2[2] == "1")
                                {
                                    text_item2.GetComponent<TMPro.TextMeshProUGUI>().colorGradient = greenGradient;
                                }
                                else
                                {
                                    text_item2.GetComponent<TMPro.TextMeshProUGUI>().colorGradient = redGradient;
                                }
                            }
                            else
                            {
                                GameObject result_item2 = objectManager.Instantiate(prefabs[12], //ResultsRow,
                                                  score_current_pos, layoutBar2
                                  );
                                result_item2.GetComponent<directorMessageRow>().populate_row(split2[1], split2[2], 1);
                            }
                        }
                    }
                    else
                    {
                        // Header part: its second and third ':'-separated fields become the two
                        // panel texts.
                        results_panel.GetComponent<directorSimpleContent>().textObject.GetComponent<TMPro.TextMeshProUGUI>().text = split2[1];
                        results_panel.GetComponent<directorSimpleContent>().textObject2.GetComponent<TMPro.TextMeshProUGUI>().text = split2[2];

                        // The two result panel buttons follow links[5] and links[6], so a
                        // *bat_sum* layout needs at least seven links.
                        results_panel.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(delegate
                        {
                            results_panel.GetComponent<directorSimpleContent>().buttonObject.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[5], "1");
                        });
                        results_panel.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Button>().onClick.AddListener(delegate
                        {
                            results_panel.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[6], "1");
                        });
                    }
                    score_x++;
                }
                results_panel.transform.localScale = new Vector3(1, 1, 1);
                results_panel.transform.localPosition = new Vector2(0, rowOffset * -1);

                // Fixed height whatever number of score lines was added.
                height = 200;
            }
            else if (layoutObject.texts[textCount].IndexOf("*bEv*") != -1)
            {
                // split[1] is the event text.
                string[] split = layoutObject.texts[textCount].Split('|');
                int eventElements = 2;

                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving event data!");
                }
                Vector3 bEventPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject bEvent_panel = objectManager.Instantiate(prefabs[23],//EventOrBattlePanel,
                                                                    bEventPosition, msg_tile);

                // The text box is set to width 483 and to the height the text prefers, but the row
                // still advances by a fixed 98.
                bEvent_panel.GetComponent<directorMessageRow>().frame_text.GetComponent<TMPro.TextMeshProUGUI>().text = split[1];

                bEvent_panel.GetComponent<directorMessageRow>().frame_text.GetComponent<TMPro.TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(483, bEvent_panel.GetComponent<directorMessageRow>().frame_text.GetComponent<TMPro.TextMeshProUGUI>().preferredHeight);

                bEvent_panel.transform.localScale = new Vector3(1, 1, 1);
                bEvent_panel.transform.localPosition = new Vector2(0, rowOffset * -1);


                // Fixed advance; a text taller than this overlaps the next row.
                height = 98;
            }
            else if (layoutObject.texts[textCount].IndexOf("*but*") != -1)
            {
                // Only the token is required; the button's target comes from links, chosen by
                // buttonNumber.
                string[] split = layoutObject.texts[textCount].Split('|');
                int eventElements = 2;

                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving button data!");
                }
                // create image object
                Vector3 ButtonPosition = new Vector3(320, currentPosition - rowOffset, 0);
                // Created under msg_tile and positioned through its instantiate position only.
                GameObject layoutElement = objectManager.Instantiate(prefabs[2], //ButtonPrefab,
                                                                    ButtonPosition, msg_tile);

                // Only the first two link buttons are wired: number 1 uses links[1] and number 2
                // uses links[2]. A third *but* or *brow* gets no link.
                if (buttonNumber == 1)
                {
                    // this could cause issues if the user has not set up a button LINK
                    // as a minimum the [B] denotes a button row and a single link will set it in motion
                    layoutElement.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        // links is read when the button is clicked, through the captured
                        // layoutObject.
                        layoutElement.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1], "1");
                    });
                }
                else if (buttonNumber == 2)
                {
                    layoutElement.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        layoutElement.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[2], "1");
                    });
                }

                // Shared with *brow*, so mixing the two shifts which link each of them uses.
                buttonNumber++;

                height = 50;
            }
            else if (layoutObject.texts[textCount].IndexOf("*buttons*") != -1)
            {
                // Each part after the token is label:link:colour, where colour is a number looked
                // up in button_colors (1 red, 2 green, 3 blue).
                string[] split = layoutObject.texts[textCount].Split('|');
                int eventElements = 1;
                // Count of buttons created; it drives the centring pass below.
                int buttons = 0;
                // Temporary x for the first pass only; the second loop places the buttons again.
                float xOffset = -200;
                List<GameObject> buttons_list = new List<GameObject>();

                // create image object
                Vector3 ButtonPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject button_box = objectManager.Instantiate(prefabs[17],
                                                                    ButtonPosition, msg_tile);

                // Starting from 1 skips the token part.
                for (; eventElements < split.Length; eventElements++)
                {
                    // int.Parse on the colour field throws for non-numeric text, and an index
                    // outside 0 to 3 throws on the button_colors lookup.
                    string[] split2 = split[eventElements].Split(':');

                    // create image object
                    GameObject layoutElement = objectManager.Instantiate(prefabs[2], //ButtonPrefab,
                                                                        ButtonPosition, button_box);
                    // First placement in one line at 140 spacing; it is overwritten by the grid
                    // pass.
                    layoutElement.transform.localPosition = new Vector3(xOffset, 0, 0);
                    buttons_list.Add(layoutElement);
                    // Copied into a variable declared inside the loop, so each button's delegate
                    // keeps its own link.
                    string tmp_link = split2[1];
                    // The background sprite comes from images/interface/button_hod_ plus the
                    // colour name.
                    layoutElement.GetComponent<directorMessageRow>().frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + button_colors[int.Parse(split2[2])]);
                    layoutElement.GetComponent<directorMessageRow>().frame_text.GetComponent<TMPro.TextMeshProUGUI>().text = split2[0];
                    // Clears listeners the prefab may carry before adding the download.
                    layoutElement.GetComponent<Button>().onClick.RemoveAllListeners();
                    layoutElement.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        layoutElement.GetComponent<watcherClasses.talkToServer>().downloadUrl(tmp_link, "1");

                    });
                    // Spacing between buttons, also used in the grid pass.
                    xOffset += 140;
                    buttons++;
                }
                // bb is the button index, yOffset the current line's y, and btn_line the position
                // within that line.
                int bb = 0;
                // Goes down by 55 for each full line of four.
                int yOffset = 0;
                // Reset to 0 after every fourth button.
                int btn_line = 0;
                // set positions for each box
                if (buttons == 1)
                {
                    // Lines are centred: the start x is -70 × (n - 1) for n up to 3, and -210 for
                    // four or more, which is the widest line.
                    xOffset = 0;
                }
                else if (buttons == 2)
                {
                    xOffset = -70;
                }
                else if (buttons == 3)
                {
                    xOffset = -140;
                }
                else
                {
                    xOffset = -210;
                }
                // Example with six buttons: the first line sits at -210, -70, 70, 210; then two
                // remain, so the second line starts at -70 at y -55, giving height 105.
                while (bb < buttons)
                {
                    // localPosition is set on the RectTransform, relative to button_box.
                    buttons_list[bb].GetComponent<RectTransform>().localPosition = new Vector3(xOffset, yOffset, 0);
                    xOffset += 140;
                    bb++;
                    btn_line++;
                    // After every fourth button a new line starts and is centred for the buttons
                    // left. With exactly four buttons this still runs, so yOffset becomes -55
                    // although no button follows.
                    if (btn_line == 4)
                    {
                        btn_line = 0;
                        yOffset -= 55;
                        // buttons - bb is the number still to place; a remainder of 4 or more
                        // takes the full-line start.
                        if (buttons - bb == 1)
                        {
                            xOffset = 0;
                        }
                        else if (buttons - bb == 2)
                        {
                            xOffset = -70;
                        }
                        else if (buttons - bb == 3)
                        {
                            xOffset = -140;
                        }
                        else
                        {
                            xOffset = -210;
                        }
                    }
                }

                // The box is moved to the row slot after its children are placed.
                button_box.transform.localScale = new Vector3(1, 1, 1);
                button_box.transform.localPosition = new Vector2(0, rowOffset * -1);


                // Height is the depth of the last line plus 50. Example: one line gives 50, and
                // four or five buttons give 105.
                height = (yOffset * -1) + 50;
            }
            else if (layoutObject.texts[textCount].IndexOf("*icons*") != -1)
            {
                // split[1] is the link prefix shared by all icons; each later part is id:icon.
                string[] split = layoutObject.texts[textCount].Split('|');
                // The full link for each icon is this prefix plus the icon's id.
                string daLink = split[1];
                // Parts 0 and 1 are the token and the prefix, so icon parts start at 2.
                int eventElements = 2;
                int buttons = 0;
                // Grid of up to four per line, 115 apart, starting at x -220.
                float xOffset = -220;
                float yOffset = -145;

                // create image object
                Vector3 ButtonPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject button_box = objectManager.Instantiate(prefabs[17],
                                                                    ButtonPosition, msg_tile);

                // Each icon holder is parented to this frame object, not to button_box or
                // msg_tile, so its positions are relative to the frame itself.
                for (; eventElements < split.Length; eventElements++)
                {
                    // Field 0 is appended to the link prefix, and field 1 names a sprite under
                    // images/icons.
                    string[] split2 = split[eventElements].Split(':'); // 0:scroll


                    // create image object
                    GameObject layoutElement = objectManager.Instantiate(prefabs[19], //IconHolder,
                                                                        ButtonPosition, this.gameObject);

                    // The position is set here and again on the RectTransform below, both times to
                    // the same grid slot.
                    layoutElement.transform.localPosition = new Vector3(xOffset, yOffset, 0);
                    // Declared inside the loop so each icon's delegate keeps its own link.
                    string tmp_link = daLink + split2[0];
                    // The sprite is loaded from images/icons plus field 1.
                    layoutElement.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + split2[1]);
                    layoutElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    layoutElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        layoutElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<watcherClasses.talkToServer>().downloadUrl(tmp_link, "1");

                    });
                    layoutElement.GetComponent<RectTransform>().localPosition = new Vector3(xOffset, yOffset, 0);
                    layoutElement.transform.localScale = new Vector3(1, 1, 1);
                    // Move one grid step to the right after each icon.
                    xOffset += 115;
                    buttons++;

                    // After four icons the column resets and a new line starts 115 lower.
                    if (buttons == 4)
                    {
                        buttons = 0;
                        xOffset = -220;
                        yOffset += -115;
                    }
                }

                // Height is the extra depth beyond the first line. Example: 1 to 3 icons give 0,
                // and 4 to 7 icons give 115, because yOffset drops on the fourth.
                height = (int)(yOffset * -1) - 145;
            }
            else if (layoutObject.texts[textCount].IndexOf("*prg_bar*") != -1)
            {
                // split[1] is the colour used in the sprite path, and split[2] the duration in
                // whole seconds.
                string[] split = layoutObject.texts[textCount].Split('|');
                // 0 : prog_bar
                // 1 : colour
                // 2 : duration (int)

                int eventElements = 3;

                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving progress bar data!");
                }
                Vector3 rowPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject prog_bar = objectManager.Instantiate(prefabs[8], //WarProgress,
                                                                    rowPosition, msg_tile);

                // Stored in the field so that animateEvent, started at the end of this method,
                // fills this bar.
                progress_bar = prog_bar;

                // Restart the fill for the new bar; skip may have left it near 1.
                progress_bar_fill = 0.001f;


                // Step numerator used by animateEvent.
                progress_bar_to_fill = 0.999f;

                // The fill image comes from images/interface/progress_ plus colour plus _small.
                prog_bar.GetComponent<directorMessageRow>().frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/progress_" + split[1] + "_small");

                // int.Parse throws on a non-integer duration; a positive value starts animateEvent
                // at the end of the method.
                eventLength = int.Parse(split[2]);

                prog_bar.transform.localScale = new Vector3(1, 1, 1);
                prog_bar.transform.localPosition = new Vector2(0, rowOffset * -1);

                // Thin bar, so only 16 is added before the 15 gap.
                height = 16;
            }
            else if (layoutObject.texts[textCount].IndexOf("*panel*") != -1)
            {
                // All parts, the token included, become panel lines; processPanel shows them from
                // part 1 on.
                string[] split = layoutObject.texts[textCount].Split('|');
                // 0 : progress_panel
                // 1 : duration (int)
                int eventElements = 2;

                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving panel data!");
                }
                Vector3 rowPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject scroll_panel = objectManager.Instantiate(prefabs[9], //ProgressPanel,
                                                                    rowPosition, msg_tile);

                // The panel object and its text container are stored in fields because
                // processPanel builds its rows after this method returns.
                scrollRect = scroll_panel;
                // frame_text is used as the parent for the rows processPanel adds.
                msg_panel = scroll_panel.GetComponent<directorMessageRow>().frame_text;
                // Saved start y for processPanel's instantiate positions.
                panel_current_position = currentPosition - rowOffset;
                // Cleared first so lines from an earlier panel are not shown again.
                msg_texts.Clear();
                // The token part is copied too, which is why active_panel_element starts at 1.
                foreach (string str in split)
                {
                    msg_texts.Add(str);
                }

                // The coroutine starts only after the tile has been sized, at the end of the
                // method.
                launchPanel = true;
                // Reset the playback state that skip may have shortened.
                active_panel_element = 1;
                panel_y_offset = 5;
                animate_delay = 0.05f;
                panel_delay = 1;

                scroll_panel.transform.localScale = new Vector3(1, 1, 1);
                scroll_panel.transform.localPosition = new Vector2(0, rowOffset * -1);



                // Fixed height; the panel scrolls its own content.
                height = 150;
            }
            else if (layoutObject.texts[textCount].IndexOf("*rlm*") != -1)
            {
                // split[1], split[2] and split[3] fill the three text objects of the rectangle
                // button.
                string[] split = layoutObject.texts[textCount].Split('|');

                Vector3 RLMPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject RLM_button = objectManager.Instantiate(prefabs[24], //GenericRectangleButtonPrefab,
                                                                    RLMPosition, msg_tile);
                // Only texts are set; no listener is added here.
                RLM_button.GetComponent<directorSimpleContent>().textObject.GetComponent<TMPro.TextMeshProUGUI>().text = split[1];
                RLM_button.GetComponent<directorSimpleContent>().textObject2.GetComponent<TMPro.TextMeshProUGUI>().text = split[2];
                RLM_button.GetComponent<directorSimpleContent>().textObject3.GetComponent<TMPro.TextMeshProUGUI>().text = split[3];

                RLM_button.transform.localScale = new Vector3(1, 1, 1);
                RLM_button.transform.localPosition = new Vector2(0, rowOffset * -1);


                // Fixed row height.
                height = 130;
            }
            else if (layoutObject.texts[textCount].IndexOf("*rlm_panel*") != -1)
            {
                // After the token, every five parts form one list row: icon, text, colour name,
                // second text and link. A count after the token that is not a multiple of five
                // throws on the last group.
                string[] split = layoutObject.texts[textCount].Split('|');

                Vector3 listPosition = new Vector3(320, currentPosition - rowOffset, 0);
                // The grey panel clips its list; rows go into its frame_icon container.
                GameObject list_box = objectManager.Instantiate(prefabs[25], //GreyPanel,
                                                                    listPosition, msg_tile);
                // Index of the current group's first part; it starts after the token and moves by
                // 5.
                int current_element_index = 1;

                // Only used for the instantiate position of each row.
                int direct_offset = rowOffset;
                // Total height of the list content, 60 per row.
                int relative_offset = 0;
                // Local y of the next row inside the container.
                int secondary_offset = 0;
                // Example: seven rows give relative_offset 420, so the container is 420 high while
                // the visible box and the row height are capped at 300.
                while (current_element_index < split.Length)
                {

                    // The instantiate position follows direct_offset; the localPosition set below
                    // decides the final place.
                    Vector3 buttonLocation = new Vector3(320, currentPosition - direct_offset, 0);

                    // Row buttons go into frame_icon, the container that is resized to the full
                    // list height.
                    GameObject row_button = objectManager.Instantiate(prefabs[26], //WhiteRectangleButtonPrefab,
                                                                      buttonLocation, list_box.GetComponent<directorMessageRow>().frame_icon);



                    // Parts +1 and +3 are the two texts.
                    row_button.GetComponent<directorSimpleContent>().textObject.GetComponent<TMPro.TextMeshProUGUI>().text = split[current_element_index + 1];
                    row_button.GetComponent<directorSimpleContent>().textObject2.GetComponent<TMPro.TextMeshProUGUI>().text = split[current_element_index + 3];
                    // The icon comes from images/icons plus part +0.
                    row_button.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + split[current_element_index]);
                    // Unlike *buttons*, the colour here is used by name in the sprite path, not as
                    // a button_colors number.
                    row_button.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + split[current_element_index + 2]);

                    // Declared inside the loop so that each row's two listeners share this row's
                    // link.
                    string tmp_link = split[current_element_index + 4];

                    // Both the row button and its second button download the same link.
                    row_button.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        row_button.GetComponent<directorSimpleContent>().buttonObject.GetComponent<watcherClasses.talkToServer>().downloadUrl(tmp_link, "1");
                    });
                    row_button.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        row_button.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<watcherClasses.talkToServer>().downloadUrl(tmp_link, "1");
                    });

                    row_button.transform.localScale = new Vector3(1, 1, 1);
                    // Rows stack 60 apart from the container's top.
                    row_button.transform.localPosition = new Vector2(0, secondary_offset * -1);

                    // Move to the next group of five parts.
                    current_element_index = current_element_index + 5;
                    secondary_offset += 60;
                    relative_offset += 60;
                    direct_offset += 60;
                }

                // The container takes the full list height even when the outer box is capped, so
                // it can be scrolled within the box.
                list_box.GetComponent<directorMessageRow>().frame_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(550, relative_offset);
                // The visible box is capped at 300, and the row advances by the capped height.
                if (relative_offset > 300)
                {
                    list_box.GetComponent<RectTransform>().sizeDelta = new Vector2(550, 300);
                    height = 300;
                }
                else
                {
                    list_box.GetComponent<RectTransform>().sizeDelta = new Vector2(550, relative_offset);
                    height = relative_offset;
                }

                list_box.transform.localScale = new Vector3(1, 1, 1);
                list_box.transform.localPosition = new Vector2(0, rowOffset * -1);
            }
            else if (layoutObject.texts[textCount].IndexOf("*brow*") != -1)
            {
                // split[1] and split[2] are the row texts. The icon comes from icons[iconCount]
                // and the link from links[1] or links[2], chosen by buttonNumber.
                string[] split = layoutObject.texts[textCount].Split('|');

                int eventElements = 3;

                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving row data!");
                }
                // create image object
                Vector3 rowPosition = new Vector3(320, currentPosition - rowOffset, 0);
                // The large-icon row reports its own height from its populate call.
                GameObject enlarged_panel = objectManager.Instantiate(prefabs[13], //RowLargeIcons,
                                                                    rowPosition, msg_tile);

                // Only the first two link rows are filled. When buttonNumber is 3 or more, no
                // populate call happens and the height stays 0 before the 10 added below.
                if (buttonNumber == 1)
                {
                    // iconCount and buttonNumber both advance per *brow*, so icons and links are
                    // consumed in entry order.
                    height = enlarged_panel.GetComponent<directorMessageRow>().populate_building_row(layoutObject.icons[iconCount], split[1], split[2], layoutObject.links[1], 0);
                }
                else if (buttonNumber == 2)
                {
                    height = enlarged_panel.GetComponent<directorMessageRow>().populate_building_row(layoutObject.icons[iconCount], split[1], split[2], layoutObject.links[2], 0);
                }


                // Shared count with *but*.
                buttonNumber++;
                
                // Advanced even when no populate call was made.
                iconCount++;

                enlarged_panel.transform.localScale = new Vector3(1, 1, 1);
                enlarged_panel.transform.localPosition = new Vector2(0, rowOffset * -1);

                // Extra spacing on top of the reported height.
                height += 10;
            }
            else if (layoutObject.texts[textCount].IndexOf("*row*") != -1)
            {
                // split[1] is the row text; the icon is the next unused entry of icons.
                string[] split = layoutObject.texts[textCount].Split('|');

                int eventElements = 2;

                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving row data!");
                }
                // create image object
                Vector3 ImagePosition = new Vector3(320, currentPosition - rowOffset, 0);
                // populate_row returns a height, but this branch uses a fixed 100.
                GameObject new_message_row = objectManager.Instantiate(prefabs[0], //GenericMessageRow,
                                                                    ImagePosition, msg_tile);

                // icons must have an entry for every *row*, *rowNb* and *brow* in order, or the
                // lookup throws.
                new_message_row.GetComponent<directorMessageRow>().populate_row(layoutObject.icons[iconCount], split[1], 0);

                iconCount++;


                new_message_row.transform.localScale = new Vector3(1, 1, 1);
                new_message_row.transform.localPosition = new Vector2(0, rowOffset * -1);

                // Fixed row height.
                height = 100;
            }
            else if (layoutObject.texts[textCount].IndexOf("*rowNb*") != -1)
            {
                // Same as *row*, but the second icon of the row is hidden afterwards.
                string[] split = layoutObject.texts[textCount].Split('|');

                // create image object
                Vector3 ImagePosition = new Vector3(320, currentPosition - rowOffset, 0);
                // Instantiated as a generic message row, like *row*.
                GameObject new_message_row = objectManager.Instantiate(prefabs[0], //GenericMessageRow,
                                                                    ImagePosition, msg_tile);

                new_message_row.GetComponent<directorMessageRow>().populate_row(layoutObject.icons[iconCount],
                                                                                split[1], 0);
                iconCount++;
                // Hiding frame_icon2 is the only difference from *row*.
                new_message_row.GetComponent<directorMessageRow>().frame_icon2.SetActive(false);
                new_message_row.transform.localScale = new Vector3(1, 1, 1);
                new_message_row.transform.localPosition = new Vector2(0, rowOffset * -1);

                height = 100;
            }
            else if (layoutObject.texts[textCount].IndexOf("*ranks*") != -1)
            {
                // Fields: split[2] is a title prefix and split[3] a base URL. Each part from index
                // 4 on is split on ':' and gives the colour number, the label text and the id
                // appended as &p2=.
                string[] split = layoutObject.texts[textCount].Split('|');
                // Read from the entry's first field.
                string your_rank = split[1];
                // Prefixed to each button label with a space.
                string txt_title = split[2];
                // Base URL that each button's &p2= value is appended to.
                string url_address = split[3];
                // Parts 0 to 3 are the token and header fields, so the buttons start at 4.
                int eventElements = 4;
                int buttons = 0;
                float xOffset = -200;
                List<GameObject> buttons_list = new List<GameObject>();

                // create image object
                Vector3 ButtonPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject button_box = objectManager.Instantiate(prefabs[17],
                                                                    ButtonPosition, msg_tile);

                // Same creation and grid pass as *buttons*; only the label, colour and link fields
                // differ.
                for (; eventElements < split.Length; eventElements++)
                {
                    // Fields 0, 1 and 3 are read, and field 2 is skipped.
                    string[] split2 = split[eventElements].Split(':');

                    // 0 bg color scheme
                    // 1 returned text
                    // 3 alliance id


                    // create image object
                    GameObject layoutElement = objectManager.Instantiate(prefabs[2], //ButtonPrefab,
                                                                        ButtonPosition, button_box);
                    layoutElement.transform.localPosition = new Vector3(xOffset, 0, 0);
                    buttons_list.Add(layoutElement);
                    // Example: base "u" and id "7" give the link "u&p2=7".
                    string tmp_link = url_address + "&p2=" + split2[3];
                    // Field 0 is parsed as a button_colors number, so it must be 0 to 3 and
                    // numeric.
                    layoutElement.GetComponent<directorMessageRow>().frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_" + button_colors[int.Parse(split2[0])]);
                    // The label is the title prefix and field 1 joined with a space.
                    layoutElement.GetComponent<directorMessageRow>().frame_text.GetComponent<TMPro.TextMeshProUGUI>().text = txt_title + " " + split2[1];
                    layoutElement.GetComponent<Button>().onClick.RemoveAllListeners();
                    layoutElement.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        layoutElement.GetComponent<watcherClasses.talkToServer>().downloadUrl(tmp_link, "1");

                    });
                    xOffset += 140;
                    buttons++;
                }
                // Same four-per-line centring pass as *buttons*.
                int bb = 0;
                int yOffset = 0;
                int btn_line = 0;
                // set positions for each box
                if (buttons == 1)
                {
                    xOffset = 0;
                }
                else if (buttons == 2)
                {
                    xOffset = -70;
                }
                else if (buttons == 3)
                {
                    xOffset = -140;
                }
                else
                {
                    xOffset = -210;
                }
                // Lines are centred for the buttons left, exactly as in *buttons*.
                while (bb < buttons)
                {
                    buttons_list[bb].GetComponent<RectTransform>().localPosition = new Vector3(xOffset, yOffset, 0);
                    xOffset += 140;
                    bb++;
                    btn_line++;
                    if (btn_line == 4)
                    {
                        btn_line = 0;
                        yOffset -= 55;
                        if (buttons - bb == 1)
                        {
                            xOffset = 0;
                        }
                        else if (buttons - bb == 2)
                        {
                            xOffset = -70;
                        }
                        else if (buttons - bb == 3)
                        {
                            xOffset = -140;
                        }
                        else
                        {
                            xOffset = -210;
                        }
                    }
                }

                button_box.transform.localScale = new Vector3(1, 1, 1);
                button_box.transform.localPosition = new Vector2(0, rowOffset * -1);

                // Depth of the last line plus 50.
                height = (yOffset * -1) + 50;
            }
            else if (layoutObject.texts[textCount].IndexOf("*scroll*") != -1)
            {
                // split[1] indexes item_icons, split[2] indexes row_icons and split[3] is the
                // text.
                string[] split = layoutObject.texts[textCount].Split('|');

                Vector3 scrollPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject scroll_row = objectManager.Instantiate(prefabs[16], //SpecialOfferRow,
                                                                    scrollPosition, msg_tile);

                // int.Parse throws on non-numeric text, and an index of 40 or more throws on the
                // item_icons lookup.
                scroll_row.GetComponent<directorMessageRow>().frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/items/" + item_icons[int.Parse(split[1])]);
                // The row_icons array has 20 slots, so split[2] must be 0 to 19.
                scroll_row.GetComponent<directorMessageRow>().frame_icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/" + row_icons[int.Parse(split[2])]);
                scroll_row.GetComponent<directorMessageRow>().frame_text.GetComponent<TMPro.TextMeshProUGUI>().text = split[3];

                scroll_row.transform.localScale = new Vector3(1, 1, 1);
                scroll_row.transform.localPosition = new Vector2(0, rowOffset * -1);

                // Fixed row height.
                height = 114;
            }
            else if (layoutObject.texts[textCount].IndexOf("*slider_sp*") != -1)
            {
                // A slider makes the optional button send the chosen value and then disable
                // itself.
                shouldDisableButton = true;
                // Fields: split[1] to split[5] fill labels and limits. split[3] is the minimum,
                // split[4] the per-spirit value and split[5] the maximum; split[1] and split[2]
                // are shown as text.
                string[] split = layoutObject.texts[textCount].Split('|');

                int eventElements = 1;

                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving slider data!");
                }
                Vector3 rowPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject slider_panel = objectManager.Instantiate(prefabs[6], //SliderSpirits,
                                                                    rowPosition, msg_tile);
                slider_panel.transform.localScale = new Vector3(1, 1, 1);
                // Sliders sit 20 lower than the row slot.
                slider_panel.transform.localPosition = new Vector3(0, (rowOffset + 20) * -1, 0);
                // int.Parse throws on non-integer limits.
                slider_panel.GetComponent<sliderController>().sliderMax = int.Parse(split[5]);
                slider_panel.GetComponent<sliderController>().xpPerSpirit = int.Parse(split[4]);
                slider_panel.GetComponent<sliderController>().sliderMin = int.Parse(split[3]);

                slider_panel.GetComponent<sliderController>().text1.GetComponent<TMPro.TextMeshProUGUI>().text = split[3];

                slider_panel.GetComponent<sliderController>().text2.GetComponent<TMPro.TextMeshProUGUI>().text = split[1];
                slider_panel.GetComponent<sliderController>().text3.GetComponent<TMPro.TextMeshProUGUI>().text = split[4];
                slider_panel.GetComponent<sliderController>().text4.GetComponent<TMPro.TextMeshProUGUI>().text = split[2];

                // The shared slider value starts at the minimum, and the optional button's link
                // appends the value held when it is clicked.
                watcherClasses.vault.data.popupSliderValue = int.Parse(split[3]);

                height = 90;
            }
            else if (layoutObject.texts[textCount].IndexOf("*slider_u*") != -1)
            {
                // Same as *slider_sp*, but with a minimum in split[1] and a maximum in split[2].
                shouldDisableButton = true;
                string[] split = layoutObject.texts[textCount].Split('|');

                int eventElements = 1;

                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving slider data!");
                }
                Vector3 rowPosition = new Vector3(320, currentPosition - rowOffset, 0);
                GameObject slider_panel = objectManager.Instantiate(prefabs[18], //SliderUnits,
                                                                    rowPosition, msg_tile);
                slider_panel.transform.localScale = new Vector3(1, 1, 1);
                slider_panel.transform.localPosition = new Vector3(0, (rowOffset + 20) * -1, 0);
                // int.Parse throws on non-integer limits.
                slider_panel.GetComponent<sliderController>().sliderMax = int.Parse(split[2]);
                slider_panel.GetComponent<sliderController>().sliderMin = int.Parse(split[1]);
                slider_panel.GetComponent<sliderController>().text1.GetComponent<TMPro.TextMeshProUGUI>().text = split[1];

                // Seeded with the minimum, like the spirits slider.
                watcherClasses.vault.data.popupSliderValue = int.Parse(split[1]);
                height = 90;
            }
            else if (layoutObject.texts[textCount] == "*text_input*")
            {
                // Only an entry equal to the token exactly shows the field; text typed here is
                // escaped and appended to links[1] on click.
                input.SetActive(true);
                // The field is moved to the current row slot in its parent's local space.
                input.transform.localPosition = new Vector3(0, rowOffset * -1, 0);
                input.GetComponent<InputField>().text = "";
                // Short fixed height for a single-line input.
                height = 30;
            }
            else if (layoutObject.texts[textCount].IndexOf("*t*") != -1)
            {
                // split[1] is the subtitle text.
                string[] split = layoutObject.texts[textCount].Split('|');


                int eventElements = 2;

                if (eventElements > split.Length)
                {
                    Debug.Log("Error retrieving title data!");
                }
                // Placed 25 lower than other rows and positioned only through the instantiate
                // position.
                Vector3 ImagePosition = new Vector3(320, currentPosition - rowOffset - 25, 0);
                // create image object
                GameObject layoutElement = objectManager.Instantiate(prefabs[3],
                                                                    ImagePosition, msg_tile);

                // The subtitle prefab is a single text object.
                layoutElement.GetComponent<TMPro.TextMeshProUGUI>().text = split[1];

                // Fixed height for the subtitle.
                height = 70;
            }
            else if (layoutObject.texts[textCount].IndexOf("*unit*") != -1)
            {
                // This branch eats every consecutive *unit* entry into one list and leaves
                // textCount so that the outer loop goes on with the first entry that is not a
                // unit.
                Debug.Log(rowOffset + " pre unit " + currentPosition);
                Vector3 buttonPosition = new Vector3(320, currentPosition - rowOffset, 0);
                // The background holds frame_icon, the container that unit rows are placed in.
                GameObject background = objectManager.Instantiate(prefabs[15],
                                                                    buttonPosition, msg_tile);


                // Unit rows go into this container, whose height becomes the full list height.
                GameObject unitPanel = background.GetComponent<directorMessageRow>().frame_icon;


                // Background placed at the current slot; its height is set after the rows.
                background.transform.localPosition = new Vector2(0, rowOffset * -1);

                // cameraScale only scales the instantiate position of the rows; their
                // localPosition is set next.
                buttonPosition = new Vector3(320 * watcherClasses.vault.data.cameraScale, 5, 0);

                // loop through the rest of the units
                for (; textCount < layoutObject.texts.Count; textCount++)
                {

                    // Starts with the current entry, so the entry that opened this branch is the
                    // first unit row.
                    if (layoutObject.texts[textCount].IndexOf("*unit*") != -1)
                    {
                        string[] split = layoutObject.texts[textCount].Split('|');
                        // The count check only logs; the row is still built from whatever parts
                        // exist.
                        int unitElements = 10;
                        // 1 icon, 8 level, 9 tier, 10 collDetails
                        if (unitElements > split.Length)
                        {
                            Debug.Log("Error retrieving unit data!\n" + layoutObject.texts[textCount]);
                        }


                        // create image object
                        GameObject layoutElement = objectManager.Instantiate(prefabs[4],
                                                                            buttonPosition, unitPanel);

                        // Rows stack downward by unit_y inside the container.
                        layoutElement.transform.localPosition = new Vector3(0, unit_y * -1, 0);
                        layoutElement.transform.localScale = new Vector3(1, 1, 1);

                        // When links has exactly three entries, links[2] is parsed as the player
                        // level; otherwise -1 is passed.
                        if (layoutObject.links.Count == 3)
                        {
                            int player_level = int.Parse(layoutObject.links[2]);
                            layoutElement.GetComponent<directorContentFrame>().populate_unit_row(split, player_level);
                        }
                        else
                        {
                            layoutElement.GetComponent<directorContentFrame>().populate_unit_row(split, -1);
                        }
                        // Each row reports its own height through recycleGameObject.
                        height = layoutElement.GetComponent<recycleGameObject>().height;
                        // A 10 gap inside the list.
                        unit_y += (layoutElement.GetComponent<recycleGameObject>().height + 10);
                        // rowOffset grows with every unit here, while the outer step after the
                        // branch adds only 15 because height is reset to 0.
                        rowOffset += height + 15;
                    }
                    else
                    {
                        // Stops at the first entry that is not a unit, leaving textCount on it.
                        break;
                    }
                }
                // The outer loop adds 1 afterwards, so textCount steps back by one to land on the
                // entry that stopped the list. At the end of texts no step back is needed, since
                // the outer loop ends anyway.
                if (textCount < layoutObject.texts.Count)
                {
                    textCount = textCount - 1;
                }
                // The container keeps the full list height so it can scroll inside a capped
                // background.
                unitPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(550, unit_y);


                // The visible list is capped at twice cameraSize minus 400. Example: cameraSize
                // 500 and unit_y 750 give a cap of 600, so rowOffset drops by 150 and the
                // background is 600 high.
                if (unit_y > (watcherClasses.vault.data.cameraSize * 2) - 400)
                {
                    // Excess over the cap, taken back from rowOffset because each unit already
                    // added its full height.
                    int tallness = unit_y - ((int)(watcherClasses.vault.data.cameraSize * 2 - 400));
                    Debug.Log("reducing offset by " + tallness);
                    rowOffset -= tallness;
                    unit_y = ((int)(watcherClasses.vault.data.cameraSize * 2)) - 400;

                }
                // The background uses the capped height.
                background.GetComponent<RectTransform>().sizeDelta = new Vector2(550, unit_y);
                Debug.Log(rowOffset + " post unit " + currentPosition);

                // The unit heights are already in rowOffset, so only the 15 gap is added after
                // this.
                height = 0;
            }
            else
            {
                // anything that is left is added to play box
                // last items added
                Vector3 buttonPosition = new Vector3(320, currentPosition - rowOffset, 0);
                // Plain text, the fallback for any entry without a token.
                GameObject layoutElement = objectManager.Instantiate(prefabs[1], //LargeText,
                                                                    buttonPosition, msg_tile);

                // Anchored at the parent's top centre, so the local y measured from the top lines
                // up with the rowOffset slots.
                layoutElement.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
                layoutElement.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);

                layoutElement.transform.localScale = new Vector3(1, 1, 1);
                layoutElement.transform.localPosition = new Vector3(0, rowOffset * -1, 0);
                layoutElement.GetComponent<TMPro.TextMeshProUGUI>().text = layoutObject.texts[textCount];
                // Mesh rebuilt now so that preferredHeight reflects the text just set.
                layoutElement.GetComponent<TMPro.TextMeshProUGUI>().ForceMeshUpdate();
                // Width 450; the height is the text's preferred height.
                layoutElement.GetComponent<TMPro.TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(450, layoutElement.GetComponent<TMPro.TextMeshProUGUI>().preferredHeight);


                // Truncated to whole units; this is the only branch whose height depends on text
                // length.
                height = (int)layoutElement.GetComponent<TMPro.TextMeshProUGUI>().preferredHeight;

                layoutElement.transform.localScale = new Vector3(1, 1, 1);
                layoutElement.transform.localPosition = new Vector2(0, rowOffset * -1);

                Debug.Log("text height: " + height);
            }

            // Every row advances by its height plus a 15 gap.
            rowOffset += height + 15;

            // Outer step; the *unit* branch has already set textCount so that this lands on the
            // next unhandled entry.
            textCount++;
            Debug.Log("popupElement " + textCount + " offset:" + rowOffset);
        }

        // The tile height after this includes the buffer but no space for the footer.
        rowOffset += 10; // bottom buffer
        Debug.Log("final:" + rowOffset);

        // links[0] is the optional button's label, or the *bOvr* marker; an empty links[0] hides
        // the optional button.
        if (layoutObject.links[0] != "")
        {
            // we have a button link
            if (layoutObject.links[0] == "*bOvr*")
            {
                // *bOvr* layout: links[1] is the main button's download, links[2] the optional
                // button's label, links[3] the score bar button's text and links[4] its download.
                string combatBackUrl = layoutObject.links[4];
                // Drops the close, shadow and *bat_c* listeners from the main button, so it
                // downloads instead of closing.
                msg_button.GetComponent<Button>().onClick.RemoveAllListeners();
                msg_button.transform.localScale = new Vector3(1, 1, 1);
                Debug.Log("override! " + layoutObject.links[3] + " -> " + combatBackUrl);

                // The close and hide duties move to the optional button.
                msg_button_optional.GetComponent<Button>().onClick.AddListener(delegate
                {
                    this.gameObject.GetComponent<messageFrameMover>().animate_off_screen_left(0.3f, 1);
                });
                msg_button_optional.GetComponent<Button>().onClick.AddListener(delegate
                {
                    shadowObject.SetActive(false);
                });
                // links[1] is read when the button is clicked.
                msg_button.GetComponent<Button>().onClick.AddListener(delegate
                {
                    msg_button.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1], "1");
                });
                // The optional button shows links[2] as its label.
                msg_button_optional_text.GetComponent<TMPro.TextMeshProUGUI>().text = layoutObject.links[2];

                // The score bar button in the battle canvas gets a fresh listener for links[4] and
                // links[3] as its label text.
                battle_canvas.GetComponent<battleClasses.battleManager>().score_bar.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Button>().onClick.RemoveAllListeners();
                // The download goes through msg_button's talkToServer, not the score bar button's
                // own.
                battle_canvas.GetComponent<battleClasses.battleManager>().score_bar.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<Button>().onClick.AddListener(delegate
                {
                    msg_button.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[4], "1");
                });
                // Sets the label on the score bar button's own text object.
                battle_canvas.GetComponent<battleClasses.battleManager>().score_bar.GetComponent<directorSimpleContent>().buttonObject2.GetComponent<directorSimpleContent>().textObject.GetComponent<TMPro.TextMeshProUGUI>().text = layoutObject.links[3];
            }
            else
            {
                // normal

                if (shouldDisableButton)
                {
                    // The slider value is read from the shared data when clicked, so it is the
                    // value last chosen, not the minimum seeded above.
                    msg_button_optional.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        msg_button_optional.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1] + watcherClasses.vault.data.popupSliderValue, "1");
                    });
                    msg_button_optional.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        msg_button_optional.GetComponent<watcherClasses.talkToServer>().disableButton();
                    });
                    Debug.Log("Button Disabled!");
                }
                else
                {
                    // A links[1] holding *skip* turns the button into a skip of the running
                    // animations instead of a download.
                    if (layoutObject.links[1].IndexOf("*skip*") != -1)
                    {
                        // skip shortens the progress bar and the panel playback.
                        msg_button_optional.GetComponent<Button>().onClick.AddListener(delegate
                        {
                            skip();
                        });
                    }
                    else
                    {
                        // Default: links[1] with spaces made '+', followed by the input field text
                        // escaped as URI data; the text is empty unless *text_input* showed the
                        // field.
                        msg_button_optional.GetComponent<Button>().onClick.AddListener(delegate
                        {
                            // The input text is read on click, so whatever was typed last is sent.
                            msg_button_optional.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1].Replace(" ", "+") + Uri.EscapeDataString(input.GetComponent<InputField>().text), "1");
                        });
                    }
                }
                // links[0] is the optional button's label.
                msg_button_optional_text.GetComponent<TMPro.TextMeshProUGUI>().text = layoutObject.links[0];
            }
            // Shown for both the *bOvr* and the normal link case.
            msg_button_optional.SetActive(true);
            // The main button mirrors the optional button's x so the pair is balanced around the
            // centre.
            msg_button.transform.localPosition = new Vector3(msg_button_optional.transform.localPosition.x * -1, msg_button_optional.transform.localPosition.y, 0);
        }
        else
        {
            // Without a link only the main button is left, centred at y -55.
            msg_button_optional.SetActive(false);
            msg_button.transform.localPosition = new Vector3(0, -55, 0);
        }

        // Tile height is capped at twice cameraSize minus 300. Example: cameraSize 400 caps
        // rowOffset at 500.
        if (rowOffset > (watcherClasses.vault.data.cameraSize * 2) - 300)
        {
            rowOffset = ((int)(watcherClasses.vault.data.cameraSize * 2)) - 300;

        }
        // Fixed width of 600; the height follows the capped rowOffset.
        msg_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(600, rowOffset);


        // eventLength is a field, so a positive value set by an earlier call counts here as well
        // as one from this layout.
        if (eventLength > 0)
        {
            // run coroutine to handle progress bar
            StartCoroutine(animateEvent());
        }
        // The panel coroutine starts after the tile is sized, because it reads the fields the
        // *panel* entry set.
        if (launchPanel)
        {
            Debug.Log("Starting coroutine processPanel");
            StartCoroutine(processPanel());
        }
    }

    /// <summary>
    /// Shortens the running animations: with eventLength 1 and a delay of 0.0001 the next progress
    /// step reaches 1, and the next wait of processPanel becomes about one frame.
    /// </summary>
    public void skip()
    {
        // The duration is cut to 1 second so that the step size grows.
        eventLength = 1;
        animate_delay = 0.0001f;
        panel_delay = 0.0001f;
        progress_bar_fill = 0.999999f;
    }

    // a function to add listeners when the user presses - removes the delay on button presses
    public void add_listener(GameObject button, string url)
    {
        // Each call adds another listener without removing earlier ones; the button needs a
        // talkToServer component.
        button.GetComponent<Button>().onClick.AddListener(delegate
        {
            button.GetComponent<watcherClasses.talkToServer>().downloadUrl(url, "1");

        });
    }

    /// <summary>
    /// Raises the fill in equal steps of progress_bar_to_fill divided by (eventLength /
    /// animate_delay), one step per animate_delay. Example: eventLength 5 and delay 0.05 give steps
    /// of about 0.01 over about 100 waits, roughly five seconds.
    /// </summary>
    IEnumerator animateEvent()
    {
      
        // Loops only while the next step stays below 1, so the last partial step is never taken in
        // the loop.
        while (progress_bar_fill + ((progress_bar_to_fill) / ((eventLength / animate_delay))) < 1)
        {
            progress_bar_fill = progress_bar_fill + ((progress_bar_to_fill) / ((eventLength / animate_delay)));
            progress_bar.GetComponent<directorMessageRow>().frame_icon.GetComponent<Image>().fillAmount = progress_bar_fill;
            yield return new WaitForSeconds(animate_delay);
        }
        // The final value is set to exactly 1, so the bar always ends full.
        if (progress_bar_fill != 1)
        {
            progress_bar_fill = 1;
            progress_bar.GetComponent<directorMessageRow>().frame_icon.GetComponent<Image>().fillAmount = progress_bar_fill;
        }
    }

    /// <summary>
    /// Shows msg_texts from active_panel_element on, one row per panel_delay, keeping the scroll
    /// view at the bottom, and hides the optional button once all lines are shown.
    /// </summary>
    IEnumerator processPanel()
    {

        // msg_texts and the index are fields, so skip or a new *panel* entry changes what this
        // loop reads.
        while (active_panel_element < msg_texts.Count)
        {


            // A value of 0 scrolls the view to the bottom before the new row is added.
            scrollRect.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
            // The instantiate position comes from the saved start y and the running panel offset.
            Vector3 rowPosition = new Vector3(325, panel_current_position - panel_y_offset, 0);
            // prefabs[10] is the panel line prefab, parented to msg_panel.
            GameObject new_message_row = objectManager.Instantiate(prefabs[10],
                                                                rowPosition, msg_panel);

            new_message_row.transform.localScale = new Vector3(1, 1, 1);
            // set_text returns the height used for the running offset.
            int height = new_message_row.GetComponent<directorMessageRow>().set_text(msg_texts[active_panel_element]);
            // One frame passes between creating the row and measuring its text.
            yield return null;

            // Rebuilds the mesh so that preferredHeight matches the set text.
            new_message_row.GetComponent<directorMessageRow>().frame_text.GetComponent<TMPro.TextMeshProUGUI>().ForceMeshUpdate();
            // The LayoutElement minimum height is set to the text height, so a layout group in the
            // parent gives the row its full text height.
            new_message_row.GetComponent<directorMessageRow>().frame_text.GetComponent<LayoutElement>().minHeight = new_message_row.GetComponent<directorMessageRow>().frame_text.GetComponent<TMPro.TextMeshProUGUI>().preferredHeight;

            // Scrolls to the bottom again after the row has grown, so the newest line stays in
            // view.
            scrollRect.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
            // panel_delay is read for each wait, so skip takes effect from the next line.
            yield return new WaitForSeconds(panel_delay);

            // A 5 gap between lines.
            panel_y_offset = panel_y_offset + height + 5;
            active_panel_element++;
        }
        // Once the panel has finished, the optional button is hidden.
        if (msg_button_optional.activeSelf)
        {
            msg_button_optional.SetActive(false);
        }
    }
}
