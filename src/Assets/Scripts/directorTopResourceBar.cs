/*
 * Fills the top resource bar from a list of strings. Entry 0 is an integer key into
 * watcherClasses.dict.Icons that names the champion sprite to load from Resources. Entry 1 is an
 * integer percentage for the spirit fill. Entries 2 to 6 are the gold, food, stone, mana and turns
 * texts.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class directorTopResourceBar : MonoBehaviour
{
    public GameObject champion_icon;
    public GameObject champion_level;
    public GameObject champion_spirit;
    public GameObject gold;
    public GameObject food;
    public GameObject stone;
    public GameObject mana;
    public GameObject turns;
    public GameObject topLock;
    public void populate_resource_bar(List<string> resource_bar)
    {

        champion_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(watcherClasses.dict.Icons[System.Int32.Parse(resource_bar[0])]);
        // Converts a percent to a fill fraction, so "75" gives 0.75. A non-numeric entry makes
        // Int32.Parse throw before any text is set.
        float final = ((float)(System.Int32.Parse(resource_bar[1])) / 100);
        champion_spirit.GetComponent<Image>().fillAmount = final;
        gold.GetComponent<TextMeshProUGUI>().SetText(resource_bar[2]);
        food.GetComponent<TextMeshProUGUI>().SetText(resource_bar[3]);
        stone.GetComponent<TextMeshProUGUI>().SetText(resource_bar[4]);
        mana.GetComponent<TextMeshProUGUI>().SetText(resource_bar[5]);
        turns.GetComponent<TextMeshProUGUI>().SetText(resource_bar[6]);

    }
}
