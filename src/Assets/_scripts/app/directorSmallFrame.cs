/*
 * Fills one row of a scrollable UI list from a layout object sent by the server, with one populate
 * method for each kind of row. Each method reads the object's texts, icons and links lists by
 * fixed position. It writes the texts into labels, loads sprites from Resources folders by name,
 * and binds buttons so a click passes a links entry to talkToServer.downloadUrl. Most methods also
 * set a height on the row's recycleGameObject or destroyer component, or resize the tile and let
 * the content decide the height. The caller picks the method that matches the row prefab, and the
 * layout object must have every index that method reads.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using System;

using TMPro;

public class directorSmallFrame : MonoBehaviour {

	/// <summary>
	/// Row prefabs spawned as children: populate_effects_frame uses prefabs[0] as an icon Image,
	/// and populate_effect uses it as a row carrying directorMessageRow, so the entry must suit
	/// whichever method the row calls.
	/// </summary>
	public GameObject[] prefabs;

	/// <summary>
	/// Main label. change_small_frame_text and populate_alliance_log_row read a legacy Text
	/// component on it, and the other methods read a TextMeshProUGUI, so the prefab must carry the
	/// kind its method uses.
	/// </summary>
	public GameObject small_frame_text;
	/// <summary>
	/// Background image whose rect height is stretched to fit the content in the methods that size
	/// the row themselves.
	/// </summary>
	public GameObject small_frame_tile;

	/// <summary>
	/// Generic label slots. Most methods use them as TextMeshProUGUI, but populate_event_frame
	/// reads text1 as a legacy Text and the driver case of populate_alliance_member writes text4
	/// and text5 as Text.
	/// </summary>
	public GameObject text1;
	public GameObject text2;
	public GameObject text3;
	public GameObject text4;
	public GameObject text5;
	public GameObject text6;
	public GameObject text7;
	public GameObject text8;
	/// <summary>
	/// icon takes the main sprite from images/icons; icon2 and icon3 hold rank, shadow or marker
	/// images, depending on the method.
	/// </summary>
	public GameObject icon;
	public GameObject icon2;
	public GameObject icon3;
	
	/// <summary>
	/// Clickable slots; each one that is bound also needs a talkToServer component, because its
	/// handler calls downloadUrl on it.
	/// </summary>
	public GameObject button1;
	public GameObject button2;
	public GameObject button3;
	public GameObject button4;
	public GameObject button5;
	public GameObject button6;
	
	/// <summary>
	/// Labels on the buttons, filled from links entries rather than texts in most methods.
	/// </summary>
	public GameObject button1_text;
	public GameObject button2_text;
	public GameObject button3_text;
	public GameObject button4_text;
	public GameObject button5_text;
	public GameObject button6_text;


	/// <summary>
	/// Sizes the tile from the label's preferred height plus 14 and reports 16 more as the row
	/// height. For a preferred height of 40.6 the tile is 54.6 tall and the row height is
	/// (int)40.6+16 = 56.
	/// </summary>
	public void change_small_frame_text(watcherClasses.JNLayoutObject layoutObject){
		small_frame_text.GetComponent<Text>().text = layoutObject.texts[0];

		small_frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, small_frame_text.GetComponent<Text>().preferredHeight+14);

		// Clearing before adding leaves exactly one handler when the same row object is filled
		// again.
		button1.GetComponent<Button> ().onClick.RemoveAllListeners (); //usuń likestenery z buttona
		button1.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
			button1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");//action 1 na frame
		});

		gameObject.GetComponent<recycleGameObject>().height = (int)small_frame_text.GetComponent<Text>().preferredHeight+16;
	}

	/// <summary>
	/// Shows a log entry. The label is fitted to the text height, and the tile grows to text plus
	/// 60 once the text is taller than 30, else stays 90. A 45 px text gives 105, and a 20 px text
	/// gives 90. That height goes to the destroyer component.
	/// </summary>
	public void populate_alliance_log_row(watcherClasses.JNLayoutObject layoutObject){

		int small_frame_width = 490;
		int small_frame_height = 100;
		int text_height = 0;
		string log_text=string.Empty;

		// Server text carries the two-character sequence backslash-n, which is turned into a real
		// line break here, and backslash-r is dropped, before TMP measures the height.
		log_text = layoutObject.texts[0].Replace("\\n","\n");
		log_text = log_text.Replace("\\r",string.Empty);
		small_frame_text.GetComponent<TextMeshProUGUI>().text = log_text;

		// preferredHeight is cast to int before it is reused, so fractional pixels are truncated.
		text_height = (int)small_frame_text.GetComponent<TextMeshProUGUI>().preferredHeight;
		small_frame_text.GetComponent<TextMeshProUGUI> ().rectTransform.sizeDelta = new Vector2 (small_frame_width, text_height);

		if(text_height>30){
			small_frame_height = text_height + 60;
		} else {
			small_frame_height = 90;
		}

		// texts[1] is a secondary line, and icons[0] names a file under images/icons.
		text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];

		icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/"+layoutObject.icons[0]);

		small_frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, small_frame_height);
		gameObject.GetComponent<destroyer>().height = small_frame_height;
	}

	/// <summary>
	/// Builds a member row whose extra controls depend on the mode code in texts[0]: "0" hides all
	/// extras, "1" shows two info texts and button3, "2" shows buttons 3 to 6, and "3" shows only
	/// buttons 5 and 6. Any other code leaves text4 to text6 and buttons 3 to 6 as the last fill
	/// set them.
	/// </summary>
	public void populate_alliance_member(watcherClasses.JNLayoutObject layoutObject){

		// button1 and button2 both request links[0].
		button1.GetComponent<Button>().onClick.RemoveAllListeners();
		button1.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
			button1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");//action 1 na frame
		});

		button2.GetComponent<Button>().onClick.RemoveAllListeners();
		button2.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
			button2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");//action 1 na frame
		});

		icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/"+layoutObject.icons[0]);
		// icons[1] is appended to "rank-" to pick a rank badge under images/interface.
		icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/rank-"+layoutObject.icons[1]);

		text1.SetActive (true);

		// texts[0] is the mode code, so visible text starts at texts[1].
		text1.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
		text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[2];
		text3.GetComponent<TextMeshProUGUI> ().text = layoutObject.texts [3];

		// Code "0" hides text4 to text6 and buttons 3 to 6, leaving only the base text and
		// buttons.
		if (layoutObject.texts [0] == "0") {//nie driver					

			text4.SetActive (false);
			text5.SetActive (false);
			text6.SetActive (false);

			button3.SetActive (false);
			button4.SetActive (false);
			button5.SetActive (false);
			button6.SetActive (false);

		} else if (layoutObject.texts [0] == "1") {//driver
			text4.SetActive (true);
			text5.SetActive (true);
			text6.SetActive (false);

			text4.GetComponent<Text>().text = layoutObject.texts[4];
			text5.GetComponent<Text>().text = layoutObject.texts[5];

			button3.SetActive (true);

			button3.GetComponent<Button>().onClick.RemoveAllListeners();
			button3.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
				button3.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1],"1","");//action 1 na frame
			});

			button4.SetActive (false);
			button5.SetActive (false);
			button6.SetActive (false);

		} else if (layoutObject.texts [0] == "2") {//swój

			text4.SetActive (false);
			text5.SetActive (false);
			text6.SetActive (false);

			button3.SetActive (true);
			button4.SetActive (true);
			button5.SetActive (true);
			button6.SetActive (true);

			button4.GetComponent<Button>().onClick.RemoveAllListeners();
			// Button sprites come from images/interface/button_hod_ plus the suffix sent by the
			// server.
			button4.GetComponent<Button>().image.overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_"+layoutObject.links[2]);
			button4_text.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.links [3]);
			// This handler calls downloadUrl through button5's talkToServer component with
			// links[4].
			button4.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
				button5.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[4],"1","");//action 1 na frame
			});


			button5.GetComponent<Button>().onClick.RemoveAllListeners();
			button5.GetComponent<Button>().image.overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_"+layoutObject.links[5]);
			button5_text.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.links [6]);
			button5.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
				button5.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[7],"1","");//action 1 na frame
			});


			button6.GetComponent<Button>().onClick.RemoveAllListeners();
			button6.GetComponent<Button>().image.overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_"+layoutObject.links[8]);
			button6_text.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.links [9]);
			button6.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
				button6.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[10],"1","");//action 1 na frame
			});

		} else if (layoutObject.texts [0] == "3") {

			text4.SetActive (false);
			text5.SetActive (false);
			text6.SetActive (false);

			button3.SetActive (false);
			button4.SetActive (false);

			button5.SetActive (true);
			button6.SetActive (true);

			button5.GetComponent<Button>().onClick.RemoveAllListeners();
			button5.GetComponent<Button>().image.overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_"+layoutObject.links[2]);
			button5_text.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.links [3]);
			button5.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
				button5.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[4],"1","");//action 1 na frame
			});


			button6.GetComponent<Button>().onClick.RemoveAllListeners();
			button6.GetComponent<Button>().image.overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_"+layoutObject.links[5]);
			button6_text.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.links [6]);
			button6.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
				button6.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[7],"1","");//action 1 na frame
			});
		}

	}

	/// <summary>
	/// Member row for a war list. Buttons 4, 5 and 6 each read a triple of label, sprite suffix and
	/// URL from links 1 to 3, 4 to 6 and 7 to 9, and a URL of "-1" hides that button. The layout
	/// object needs at least ten links and four texts.
	/// </summary>
	public void populate_war_member(watcherClasses.JNLayoutObject layoutObject){

		button1.GetComponent<Button>().onClick.RemoveAllListeners();
		button1.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
			button1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");//action 1 na frame
		});

		button2.GetComponent<Button>().onClick.RemoveAllListeners();
		button2.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
			button2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");//action 1 na frame
		});

		// button3 is always cleared and hidden in this row type.
		button3.GetComponent<Button>().onClick.RemoveAllListeners();
		button3.SetActive (false);
		
		// The URL slot doubles as the visibility flag: "-1" means there is no action for this
		// button.
		if (layoutObject.links [3] != "-1") {
			
			button4.SetActive (true);

			button4.GetComponent<Button>().onClick.RemoveAllListeners();
			button4.GetComponent<Button>().image.overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_"+layoutObject.links[2]);
			button4_text.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.links [1]);
			button4.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
				button4.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[3],"1","");//action 1 na frame
			});
		} else {
			button4.SetActive (false);
		}

		if (layoutObject.links [6] != "-1") {
			
			button5.SetActive (true);

			button5.GetComponent<Button>().onClick.RemoveAllListeners();
			button5.GetComponent<Button>().image.overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_"+layoutObject.links[5]);
			button5_text.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.links [4]);
			button5.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
				button5.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[6],"1","");//action 1 na frame
			});
		} else {
			button5.SetActive (false);
		}

		if (layoutObject.links [9] != "-1") {
			
			button6.SetActive (true);

			button6.GetComponent<Button>().onClick.RemoveAllListeners();
			button6.GetComponent<Button>().image.overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_"+layoutObject.links[8]);
			button6_text.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.links [7]);
			button6.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
				button6.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[9],"1","");//action 1 na frame
			});
		} else {
			button6.SetActive (false);
		}

		icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/"+layoutObject.icons[0]);
		icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/rank-"+layoutObject.icons[1]);

		// icons[2] equal to "-1" turns icon3 on, and any other value hides it.
		if (layoutObject.icons [2] == "-1") {
			icon3.SetActive (true);
		} else {
			icon3.SetActive (false);
		}

		// text1 may have been hidden by another use of the row, so it is switched back on before
		// being filled.
		text1.SetActive (true);

		text1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1]);
		text2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2]);
		text3.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [3]);

		// Detail texts belong only to other row types, so they are hidden here.
		text4.SetActive (false);
		text5.SetActive (false);
		text6.SetActive (false);

	}

	/// <summary>
	/// Like populate_war_member but with no action buttons. It copies texts[1] through texts[8]
	/// into text1 to text8, so at least nine texts are needed, and texts[0] is not shown.
	/// </summary>
	public void populate_war_stats(watcherClasses.JNLayoutObject layoutObject){

		button1.GetComponent<Button>().onClick.RemoveAllListeners();
		button1.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
			button1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");//action 1 na frame
		});

		button2.GetComponent<Button>().onClick.RemoveAllListeners();
		button2.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
			button2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");//action 1 na frame
		});

		button3.GetComponent<Button>().onClick.RemoveAllListeners();
		button3.SetActive (false);
		
		icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/"+layoutObject.icons[0]);
		icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/rank-"+layoutObject.icons[1]);

		if (layoutObject.icons [2] == "-1") {
			icon3.SetActive (true);
		} else {
			icon3.SetActive (false);
		}

		text1.SetActive (true);

		text1.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
		text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[2];
		text3.GetComponent<TextMeshProUGUI> ().text = layoutObject.texts [3];

		text4.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[4];
		text5.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[5];
		text6.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[6];
		text7.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[7];
		text8.GetComponent<TextMeshProUGUI> ().text = layoutObject.texts [8];

	}

	/// <summary>
	/// Lays out one spawned icon per icons entry in rows, starting at x=18 and stepping 47. The
	/// check before placing wraps once x passes 582, so a row holds 13 icons (x 18 to 582) and the
	/// 14th starts a new row 47 lower. The tile and button1 become icon_y+47 tall, and the row
	/// height is 2 more: one row gives 54 and 56, two rows give 101 and 103.
	/// </summary>
	public void populate_effects_frame(watcherClasses.JNLayoutObject layoutObject){

		// The spawn position is built from the row's world y, so each icon is placed relative to
		// where the row currently sits.
		int position = (int)gameObject.transform.position.y;
		int small_frame_height = 54;
		int icon_x=18;
		int icon_y=7;
		int counter_icons=0;

		foreach(string simpletext in layoutObject.icons){
			if (icon_x > 582) {
				icon_x = 18;
				icon_y = icon_y + 47;
			}

			Vector3 position2 = new Vector3 (icon_x, position-icon_y, 0f);
			// Each icon is created under this row from prefabs[0]; an empty icons list spawns
			// nothing and leaves the single-row size.
			var group = objectManager.Instantiate (prefabs[0], position2, gameObject);
			group.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("images/icons/"+simpletext);
			counter_icons++;
			icon_x=icon_x+47;
		}

		small_frame_tile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, icon_y+40+7);
		button1.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(620, icon_y+40+7);
		// Moving button1 to a high sibling index draws it after the spawned icons, so it stays on
		// top and keeps receiving clicks.
		button1.transform.SetSiblingIndex (100);

		small_frame_height = icon_y+40+7+2;
		gameObject.GetComponent<recycleGameObject>().height = small_frame_height;
	}

	/// <summary>
	/// Title row with a fixed height of 52. An empty links[0] leaves button1 unbound and paints the
	/// title in the grey gradient; otherwise the title gets the blue gradient and a click requests
	/// links[0].
	/// </summary>
	public void populate_small_frame_center(watcherClasses.JNLayoutObject layoutObject){

		// TMP VertexGradient takes corners in the order top-left, top-right, bottom-left,
		// bottom-right, giving a top-to-bottom fade.
		VertexGradient title_color = new VertexGradient (
			new Color (0.0f, 0.42f, 1.0f, 1), 
			new Color (0.0f, 0.42f, 1.0f, 1), 
			new Color (0.18f, 0.16f, 0.68f, 1), 
			new Color (0.18f, 0.16f, 0.68f, 1)
		);

		VertexGradient title_color_all = new VertexGradient (
			new Color (0.74f, 0.74f, 0.74f, 1), 
			new Color (0.74f, 0.74f, 0.74f, 1), 
			new Color (0.57f, 0.57f, 0.57f, 1), 
			new Color (0.49f, 0.49f, 0.49f, 1)
		);

		button1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		if(layoutObject.links[0] != string.Empty){
			button1.GetComponent<Button> ().onClick.AddListener (() => {
				button1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");
			});
			small_frame_text.GetComponent<TextMeshProUGUI> ().colorGradient = title_color;
		} else {
			small_frame_text.GetComponent<TextMeshProUGUI> ().colorGradient = title_color_all;
		}
		small_frame_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0]);

		gameObject.GetComponent<recycleGameObject>().height = 52;

	}

	/// <summary>
	/// Same title and link rule as populate_small_frame_center, plus an icon, a shadow image and a
	/// second line from texts[1]. The height is fixed at 52.
	/// </summary>
	public void populate_inbox(watcherClasses.JNLayoutObject layoutObject){
		
		VertexGradient title_color = new VertexGradient (
			new Color (0.0f, 0.42f, 1.0f, 1), 
			new Color (0.0f, 0.42f, 1.0f, 1), 
			new Color (0.18f, 0.16f, 0.68f, 1), 
			new Color (0.18f, 0.16f, 0.68f, 1)
		);

		VertexGradient title_color_all = new VertexGradient (
			new Color (0.74f, 0.74f, 0.74f, 1), 
			new Color (0.74f, 0.74f, 0.74f, 1), 
			new Color (0.57f, 0.57f, 0.57f, 1), 
			new Color (0.49f, 0.49f, 0.49f, 1)
		);

		icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/"+layoutObject.icons[0]);
		// icons[1] equal to "0" selects the empty image; any other value is appended to
		// images/background/shadow_.
		if (layoutObject.icons [1] == "0") {
			icon2.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> ("images/interface/empty");
		} else {
			icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/background/shadow_"+layoutObject.icons[1]);
		}

		button1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		if(layoutObject.links[0] != string.Empty){
			button1.GetComponent<Button> ().onClick.AddListener (() => {
				button1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");
			});
			small_frame_text.GetComponent<TextMeshProUGUI> ().colorGradient = title_color;
		} else {
			small_frame_text.GetComponent<TextMeshProUGUI> ().colorGradient = title_color_all;
		}
		small_frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
		text1.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];

		gameObject.GetComponent<recycleGameObject>().height = 52;

	}

	/// <summary>
	/// Device row with two labelled buttons read as label and URL pairs, links 0 and 1 then links 2
	/// and 3. The texts are shown in swapped order, with texts[1] in text1 and texts[0] in text2.
	/// The height is fixed at 62.
	/// </summary>
	public void populate_device(watcherClasses.JNLayoutObject layoutObject){

		icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/"+layoutObject.icons[0]);
		if (layoutObject.icons [1] == "0") {
			icon2.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> ("images/interface/empty");
		} else {
			icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/background/shadow_"+layoutObject.icons[1]);
		}

		button1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button1_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[0];
		button1.GetComponent<Button> ().onClick.AddListener (() => {
			button1.GetComponent<watcherClasses.talkToServer> ().downloadUrl (layoutObject.links [1], "1", "");
		});

		button2.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button2_text.GetComponent<TextMeshProUGUI>().text = layoutObject.links[2];
		button2.GetComponent<Button> ().onClick.AddListener (() => {
			// The click for button2 is sent through button1's talkToServer component with
			// links[3].
			button1.GetComponent<watcherClasses.talkToServer> ().downloadUrl (layoutObject.links [3], "1", "");
		});

		text1.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
		text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];

		gameObject.GetComponent<recycleGameObject>().height = 62;
	}

	/// <summary>
	/// Row with six texts in text1 to text6, a shadow chosen as in populate_inbox, and icon3 shown
	/// unless icons[2] is "0". The height is fixed at 102.
	/// </summary>
	public void populate_sr(watcherClasses.JNLayoutObject layoutObject){

		icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/"+layoutObject.icons[0]);
		if (layoutObject.icons [1] == "0") {
			icon2.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> ("images/interface/empty");
		} else {
			icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/background/shadow_"+layoutObject.icons[1]);
		}

		if (layoutObject.icons [2] == "0") {
			icon3.SetActive (false);
		} else {
			icon3.SetActive (true);
		}

		button1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button1.GetComponent<Button> ().onClick.AddListener (() => {
			button1.GetComponent<watcherClasses.talkToServer> ().downloadUrl (layoutObject.links [0], "1", "");
		});

		text1.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
		text2.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
		text3.GetComponent<TextMeshProUGUI> ().text = layoutObject.texts [2];
		text4.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[3];
		text5.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[4];
		text6.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[5];

		gameObject.GetComponent<recycleGameObject>().height = 102;
	}

	/// <summary>
	/// Event row sized by its content. The title (texts[1]) is fitted at width 496, and the tile
	/// and button1 are resized to match. The final height plus 2 is written to the destroyer
	/// component.
	/// </summary>
	public void populate_event_frame(watcherClasses.JNLayoutObject layoutObject){
		int position = (int)gameObject.transform.position.y;
		// The tile's height before this call takes part in the sizing rule below.
		int small_frame_height = (int)small_frame_tile.GetComponent<Image> ().rectTransform.sizeDelta.y;
		int text_height = 0;

		small_frame_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
		// Forces TMP to rebuild its layout so preferredHeight measures the text just assigned
		// rather than the previous one.
		small_frame_text.GetComponent<TextMeshProUGUI> ().ForceMeshUpdate ();
		small_frame_text.GetComponent<TextMeshProUGUI> ().rectTransform.sizeDelta = new Vector2 (496, small_frame_text.GetComponent<TextMeshProUGUI> ().preferredHeight);


		text1.GetComponent<Text>().text = layoutObject.texts[2];

		// With a non-empty links[0], button1 is shown if hidden and its click is rebound; with an
		// empty one it is hidden and keeps its old listeners.
		if(layoutObject.links[0] != string.Empty){
			if (!button1.activeSelf)
				button1.SetActive (true);
				button1.GetComponent<Button>().onClick.RemoveAllListeners();
				button1.GetComponent<Button>().onClick.AddListener(()=> { //i dodaj nowego likstenera
					button1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");//action 1 na frame
				});
			} else {
				if (button1.activeSelf)
					button1.SetActive (false);
		}

		icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/"+layoutObject.icons[0]);

		// The colour marker appears only when exactly two icons are sent: "1" red, "2" green, "3"
		// blue. Other values keep whatever sprite icon2 already had.
		if(layoutObject.icons.Count==2){
			icon2.SetActive(true);
			if(layoutObject.icons[1]=="1"){
				icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/background/shadow_red");
			} else if(layoutObject.icons[1]=="2"){
				icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/background/shadow_green");
			}else if(layoutObject.icons[1]=="3"){
				icon2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/background/shadow_blue");
			}
		} else {
			icon2.SetActive(false);
		}

		// The content height is the title's and the description's preferred heights plus 20; for
		// 60 and 30 it is 110.
		text_height = (int)small_frame_text.GetComponent<TextMeshProUGUI>().preferredHeight + (int)text1.GetComponent<Text> ().preferredHeight+20;
		
		// A tile that was shorter than 100 before this call, or content shorter than 100, gives
		// 100. Otherwise the content height is used, so a 100-tall tile with 110 of content
		// becomes 110 and reports 112.
		if (small_frame_height < 100 || text_height < 100) {
			small_frame_height = 100;
			small_frame_tile.GetComponent<Image> ().rectTransform.sizeDelta = new Vector2 (620, small_frame_height);
			button1.GetComponent<Image> ().rectTransform.sizeDelta = new Vector2 (620, small_frame_height);
		} else {
			small_frame_height = (int)small_frame_text.GetComponent<TextMeshProUGUI>().preferredHeight + (int)text1.GetComponent<Text> ().preferredHeight+20;
			small_frame_tile.GetComponent<Image> ().rectTransform.sizeDelta = new Vector2 (620, small_frame_height);
			button1.GetComponent<Image> ().rectTransform.sizeDelta = new Vector2 (620, small_frame_height);
		}

		gameObject.GetComponent<destroyer>().height = small_frame_height+2;
	}

	/// <summary>
	/// Template row with three buttons requesting links[1], links[2] and links[3]. Only button1
	/// gets a label, from links[0], and the row's height is left unchanged.
	/// </summary>
	public void populate_templates_frame(watcherClasses.JNLayoutObject layoutObject){

		small_frame_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0]);
		icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/"+layoutObject.icons[0]);

		button1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button2.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button3.GetComponent<Button> ().onClick.RemoveAllListeners ();

		button1_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.links[0]);
		button1.GetComponent<Button> ().onClick.AddListener (() => {
			button1.GetComponent<watcherClasses.talkToServer> ().downloadUrl (layoutObject.links [1], "1", "");
		});

		button2.GetComponent<Button> ().onClick.AddListener (() => {
			button2.GetComponent<watcherClasses.talkToServer> ().downloadUrl (layoutObject.links [2], "1", "");
		});

		button3.GetComponent<Button> ().onClick.AddListener (() => {
			button3.GetComponent<watcherClasses.talkToServer> ().downloadUrl (layoutObject.links [3], "1", "");
		});
	}

	/// <summary>
	/// Fills four labels from texts[0] to texts[3] and binds buttons 1 to 4 to links[0] to links[3]
	/// by position.
	/// </summary>
	public void populate_bar_ah(watcherClasses.JNLayoutObject layoutObject){

		text1.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [0]);
		text2.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [1]);
		text3.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [2]);
		text4.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [3]);

		button1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button2.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button3.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button4.GetComponent<Button> ().onClick.RemoveAllListeners ();

		button1.GetComponent<Button> ().onClick.AddListener (() => {
			button1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");
		});

		button2.GetComponent<Button> ().onClick.AddListener (() => {
			button2.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[1],"1","");
		});

		button3.GetComponent<Button> ().onClick.AddListener (() => {
			button3.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[2],"1","");
		});

		button4.GetComponent<Button> ().onClick.AddListener (() => {
			button4.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[3],"1","");
		});
	}

	/// <summary>
	/// Own auction offer: three labels and one button whose label is links[0] and whose click
	/// requests links[1].
	/// </summary>
	public void populate_my_ah_offer(watcherClasses.JNLayoutObject layoutObject){
		text1.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [0]);
		text2.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [1]);
		text3.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [2]);

		button1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button1_text.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.links [0]);
		button1.GetComponent<Button> ().onClick.AddListener (() => {
			button1.GetComponent<watcherClasses.talkToServer> ().downloadUrl (layoutObject.links [1], "1", "");
		});
	}

	/// <summary>
	/// Read-only offer row: only two labels are filled, and no buttons or height are touched.
	/// </summary>
	public void populate_ah_offer(watcherClasses.JNLayoutObject layoutObject){
		text1.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [0]);
		text2.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [1]);
	}

	/// <summary>
	/// Log row with one icon and two labels, with no click handling.
	/// </summary>
	public void populate_ah_log(watcherClasses.JNLayoutObject layoutObject){
		icon.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("images/icons/"+layoutObject.icons[0]);
		text1.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [0]);
		text2.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [1]);
	}

	/// <summary>
	/// Effect card. texts[0] and [1] are the header and event name, and each later pair of texts
	/// fills one spawned detail row. The starting offset centres short lists: 4 texts (one row)
	/// start at 15, 6 texts (two rows) at 5, and other counts at 0. Each row moves down 26, and the
	/// frame is at least 70 tall.
	/// </summary>
	public void populate_effect(watcherClasses.JNLayoutObject layoutObject){
		int line=2;
		int position=0;//wzgledna pozycja miejsca dla nowego efektu w ramce, od gory ramki
		int yplus = 70;//wysokosc ramki na stałe

		text1.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [0]);//header
		text2.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [1]);//event name

		icon.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> ("images/icons/" + layoutObject.icons [0]);//header icon

		// The Debug.Log calls only write the event name to the console.
		if (layoutObject.texts.Count == 4) {

			position = 15;
			Debug.Log (layoutObject.texts[1]+" one");

		} else if (layoutObject.texts.Count == 6) {

			position = 5;
			Debug.Log (layoutObject.texts[1]+" two");

		}

		// line starts at 2 and steps by 2, reading texts[line] and texts[line+1] for each row.
		for (; line < layoutObject.texts.Count; line=line+2) {

			Vector3 position2 = new Vector3(320, position - 15, 0f);
			var group = objectManager.Instantiate (prefabs [0], position2, small_frame_tile);
			// The local position set after instantiation decides where the row sits: y =
			// -(20+position). With 4 texts the single row is at -35.
			group.transform.localPosition = new Vector3(0, (20+position)*-1,0f);
			group.GetComponent<directorMessageRow> ().frame_text.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [line]);
			group.GetComponent<directorMessageRow> ().frame_text2.GetComponent<TextMeshProUGUI> ().SetText (layoutObject.texts [line+1]);
			position = position+26;
		}

		// Height is the bottom offset plus 10, but never below 70. Eight texts leave position at
		// 78, giving 88, while 4 or 6 texts stay at 70.
		if (yplus < position + 10) {
			yplus = position + 10;
		}

		button1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button1.GetComponent<Button> ().onClick.AddListener (() => {
			button1.GetComponent<watcherClasses.talkToServer> ().downloadUrl (layoutObject.links [0], "1", "");
		});

		// This card's tile is 600 wide, unlike the 620 used by the other row types.
		small_frame_tile.GetComponent<Image> ().rectTransform.sizeDelta = new Vector2 (600, yplus);

		gameObject.GetComponent<recycleGameObject>().height = yplus;
	}

	/// <summary>
	/// Two-button bar: texts[0] and texts[1] are the labels, and links[0] and links[1] are the URLs
	/// requested by button1 and button2.
	/// </summary>
	public void populate_small_bar_two(watcherClasses.JNLayoutObject layoutObject){
		
		button1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button1.GetComponent<Button> ().onClick.AddListener (() => {//odswiez ramke: ra
			button1.GetComponent<watcherClasses.talkToServer>().downloadUrl(layoutObject.links[0],"1","");
		});
		button1_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0]);

		button2.GetComponent<Button> ().onClick.RemoveAllListeners ();
		button2.GetComponent<Button> ().onClick.AddListener (() => {//odswiez ramke: ra
			button2.GetComponent<watcherClasses.talkToServer> ().downloadUrl (layoutObject.links [1], "1", "");
		});
		button2_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1]);
	}

}
