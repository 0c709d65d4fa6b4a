/*
 * Fills the header of a recycled list entry from a layout object's texts and icons arrays, with
 * one populate method per header layout. Each method copies strings into the assigned text objects
 * at fixed array indexes, may load an icon sprite by name from Resources under images/icons/, and
 * writes a height onto the entry's recycleGameObject component. The caller must pick the method
 * that matches the layout's data, because the index positions and the expected text component
 * differ between variants.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class directorContentHead : MonoBehaviour
{
	public GameObject head_frame_text;
	public GameObject head_frame_icon;
	public GameObject progress_bar;
	public GameObject progress_bar2;
	public GameObject progress_bar3;
	/// <summary>
	/// Two columns of six text objects; each populate method fills them in order from consecutive
	/// texts entries.
	/// </summary>
	public GameObject text1_1, text1_2, text1_3, text1_4, text1_5, text1_6, text2_1, text2_2, text2_3, text2_4, text2_5, text2_6;

	//structure for head frame sort of like profileObj.texts[0], icons[0]
	public void populate_head_frame(watcherClasses.JNLayoutObject layoutObject)
	{
		// This variant reads a legacy UI Text component on head_frame_text, while
		// populate_head_champion expects a TextMeshProUGUI on the same object.
		head_frame_text.GetComponent<Text>().text = layoutObject.texts[0];
		head_frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
		this.gameObject.GetComponent<recycleGameObject>().height = 200;
	}

	public void populate_head_champion(watcherClasses.JNLayoutObject layoutObject)
	{
		// This starting value is always overwritten before it is used.
		int targetLength = 499;
		int result;

		// texts[0] is read as a whole percentage, and a failed parse leaves result at 0, which
		// gives an empty bar. For example, 75 gives 620 - 465 = 155, so offsetMax.x becomes -155
		// and the right edge moves 155 units in from its full 620-unit length. A value over 100
		// makes targetLength negative and pushes the edge outward.
		int.TryParse(layoutObject.texts[0], out result);
		targetLength = 620 - (int)((float)result / 100f * 620f);
		progress_bar.GetComponent<Image>().rectTransform.offsetMax = new Vector2((targetLength * -1), 0);

		int currentHealth;
		int maxHealth;
		// texts[11] must hold "current/max". Without a '/', splitstats[1] throws
		// IndexOutOfRangeException. For example, "30 / 120" gives 3000 / 120 = 25 by integer
		// division, so the bar is inset by 465.
		string[] splitstats = layoutObject.texts[11].Split('/');
		int.TryParse(splitstats[0].Trim(), out currentHealth);
		int.TryParse(splitstats[1].Trim(), out maxHealth);
		// A max of zero, including a max that failed to parse, gives 0% instead of a
		// divide-by-zero.
		result = maxHealth != 0 ? ((currentHealth * 100) / maxHealth) : 0;
		targetLength = 620 - (int)((float)result / 100f * 620f);
		progress_bar3.GetComponent<Image>().rectTransform.offsetMax = new Vector2((targetLength * -1), 0);

		// texts[12] sets progress_bar2, while texts[11] above sets progress_bar3.
		string[] splitstats2 = layoutObject.texts[12].Split('/');
		int.TryParse(splitstats2[0].Trim(), out currentHealth);
		int.TryParse(splitstats2[1].Trim(), out maxHealth);
		result = maxHealth != 0 ? ((currentHealth * 100) / maxHealth) : 0;
		targetLength = 620 - (int)((float)result / 100f * 620f);
		progress_bar2.GetComponent<Image>().rectTransform.offsetMax = new Vector2((targetLength * -1), 0);

		// texts[1] to texts[12] are also shown as raw strings, so the two ratio strings appear
		// unchanged in text2_5 and text2_6.
		text1_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1]);
		text1_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2]);
		text1_3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3]);
		text1_4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4]);
		text1_5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[5]);
		text1_6.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[6]);
		text2_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[7]);
		text2_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[8]);
		text2_3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[9]);
		text2_4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[10]);
		text2_5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[11]);
		text2_6.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[12]);

		// Reading texts[13] means texts needs at least 14 entries for this variant.
		head_frame_text.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[13]);
		head_frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
		// This variant is taller than the other layouts, which use 200.
		this.gameObject.GetComponent<recycleGameObject>().height = 238;
	}
	/// <summary>
	/// Flips activeSelf, the object's own flag, so the flag changes even when a parent is inactive.
	/// The log shows the state before the flip.
	/// </summary>
	public void toggle_text_visibility(GameObject targetText)
	{
		Debug.Log(targetText.activeSelf);
		if (targetText.activeSelf)
		{
			targetText.SetActive(false);
		}
		else
		{
			targetText.SetActive(true);
		}
	}

	//structure for head frame with 12 attributes
	public void populate_head_castle(watcherClasses.JNLayoutObject layoutObject)
	{
		// Needs at least 12 texts and sets no icon.
		text1_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0]);
		text1_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1]);
		text1_3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2]);
		text1_4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3]);
		text1_5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4]);
		text1_6.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[5]);
		text2_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[6]);
		text2_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[7]);
		text2_3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[8]);
		text2_4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[9]);
		text2_5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[10]);
		text2_6.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[11]);
		this.gameObject.GetComponent<recycleGameObject>().height = 200;
	}

	//structure for head frame 2 col 6 row with icon
	public void populate_head_kingdom(watcherClasses.JNLayoutObject layoutObject)
	{
		// Same mapping as populate_head_castle, plus an icon loaded from icons[0].
		head_frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + layoutObject.icons[0]);
		text1_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0]);
		text1_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1]);
		text1_3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2]);
		text1_4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3]);
		text1_5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4]);
		text1_6.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[5]);
		text2_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[6]);
		text2_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[7]);
		text2_3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[8]);
		text2_4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[9]);
		text2_5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[10]);
		text2_6.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[11]);
		this.gameObject.GetComponent<recycleGameObject>().height = 200;
	}

	//structure for head frame 2 col 6 row
	public void populate_head_alliance(watcherClasses.JNLayoutObject layoutObject)
	{
		// Same text mapping and height as populate_head_castle.
		text1_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[0]);
		text1_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[1]);
		text1_3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[2]);
		text1_4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[3]);
		text1_5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[4]);
		text1_6.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[5]);
		text2_1.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[6]);
		text2_2.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[7]);
		text2_3.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[8]);
		text2_4.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[9]);
		text2_5.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[10]);
		text2_6.GetComponent<TextMeshProUGUI>().SetText(layoutObject.texts[11]);
		this.gameObject.GetComponent<recycleGameObject>().height = 200;
	}
}
