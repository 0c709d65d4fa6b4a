/*
 * Shows or hides the left and right paging arrows from a layout object's first two links, and
 * makes each shown arrow launch its link through that arrow's talkToServer component.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using watcherClasses;

public class directorPaging : MonoBehaviour
{
	public GameObject arrow_left;
	public GameObject arrow_right;

	public void set_links(JNLayoutObject layoutObject)
	{
		// Clearing first keeps repeated calls from stacking launches on one click; an empty link
		// hides its arrow instead.
		arrow_left.GetComponent<Button>().onClick.RemoveAllListeners();
		arrow_right.GetComponent<Button>().onClick.RemoveAllListeners();
		if (layoutObject.links[0] != string.Empty)
		{
			arrow_left.SetActive(true);
			arrow_left.GetComponent<Button>().onClick.AddListener(delegate
			{
				arrow_left.GetComponent<talkToServer>().launch(layoutObject.links[0]);
			});
		}
		else
		{
			arrow_left.SetActive(false);
		}
		if (layoutObject.links[1] != string.Empty)
		{
			arrow_right.SetActive(true);
			arrow_right.GetComponent<Button>().onClick.AddListener(delegate
			{
				arrow_right.GetComponent<talkToServer>().launch(layoutObject.links[1]);
			});
		}
		else
		{
			arrow_right.SetActive(false);
		}
	}
}
