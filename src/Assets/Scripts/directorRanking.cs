/*This script directs the UI elements for individual alliance and kingdom panels*/
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class directorRanking : MonoBehaviour
{
	//ATTRIBUTES

		//game object attributes
		public GameObject position;
		public GameObject kingdom_name;
		public GameObject icon;
		public GameObject land_txt;
		/// <summary>
		/// Fills one row of a ranking list from a layout object, as either a kingdom entry or an
		/// alliance entry. Both layouts share these fields, and a row can be filled again later.
		/// </summary>
		public GameObject land;
		public GameObject members_txt;
		public GameObject members;
		public GameObject text_3;
		public GameObject text_4;
		public GameObject alliance_name;
		public GameObject button_kingdom1;
		public GameObject button_kingdom2;
		public GameObject button_alliance;
		public GameObject colorOverlay;

	//METHODS

		public void populate_kingdom(watcherClasses.JNLayoutObject layoutObject)
		{
			// Listeners are cleared first because each call adds new ones; without this, refilling
			// a row would make one click launch every earlier link.
			button_kingdom1.GetComponent<Button>().onClick.RemoveAllListeners();
			button_kingdom2.GetComponent<Button>().onClick.RemoveAllListeners();
			button_alliance.GetComponent<Button>().onClick.RemoveAllListeners();
			// Texts are read by fixed index, so the list must hold at least five entries or an
			// index error is thrown.
			position.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
			kingdom_name.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[1];
			land_txt.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[2];
			land.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[3];
			icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
			// An overlay code of "0" clears the tint with the empty image; any other code picks a
			// sprite by name, e.g. "2" loads images/background/shadow_2.
			if (layoutObject.icons[1] == "0")
			{
				colorOverlay.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/empty");
			}
			else
			{
				colorOverlay.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/background/shadow_" + layoutObject.icons[1]);
			}
			// An empty alliance name hides the label and leaves the alliance button with no
			// listener, so clicking it does nothing.
			if (layoutObject.texts[4] != string.Empty)
			{
				alliance_name.SetActive(true);
				alliance_name.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4], 0f);
				button_alliance.GetComponent<Button>().onClick.AddListener(() => button_alliance.GetComponent<watcherClasses.talkToServer>().launch(layoutObject.links[1]));
			}
			else {alliance_name.SetActive(false);}
			// Both kingdom buttons launch links[0]; the lambda captures layoutObject, so a click
			// uses the link from the most recent fill.
			button_kingdom1.GetComponent<Button>().onClick.AddListener(() => button_kingdom1.GetComponent<watcherClasses.talkToServer>().launch(layoutObject.links[0]));
			button_kingdom2.GetComponent<Button>().onClick.AddListener(() => button_kingdom2.GetComponent<watcherClasses.talkToServer>().launch(layoutObject.links[0]));
		}

		/// <summary>
		/// Fills the row as an alliance: texts needs at least six entries, and exactly eight also
		/// shows the two extra labels.
		/// </summary>
		public void populate_alliance(watcherClasses.JNLayoutObject layoutObject)
		{
			button_kingdom1.GetComponent<Button>().onClick.RemoveAllListeners();
			button_kingdom2.GetComponent<Button>().onClick.RemoveAllListeners();
			position.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0], 0f);
			alliance_name.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1], 0f);
			land_txt.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2], 0f);
			land.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3],0f);
			members_txt.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4],0f);
			members.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[5],0f);
			icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
			if (layoutObject.icons[1] == "0")
			{
				colorOverlay.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/empty");
			}
			else
			{
				colorOverlay.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/background/shadow_" + layoutObject.icons[1]);
			}			
			button_kingdom1.GetComponent<Button>().onClick.AddListener(() => button_kingdom1.GetComponent<watcherClasses.talkToServer>().launch(layoutObject.links[0]));
			button_kingdom2.GetComponent<Button>().onClick.AddListener(() => button_kingdom2.GetComponent<watcherClasses.talkToServer>().launch(layoutObject.links[0]));
			// Any other count, such as seven or nine, hides both extra labels.
			if (layoutObject.texts.Count == 8)
			{
				text_3.SetActive(true);
				text_4.SetActive(true);
				text_3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[6], 0f);
				text_4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[7], 0f);
			}
			else {text_3.SetActive(false); text_4.SetActive(false);}
		}
}
