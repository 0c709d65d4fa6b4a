/*
 * Fills one stats row from a server layout object: an icon picked by index from the shared icon
 * table, then eighteen text cells in three rows of six, taken from texts[1] to texts[18]. The
 * third row also colours its last five cells green or red, going by the first character of each
 * cell's text. Finally it writes a fixed row height to the recycleGameObject component on the same
 * GameObject. populate_stats_frame therefore needs that component, the Image and every
 * TextMeshProUGUI to be present.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class directorHomeStats : MonoBehaviour
{
    /// <summary>
    /// Image whose overrideSprite receives the sprite loaded through the path found in
    /// watcherClasses.dict.Icons.
    /// </summary>
    public GameObject stats_icon;
    /// <summary>
    /// Cells are named stats_cR_C for row R and column C, and cell cR_C shows texts[(R-1)*6 + C],
    /// so c2_3 shows texts[9] and c3_6 shows texts[18].
    /// </summary>
    public GameObject stats_c1_1;
    public GameObject stats_c1_2;
    public GameObject stats_c1_3;
    public GameObject stats_c1_4;
    public GameObject stats_c1_5;
    public GameObject stats_c1_6;
    public GameObject stats_c2_1;
    public GameObject stats_c2_2;
    public GameObject stats_c2_3;
    public GameObject stats_c2_4;
    public GameObject stats_c2_5;
    public GameObject stats_c2_6;
    public GameObject stats_c3_1;
    public GameObject stats_c3_2;
    public GameObject stats_c3_3;
    public GameObject stats_c3_4;
    public GameObject stats_c3_5;
    public GameObject stats_c3_6;
    
    /// <summary>
    /// Expects texts to hold at least 19 entries and icons at least one, and texts[0] is not
    /// displayed here. It ends by setting the height to 200 on every call, whatever the text
    /// content.
    /// </summary>
    public void populate_stats_frame (watcherClasses.JNLayoutObject layoutObject)
    {
        // ASSETS
        // icon
        int wBoxIconIndex;
        // If icons[0] is not a whole number, TryParse leaves the index at 0, so the first entry of
        // the icon table is used instead.
        int.TryParse(layoutObject.icons[0],out wBoxIconIndex);  
        string fullWBoxIcon = watcherClasses.dict.Icons[wBoxIconIndex];
        // Resources.Load looks the sprite up by the path string from the table and returns null
        // when no sprite exists at that path.
        stats_icon.GetComponent <Image> ().overrideSprite = Resources.Load <Sprite> (fullWBoxIcon);
        
        // row 1
        stats_c1_1.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[1], 0f);
        stats_c1_2.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[2], 0f);
        stats_c1_3.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[3], 0f);
        stats_c1_4.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[4], 0f);
        stats_c1_5.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[5], 0f);
        stats_c1_6.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[6], 0f);
        
        // row 2
        stats_c2_1.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[7], 0f);
        stats_c2_2.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[8], 0f);
        stats_c2_3.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[9], 0f);
        stats_c2_4.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[10], 0f);
        stats_c2_5.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[11], 0f);
        stats_c2_6.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[12], 0f);
        
        // row 3
        stats_c3_1.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[13], 0f);
        // The first character is read directly, so texts[14] to texts[18] must each hold at least
        // one character. "+5" turns the cell green, while "-3" or "0" turns it red, because any
        // leading character other than '+' takes the red branch.
        if (layoutObject.texts[14][0] != '+')
            stats_c3_2.GetComponent <TextMeshProUGUI>().color = new Color (1f, 0f, 0f, 1f);
        else
            stats_c3_2.GetComponent <TextMeshProUGUI>().color = new Color (0f, 1f, 0f, 1f);  
        
        // Both branches assign a colour before the text is set, so reusing this object for new
        // data never keeps the previous colour.
        stats_c3_2.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[14], 0f);
        if (layoutObject.texts[15][0] != '+')
            stats_c3_3.GetComponent <TextMeshProUGUI>().color = new Color (1f, 0f, 0f, 1f);
        else
            stats_c3_3.GetComponent <TextMeshProUGUI>().color = new Color (0f, 1f, 0f, 1f);  
        
        stats_c3_3.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[15], 0f);
        if (layoutObject.texts[16][0] != '+')
            stats_c3_4.GetComponent <TextMeshProUGUI>().color = new Color (1f, 0f, 0f, 1f);
        else
            stats_c3_4.GetComponent <TextMeshProUGUI>().color = new Color (0f, 1f, 0f, 1f);  
        
        stats_c3_4.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[16], 0f);
        if (layoutObject.texts[17][0] != '+')
            stats_c3_5.GetComponent <TextMeshProUGUI>().color = new Color (1f, 0f, 0f, 1f);
        else
            stats_c3_5.GetComponent <TextMeshProUGUI>().color = new Color (0f, 1f, 0f, 1f);  
        
        stats_c3_5.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[17], 0f);
        if (layoutObject.texts[18][0] != '+')
            stats_c3_6.GetComponent <TextMeshProUGUI>().color = new Color (1f, 0f, 0f, 1f);
        else
            stats_c3_6.GetComponent <TextMeshProUGUI>().color = new Color (0f, 1f, 0f, 1f);  
        
        stats_c3_6.GetComponent <TextMeshProUGUI>().SetText (layoutObject.texts[18], 0f);
        
        // row spacing
        gameObject.GetComponent <recycleGameObject>().height = 200;
    }
}
