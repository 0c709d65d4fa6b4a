/*
 * Drives a five-tab top bar in which each tab is a label object paired with a button, and a click
 * passes a page link to the button's watcherClasses.talkToServer component. Awake builds one
 * five-slot default link list per screen. override_links picks one of these lists by prefabId,
 * merges it with the links the caller supplies, and then hides or rewires each tab. adjust_colors
 * paints each label with a gradient from a small palette and starts rotateColors, which pulses the
 * tabs whose palette index is 2. The pulse keeps its state in animateDirection and in the labels'
 * own gradients, so each tick reads back what the previous tick wrote.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class directorTopBar : MonoBehaviour
{
    /// <summary>
    /// These are the default links for each screen, five slots each, indexed by tab position. An
    /// empty string marks a slot with no default page. Awake assigns new lists here, which replaces
    /// anything set in the Inspector.
    /// </summary>
    public List<string> default_home;
    public List<string> default_buildings;
    public List<string> default_discoveries;
    public List<string> default_kingdom;
    public List<string> default_kingdom_view;
    public List<string> default_champion;
    public List<string> default_world;
    public List<string> default_alliance;
    public List<string> default_ranking;
    /// <summary>
    /// Labels and buttons are paired by number from 1 to 5, and override_links shows or hides each
    /// pair together.
    /// </summary>
    public GameObject tab_text_1;
    public GameObject tab_text_2;
    public GameObject tab_text_3;
    public GameObject tab_text_4;
    public GameObject tab_text_5;
    public GameObject button_1;
    public GameObject button_2;
    public GameObject button_3;
    public GameObject button_4;
    public GameObject button_5;
    /// <summary>
    /// Holds the palette index for each tab, read only at positions 1 to 5. Position 0 is never
    /// read, so the list needs at least six entries.
    /// </summary>
    public List<int> tab_colors;
    /// <summary>
    /// adjust_colors appends the palette in the order gold, white, red, blue, siniy. If the list
    /// starts empty, index 2 selects red, which is the only index rotateColors animates.
    /// </summary>
    public List<VertexGradient> color;
    /// <summary>
    /// Holds 0 while the pulse dims and 1 while it brightens.
    /// </summary>
    int animateDirection = 0;
    public bool rotate_colors = false;
    float animateDelay = 0.05f;
    /// <summary>
    /// This step is added to or taken from the top colour's alpha, red and green on each tick. Blue
    /// moves by half of it, and the bottom colour moves by a quarter.
    /// </summary>
    float colorChangeSpeed = 0.025f;
    /// <summary>
    /// When false, rotateColors keeps waiting out its ticks but changes no colours, which pauses
    /// the pulse.
    /// </summary>
    public bool active = true;
    


    /// <summary>
    /// Every list gets exactly five entries, so override_links can read slots 0 to 4 without a
    /// bounds check. Unused slots hold an empty string.
    /// </summary>
    void Awake()
    {

        default_home = new List<string>();
        default_home.Add("messages.php");
        default_home.Add("events.php");
        default_home.Add("temple.php");
        default_home.Add("settings.php");
        default_home.Add("help.php");

        default_buildings = new List<string>();
        default_buildings.Add("buildings.php?t=1");
        default_buildings.Add("buildings.php?t=2");
        default_buildings.Add("buildings.php?t=3");
        default_buildings.Add("buildings.php?t=4");
        default_buildings.Add("buildings.php?t=5");

        default_discoveries = new List<string>();
        default_discoveries.Add("discoveries.php?t=1");
        default_discoveries.Add("discoveries.php?t=2");
        default_discoveries.Add("discoveries.php?t=3");
        default_discoveries.Add("discoveries.php?t=4");
        default_discoveries.Add("");

        default_kingdom = new List<string>();
        default_kingdom.Add("mykingdom.php");
        default_kingdom.Add("army.php");
        default_kingdom.Add("army_manage.php");
        default_kingdom.Add("castle.php");
        default_kingdom.Add("magic.php");

        default_kingdom_view = new List<string>();
        default_kingdom_view.Add("ranking.php");
        default_kingdom_view.Add("kingdom.php");
        default_kingdom_view.Add("messages.php");
        default_kingdom_view.Add("");
        default_kingdom_view.Add("");

        default_champion = new List<string>();
        default_champion.Add("champion.php");
        default_champion.Add("inventory.php");
        default_champion.Add("actions.php");
        default_champion.Add("council.php");
        default_champion.Add("");

        default_world = new List<string>();
        default_world.Add("world.php");
        default_world.Add("world_events.php");
        default_world.Add("quests.php");
        default_world.Add("");
        default_world.Add("");

        default_alliance = new List<string>();
        default_alliance.Add("alliance.php");
        default_alliance.Add("amembers.php");
        default_alliance.Add("bastion.php");
        default_alliance.Add("tower.php");
        default_alliance.Add("war.php");

        default_ranking = new List<string>();
        default_ranking.Add("ranking.php");
        default_ranking.Add("ranking.php?a=1");
        default_ranking.Add("ranking.php?l=1");
        default_ranking.Add("");
        default_ranking.Add("");
    }

    /// <summary>
    /// Wires the five tabs for the screen given by prefabId, and any id not listed falls back to
    /// default_home. Each entry of links is read by slot: "-1" hides the tab and its button, ""
    /// uses that slot's default, and any other text replaces the default. Example: prefabId 53 with
    /// links ["", "-1", "", "", "x.php"] gives tab 1 buildings.php?t=1, hides tab 2, gives tabs 3
    /// and 4 t=3 and t=4, and makes tab 5 open x.php.
    /// </summary>
    public void override_links(List<string> links, int prefabId)
    {
        List<string> default_links = default_home;
        
        if (prefabId == 0)
            default_links = default_home;
        else if (prefabId == 18)
            default_links = default_kingdom;
        else if (prefabId == 27)
            default_links = default_champion;
        else if (prefabId == 31)
        {
            // Appends five more entries to default_world before using it. Only slots 0 to 4 are
            // read below, so the entries from Awake still decide these tabs, with quests.php on
            // tab 3.
            default_world.Add("world.php");
            default_world.Add("world_events.php");
            default_world.Add("ranking.php");
            default_world.Add("");
            default_world.Add("");
            default_links = default_world;
        }
        else if (prefabId == 34)
            default_links = default_alliance;
        else if (prefabId == 35)
            default_links = default_discoveries;
        else if (prefabId == 53)
            default_links = default_buildings;
        else if (prefabId == 100)
            default_links = default_kingdom_view;
        else if (prefabId == 102)
            default_links = default_ranking;



        // An empty list means use every default. Padding it with five blanks keeps the links[0] to
        // links[4] reads below in range. A non-empty list shorter than five is not padded.
        if (links.Count == 0)
        {
            links.Add("");
            links.Add("");
            links.Add("");
            links.Add("");
            links.Add("");
        }

        // Tab 1 is shown whenever its label exists, even when its default slot is empty. Tabs 2 to
        // 5 below are shown only when their default slot is non-empty.
        if (links[0] == "-1")
        {
            tab_text_1.SetActive(false);
            button_1.SetActive(false);
        }
        else
        {
            if (tab_text_1 != null)
            {
                tab_text_1.SetActive(true);
                button_1.SetActive(true);
                // Removing the old listeners first stops repeated calls from stacking several
                // downloads onto one click.
                button_1.GetComponent<Button>().onClick.RemoveAllListeners();
                // link is a fresh local in each branch, so every delegate captures its own URL
                // rather than a shared one.
                string link = default_links[0];
                if (links[0] != "")
                    link = links[0];

                button_1.GetComponent<Button>().onClick.AddListener(delegate { button_1.GetComponent<watcherClasses.talkToServer>().downloadUrl(link, "1"); });
            }
        }

        if (links[1] == "-1")
        {
            tab_text_2.SetActive(false);
            button_2.SetActive(false);
        }
        else
        {
            // With an empty default, the tab's visibility is left as it was and a caller-supplied
            // link for this slot is ignored.
            if (default_links[1] != "")
            {
                tab_text_2.SetActive(true);
                button_2.SetActive(true);
                button_2.GetComponent<Button>().onClick.RemoveAllListeners();
                string link = default_links[1];
                if (links[1] != "")
                    link = links[1];

                button_2.GetComponent<Button>().onClick.AddListener(delegate { button_2.GetComponent<watcherClasses.talkToServer>().downloadUrl(link, "1"); });
            }
        }

        if (links[2] == "-1")
        {
            tab_text_3.SetActive(false);
            button_3.SetActive(false);
        }
        else
        {
            if (default_links[2] != "")
            {
                tab_text_3.SetActive(true);
                button_3.SetActive(true);
                button_3.GetComponent<Button>().onClick.RemoveAllListeners();
                string link = default_links[2];
                if (links[2] != "")
                    link = links[2];

                button_3.GetComponent<Button>().onClick.AddListener(delegate { button_3.GetComponent<watcherClasses.talkToServer>().downloadUrl(link, "1"); });
            }
        }

        if (links[3] == "-1")
        {
            tab_text_4.SetActive(false);
            button_4.SetActive(false);
        }
        else
        {
            if (default_links[3] != "")
            {
                tab_text_4.SetActive(true);
                button_4.SetActive(true);
                button_4.GetComponent<Button>().onClick.RemoveAllListeners();
                string link = default_links[3];
                if (links[3] != "")
                    link = links[3];

                button_4.GetComponent<Button>().onClick.AddListener(delegate { button_4.GetComponent<watcherClasses.talkToServer>().downloadUrl(link, "1"); });
            }
        }

        if (links[4] == "-1")
        {
            tab_text_5.SetActive(false);
            button_5.SetActive(false);
        }
        else
        {
            if (default_links[4] != "")
            {
                tab_text_5.SetActive(true);
                button_5.SetActive(true);
                button_5.GetComponent<Button>().onClick.RemoveAllListeners();
                string link = default_links[4];
                if (links[4] != "")
                    link = links[4];

                button_5.GetComponent<Button>().onClick.AddListener(delegate { button_5.GetComponent<watcherClasses.talkToServer>().downloadUrl(link, "1"); });
            }
        }
    }

    /// <summary>
    /// Paints the labels from the palette and starts the pulse coroutine. tab_color[1] to
    /// tab_color[5] index into color, so each value must name an entry already in the list. Tabs 4
    /// and 5 are skipped when their label is missing. Each call appends the five gradients to color
    /// and calls StartCoroutine.
    /// </summary>
    public void adjust_colors(List<int> tab_color)
    {

        // Each gradient uses one colour for both top corners and a darker colour for both bottom
        // corners.
        VertexGradient gold = new VertexGradient(new Color(0.86f, 0.75f, 0.34f, 1), new Color(0.86f, 0.75f, 0.34f, 1),
            new Color(0.59f, 0.27f, 0.03f, 1), new Color(0.59f, 0.27f, 0.03f, 1));
        VertexGradient red = new VertexGradient(new Color(0.93f, 0.07f, 0.00f, 1), new Color(0.93f, 0.07f, 0.00f, 1),
           new Color(0.51f, 0.00f, 0.00f, 1), new Color(0.51f, 0.00f, 0.00f, 1));
        VertexGradient white = new VertexGradient(new Color(0.9f, 0.9f, 0.9f, 1), new Color(0.9f, 0.9f, 0.9f, 1),
           new Color(0.26f, 0.26f, 0.26f, 1), new Color(0.26f, 0.26f, 0.26f, 1));
        VertexGradient blue = new VertexGradient(new Color(0.00f, 0.42f, 1.00f, 1), new Color(0.00f, 0.42f, 1.00f, 1),
            new Color(0.18f, 0.16f, 0.68f, 1), new Color(0.18f, 0.16f, 0.68f, 1));
        VertexGradient siniy = new VertexGradient(new Color(0.38f, 0.61f, 0.81f, 1), new Color(0.38f, 0.61f, 0.81f, 1),
            new Color(0.03f, 0.20f, 0.49f, 1), new Color(0.03f, 0.20f, 0.49f, 1));
        color.Add(gold);
        color.Add(white);
        color.Add(red);
        color.Add(blue);
        color.Add(siniy);


        // The list is kept by reference, so later changes the caller makes to it are seen by
        // rotateColors.
        tab_colors = tab_color;
        // Cleared here; rotateColors sets it again as soon as it finds a tab with index 2.
        rotate_colors = false;

        tab_text_1.GetComponent<TextMeshProUGUI>().colorGradient = color[tab_color[1]];
        tab_text_2.GetComponent<TextMeshProUGUI>().colorGradient = color[tab_color[2]];
        tab_text_3.GetComponent<TextMeshProUGUI>().colorGradient = color[tab_color[3]];
        if (tab_text_4 != null)
            tab_text_4.GetComponent<TextMeshProUGUI>().colorGradient = color[tab_color[4]];
        if (tab_text_5 != null)
            tab_text_5.GetComponent<TextMeshProUGUI>().colorGradient = color[tab_color[5]];

        StartCoroutine(rotateColors());
    }

    /// <summary>
    /// Runs an endless loop with one tick per animateDelay, 0.05 s. The lowest-numbered tab with
    /// index 2 supplies the current top and bottom colours. Every tab with index 2 then receives
    /// the same rebuilt gradient, so all red tabs pulse in step.
    /// </summary>
    IEnumerator rotateColors()
    {
        while (true)
        {
            yield return new WaitForSeconds(animateDelay);

            if (active == true)
            {
                Color tab_color1 = new Color();
                Color tab_color2 = new Color();

                if(tab_colors[1] == 2)
                {
                    // Only the left corners are read, because the rebuilt gradient copies each
                    // colour to both corners of its row.
                    tab_color1 = tab_text_1.GetComponent<TextMeshProUGUI>().colorGradient.topLeft;
                    tab_color2 = tab_text_1.GetComponent<TextMeshProUGUI>().colorGradient.bottomLeft;
                    rotate_colors = true;
                }
                else if (tab_colors[2] == 2)
                {
                    tab_color1 = tab_text_2.GetComponent<TextMeshProUGUI>().colorGradient.topLeft;
                    tab_color2 = tab_text_2.GetComponent<TextMeshProUGUI>().colorGradient.bottomLeft;
                    rotate_colors = true;
                }
                else if (tab_colors[3] == 2)
                {
                    tab_color1 = tab_text_3.GetComponent<TextMeshProUGUI>().colorGradient.topLeft;
                    tab_color2 = tab_text_3.GetComponent<TextMeshProUGUI>().colorGradient.bottomLeft;
                    rotate_colors = true;
                }
                else if (tab_colors[4] == 2)
                {
                    tab_color1 = tab_text_4.GetComponent<TextMeshProUGUI>().colorGradient.topLeft;
                    tab_color2 = tab_text_4.GetComponent<TextMeshProUGUI>().colorGradient.bottomLeft;
                    rotate_colors = true;
                }
                else if (tab_colors[5] == 2)
                {
                    tab_color1 = tab_text_5.GetComponent<TextMeshProUGUI>().colorGradient.topLeft;
                    tab_color2 = tab_text_5.GetComponent<TextMeshProUGUI>().colorGradient.bottomLeft;
                    rotate_colors = true;
                }

                // The top colour's alpha drives a four-branch cycle. From red's alpha of 1 with
                // direction 0, alpha drops 0.025 per tick to about 0.9. It then turns upward and
                // sets direction 1, rises until it reaches 1.5, steps down once and sets direction
                // 0 again. It then dims back to 0.9, so it swings between about 0.9 and 1.5. Each
                // swing of 0.6 takes about 24 ticks, roughly 1.2 s.
                if(rotate_colors == true)
                {

                    if (tab_color1.a > 0.9f && animateDirection == 0)
                    {
                        tab_color1.a -= colorChangeSpeed;
                        tab_color1.r -= colorChangeSpeed;
                        tab_color1.g -= colorChangeSpeed;
                        tab_color1.b -= colorChangeSpeed / 2;

                        tab_color2.a -= colorChangeSpeed / 4;
                        tab_color2.r -= colorChangeSpeed / 4;
                        tab_color2.g -= colorChangeSpeed / 4;
                        tab_color2.b -= colorChangeSpeed / 4;
                    }
                    else if (tab_color1.a <= 0.9f && animateDirection == 0)
                    {
                        tab_color1.a += colorChangeSpeed;
                        tab_color1.r += colorChangeSpeed;
                        tab_color1.g += colorChangeSpeed;
                        tab_color1.b += colorChangeSpeed / 2;

                        tab_color2.a += colorChangeSpeed / 4;
                        tab_color2.r += colorChangeSpeed / 4;
                        tab_color2.g += colorChangeSpeed / 4;
                        tab_color2.b += colorChangeSpeed / 4;

                        animateDirection = 1;
                    }
                    else if (tab_color1.a < 1.5f && animateDirection == 1)
                    {
                        tab_color1.a += colorChangeSpeed;
                        tab_color1.r += colorChangeSpeed;
                        tab_color1.g += colorChangeSpeed;
                        tab_color1.b += colorChangeSpeed / 2;

                        tab_color2.a += colorChangeSpeed / 4;
                        tab_color2.r += colorChangeSpeed / 4;
                        tab_color2.g += colorChangeSpeed / 4;
                        tab_color2.b += colorChangeSpeed / 4;
                    }
                    else if (tab_color1.a >= 1.5f && animateDirection == 1)
                    {
                        tab_color1.a -= colorChangeSpeed;
                        tab_color1.r -= colorChangeSpeed;
                        tab_color1.g -= colorChangeSpeed;
                        tab_color1.b -= colorChangeSpeed / 2;

                        tab_color2.a -= colorChangeSpeed / 4;
                        tab_color2.r -= colorChangeSpeed / 4;
                        tab_color2.g -= colorChangeSpeed / 4;
                        tab_color2.b -= colorChangeSpeed / 4;

                        animateDirection = 0;
                    }
                }

                // If no tab has index 2, both colours are still default Color values, but none of
                // the checks below assigns them.
                VertexGradient newColor = new VertexGradient(
                tab_color1, tab_color1, tab_color2, tab_color2);

                if (tab_colors[1] == 2)
                    tab_text_1.GetComponent<TextMeshProUGUI>().colorGradient = newColor;

                if (tab_colors[2] == 2)
                    tab_text_2.GetComponent<TextMeshProUGUI>().colorGradient = newColor;

                if (tab_colors[3] == 2)
                    tab_text_3.GetComponent<TextMeshProUGUI>().colorGradient = newColor;

                if (tab_colors[4] == 2)
                    tab_text_4.GetComponent<TextMeshProUGUI>().colorGradient = newColor;

                if (tab_colors[5] == 2)
                    tab_text_5.GetComponent<TextMeshProUGUI>().colorGradient = newColor;
            }
        }
    }
}
