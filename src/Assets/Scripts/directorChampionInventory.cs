/*
 * Fills a champion inventory UI entry from a server layout object. populate_inventory sets the
 * champion portrait, and populate_inventory_row fills up to five item slots. Each entry in
 * layoutObject.texts is a pipe-separated record: its first two fields index the item and tag icon
 * tables, and its last two become link parameters. A filled slot gets a click listener that asks
 * the slot button's talkToServer component to download the built link, while an empty slot is
 * cleared and its button disabled. Each method also writes a fixed height into the
 * recycleGameObject on the same object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class directorChampionInventory : MonoBehaviour {

	/// <summary>
	/// Image that populate_inventory sets to the champion portrait.
	/// </summary>
	public GameObject champion_icon;
	public GameObject slot_1_image;
	public GameObject slot_2_image;
	public GameObject slot_3_image;
	public GameObject slot_4_image;
	public GameObject slot_5_image;
	public GameObject slot_6_image;
	public GameObject slot_7_image;
	public GameObject slot_8_image;
	
	public GameObject slot_1_button;
	public GameObject slot_2_button;
	public GameObject slot_3_button;
	public GameObject slot_4_button;
	public GameObject slot_5_button;
	public GameObject slot_6_button;
	public GameObject slot_7_button;
	public GameObject slot_8_button;
	
	public
	void populate_inventory(watcherClasses.JNLayoutObject layoutObject){

		// The path is "images/icons/" plus the first icon name, loaded from Resources;
		// overrideSprite replaces what the Image shows without changing its base sprite.
		champion_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
		
  		// Height kept by the recycleGameObject for this entry; the row variant sets 115 instead.
  		gameObject.GetComponent<recycleGameObject> ().height = 330;
	}
	
	public
	void populate_inventory_row(watcherClasses.JNLayoutObject layoutObject){
	
		int i = 0;
		
		// Slot i shows texts[i], so this order decides which record lands in which slot.
		List<GameObject> slots = new List<GameObject>();
		slots.Add(slot_1_image);
		slots.Add(slot_2_image);		
		slots.Add(slot_3_image);		
		slots.Add(slot_4_image);		
		slots.Add(slot_5_image);		

		// Maps an item id to a sprite name under images/icons/items/; ids 16–20 and 36–39 have no
		// entry and stay null.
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
	    
	    // Maps a tag id to a sprite name under images/interface/, filled for ids 1–12.
	    string[] tag_icons = new string[20];
	    tag_icons[1] = "icon-scroll-heart-big";
	    tag_icons[2] = "icon-scroll-flower-big";
	    tag_icons[3] = "icon-scroll-stone-big";
	    tag_icons[4] = "icon-scroll-bricks-big";
	    tag_icons[5] = "icon-scroll-glass-big";
	    tag_icons[6] = "icon-scroll-swords-big";
	    tag_icons[7] = "icon-scroll-shield-big";
	    tag_icons[8] = "icon-scroll-lightning-big";
	    tag_icons[9] = "icon-race-mech-big";
	    tag_icons[10] = "icon-scroll-eye-big";
	    tag_icons[11] = "icon-scroll-coins-big";
	    tag_icons[12] = "icon-race-elemental-big";
		
		for(i=0;i<layoutObject.texts.Count;i++) {
			// The record layout is itemId|tagId|p1|p2. For example, "7|3|a|b" picks item_icons[7]
			// ("scroll_2_red") and tag_icons[3] ("icon-scroll-stone-big"), and builds the link
			// links[0] + "&p1=a&p2=b".
			string[] stat = layoutObject.texts[i].Split('|');
			// Item id "0" marks an empty slot: both images switch to the empty sprite and the
			// button is disabled so it can't be clicked; only stat[0] is read in this branch.
			if (stat[0] == "0") {
				slots[i].GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/empty");
				slots[i].GetComponent<directorSimpleContent>().iconObject2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/empty");
				slots[i].GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().enabled = false;
			} else {
			
				string tmp_link = layoutObject.links[0] + "&p1=" + stat[2] + "&p2=" + stat[3];
				// Copies the loop index for the lambda, because a captured i would be read after
				// the loop ends and every listener would see its final value.
				int tmp_slotNo = i;
	
				slots[tmp_slotNo].GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/items/" + item_icons[int.Parse(stat[0])]);
				slots[tmp_slotNo].GetComponent<directorSimpleContent>().iconObject2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/" + tag_icons[int.Parse(stat[1])]);
				slots[tmp_slotNo].GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().enabled = true;
				// Clears listeners first, since calling this method again on the same slot would
				// otherwise stack another download handler on each click.
				slots[tmp_slotNo].GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.RemoveAllListeners();
				// A click passes the link, "1" and an empty string to downloadUrl on the button's
				// own talkToServer component.
				slots[tmp_slotNo].GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(delegate { slots[tmp_slotNo].GetComponent<directorSimpleContent>().buttonObject.GetComponent<watcherClasses.talkToServer>().downloadUrl(tmp_link,"1",string.Empty);  });
			}
		}

        gameObject.GetComponent<recycleGameObject>().height = 115;
	}
}
