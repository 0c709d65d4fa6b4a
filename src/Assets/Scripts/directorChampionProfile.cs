/*
 * Shows a profile frame image whose resource path comes from watcherClasses.dict.Icons, keyed by
 * the number in the layout's first icon entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class directorChampionProfile : MonoBehaviour {
	
	public GameObject frame_icon;


	public 
	void populate_frame(watcherClasses.JNLayoutObject layoutObject) {
	
		int frame;
		// If the entry is not a number, TryParse leaves frame at 0, so Icons[0] is used.
		int.TryParse( layoutObject.icons[0], out frame);
		string icon = watcherClasses.dict.Icons[frame];
		frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(icon);
	}
}
