/*
 * Fills a panel of twelve unit slots (four melee, four ranged, four special) from a server layout
 * object, and later rewrites the texts of a single slot. populate_army stores this panel in
 * vault.data.objectPointer1 and builds a name-to-slot map. It then walks the slots in a fixed
 * order, giving each one two icon codes, two texts and two links tagged with the slot position
 * through set_army_element. update_position depends on that map, so populate_army must run first
 * on the same instance.
 */
using armyClasses;
using UnityEngine;
using UnityEngine.UI;
using watcherClasses;
using TMPro;

using System.Collections.Generic;

namespace armyClasses
{
	public class armyManager : MonoBehaviour
	{
		public GameObject title;
		public GameObject icon;

		public GameObject melee1;
		public GameObject melee2;
		public GameObject melee3;
		public GameObject melee4;
		public GameObject ranged1;
		public GameObject ranged2;
		public GameObject ranged3;
		public GameObject ranged4;
		public GameObject special1;
		public GameObject special2;
		public GameObject special3;
		public GameObject special4;

		/// <summary>
		/// Keys are the slot field names, filled only by populate_army. update_position looks a
		/// slot up by name, and a key missing from this map throws KeyNotFoundException.
		/// </summary>
		Dictionary<string, GameObject> objectMap = new Dictionary<string, GameObject>();

		/// <summary>
		/// bG picks the background: "0" gives the socket sprite and "1" the brown border. Any other
		/// value leaves whatever overrideSprite was already set. icon "0" hides the icon and adds
		/// no click handler. "?" shows the question sprite and clicking sends link2. Any other
		/// value is loaded as a sprite name under images/icons, shows the iconObject3 badge with
		/// txt1 and the main text txt2, and clicking sends link1.
		/// </summary>
		private void set_army_element(GameObject armyElement, string bG, string icon, string txt1, string txt2, string link1, string link2)
		{
			// The text is hidden and all listeners are cleared before the new state is set,
			// because the same slots are filled again on each populate. Without
			// RemoveAllListeners, every repopulate would stack another download on one click.
			armyElement.GetComponent<directorSimpleContent>().textObject.SetActive(false);
			armyElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.RemoveAllListeners();
			if (bG == "0")
			{
				armyElement.GetComponent<directorSimpleContent>().iconObject2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/unit_socket");
			}
			else if (bG == "1")
			{
				armyElement.GetComponent<directorSimpleContent>().iconObject2.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/border_brown");
			}
			if (icon == "0")
			{
				armyElement.GetComponent<directorSimpleContent>().iconObject.SetActive(false);
			}
			else
			{
				armyElement.GetComponent<directorSimpleContent>().iconObject.SetActive(true);
			}
			// The badge stays hidden unless the icon branch below turns it on, so "0" and "?"
			// slots never show stale badge text.
			armyElement.GetComponent<directorSimpleContent>().iconObject3.SetActive(false);
			if (icon == "?")
			{
				armyElement.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/unit_question");
				armyElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(() =>
				{
					// The lambda captures link2 as it is at this call, so each slot's button keeps
					// its own position-tagged link.
					armyElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<talkToServer>().downloadUrl(link2, "1", string.Empty);
				});
			}
			else if (icon != "0")
			{
				armyElement.GetComponent<directorSimpleContent>().iconObject3.SetActive(true);
				armyElement.GetComponent<directorSimpleContent>().iconObject.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + icon);
				armyElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<Button>().onClick.AddListener(() =>
				{
					armyElement.GetComponent<directorSimpleContent>().buttonObject.GetComponent<talkToServer>().downloadUrl(link1, "1", string.Empty);
				});

				armyElement.GetComponent<directorSimpleContent>().textObject.SetActive(true);
				armyElement.GetComponent<directorSimpleContent>().iconObject3.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(txt1, 0);
				armyElement.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(txt2, 0);
			}
			
		}
		
		public void populate_army(JNLayoutObject layoutObject)
        {
			// Each slot takes two entries from icons and three from texts, and the texts start at
			// index 1. For slot 3 (melee3), unitPosition is 3, the icons are [4] and [5], the
			// texts are [7] and [8], and the links end in "&p=3" and "&p1=3". The last slot reads
			// icons[22..23] and texts[34..35]. So icons needs at least 24 entries, texts at least
			// 36 and links at least 2, or an IndexOutOfRangeException is thrown partway through.
			int unitPosition = 1;
			int layoutMapSelector1 = 0;
			int layoutMapSelector2 = 1;
			// Puts this panel in shared static state so code outside this class can reach it.
			vault.data.objectPointer1 = this.gameObject;
			objectMap["melee1"] = melee1;
			objectMap["melee2"] = melee2;
			objectMap["melee3"] = melee3;
			objectMap["melee4"] = melee4;
			objectMap["ranged1"] = ranged1;
			objectMap["ranged2"] = ranged2;
			objectMap["ranged3"] = ranged3;
			objectMap["ranged4"] = ranged4;
			objectMap["special1"] = special1;
			objectMap["special2"] = special2;
			objectMap["special3"] = special3;
			objectMap["special4"] = special4;

			// links[0] gets "&p=" with the position and is used for filled slots. links[1] gets
			// "&p1=" and is used for "?" slots. Both are assumed to already hold a query string
			// that these parameters can be appended to.
			set_army_element(melee1, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			// All three counters must advance together after every slot. Skipping one shifts every
			// later slot onto the wrong icons, texts and position.
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(melee2, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(melee3, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(melee4, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(ranged1, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(ranged2, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(ranged3, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(ranged4, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(special1, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(special2, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(special3, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);
			unitPosition += 1; layoutMapSelector1 += 2; layoutMapSelector2 += 3;

			set_army_element(special4, layoutObject.icons[layoutMapSelector1], layoutObject.icons[layoutMapSelector1 + 1], layoutObject.texts[layoutMapSelector2], layoutObject.texts[layoutMapSelector2 + 1], layoutObject.links[0] + "&p=" + unitPosition, layoutObject.links[1] + "&p1=" + unitPosition);

			// The height is fixed at 420 (20*20 + 20), whatever the slots contain.
			this.gameObject.GetComponent<recycleGameObject>().height = (20 * 20) + 20;
		}

		public void update_position(JNLayoutObject layoutObject)
        {
			// texts[3] must be one of the twelve slot names, such as "ranged2". texts[4] goes to
			// that slot's badge and texts[5] to its main text. Icons, backgrounds and click
			// handlers are left unchanged.
			objectMap[layoutObject.texts[3]].GetComponent<directorSimpleContent>().iconObject3.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4], 0);
			objectMap[layoutObject.texts[3]].GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[5], 0);
			// texts[6] is written to whatever object vault.data.objectPointer2 holds, which is not
			// set in this class.
			vault.data.objectPointer2.GetComponent<directorSimpleContent>().textObject.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[6], 0);
		}
	}
}
