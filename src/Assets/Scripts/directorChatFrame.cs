/*
 * Puts the layout's first text into a TextMeshPro chat box and sets the recycleGameObject height
 * to 72.
 */
using UnityEngine;

using TMPro;

public class directorChatFrame : MonoBehaviour {

	public GameObject chat_box_text;

	public void change_chat_box_text(watcherClasses.JNLayoutObject layoutObject) {
	
		chat_box_text.GetComponent<TextMeshProUGUI>().text = layoutObject.texts[0];
		gameObject.GetComponent<recycleGameObject> ().height = 72;
	}
	
}
