/*
 * Fills one message row of a UI list: it loads an icon sprite from Resources under images/icons,
 * sets TextMeshPro text, sizes the text rect from its preferred height, and sets the row's
 * LayoutElement minimum height so the surrounding layout can stack rows. Most populate methods
 * return the computed height to the caller. Buttons are wired so a click passes the row's link to
 * the talkToServer component on the button object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using watcherClasses;

public class directorMessageRow : MonoBehaviour
{
	public GameObject frame_icon;
	public GameObject frame_icon2;
	public GameObject frame_text;
	public GameObject frame_text2;
	public GameObject button;
	public GameObject button_text;
	public GameObject shadow;

	/// <summary>
	/// Returns the row height: msgType 0 uses a 400-wide text box and a height of at least 120,
	/// msgType 1 a fixed 55 with a 200-wide box, and any other value returns 0 with the layout
	/// untouched.
	/// </summary>
	public int populate_row(string icon, string text, int msgType = 0)
	{
		int result = 0;
		frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + icon);
		// Turns literal backslash-n sequences into real line breaks before the text is measured.
		frame_text.GetComponent<TextMeshProUGUI>().text = text.Replace("\\n", "\n");
		if (msgType == 0)
		{
			frame_text.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(400, frame_text.GetComponent<TextMeshProUGUI>().preferredHeight);
			// Short text is padded to 120, taller text gets 20 extra, so preferredHeight 85 gives
			// 120 and 230 gives 250.
			if (frame_text.GetComponent<TextMeshProUGUI>().preferredHeight < 100)
			{
				result = 120;
				GetComponent<LayoutElement>().minHeight = 120;
			}
			else
			{
				result = (int)frame_text.GetComponent<TextMeshProUGUI>().preferredHeight + 20;
				GetComponent<LayoutElement>().minHeight = result;
			}
		}
		else if (msgType == 1)
		{
			result = 55;
			frame_text.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(200, frame_text.GetComponent<TextMeshProUGUI>().preferredHeight);
			GetComponent<LayoutElement>().minHeight = result;
		}
		return result;
	}

	/// <summary>
	/// The returned height sizes the shadow image, while the layout minimum stays at 140.
	/// </summary>
	public int populate_building_row(string icon, string title, string text, string link, int msgType = 0)
	{
		int result = 120;
		frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + icon);
		Debug.Log(text);
		frame_text.GetComponent<TextMeshProUGUI>().SetText(title, 0f);
		frame_text2.GetComponent<TextMeshProUGUI>().text = text.Replace("\\n", "\n");
		// Rebuilds the mesh so preferredHeight reflects the new text before it sizes the rect.
		frame_text2.GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
		frame_text2.GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(428, frame_text2.GetComponent<TextMeshProUGUI>().preferredHeight);
		// Old listeners are cleared because rows may be repopulated; an empty link leaves the
		// button with no action.
		button.GetComponent<Button>().onClick.RemoveAllListeners();
		if (link != string.Empty)
		{
			button.GetComponent<Button>().onClick.AddListener(delegate
			{
				button.GetComponent<talkToServer>().downloadUrl(link, "1", string.Empty);
			});
		}
		// Text taller than 70 grows the 120 base, so preferredHeight 100 gives 150.
		if (frame_text2.GetComponent<TextMeshProUGUI>().preferredHeight > 70)
		{
			result = 120 + (int)(frame_text2.GetComponent<TextMeshProUGUI>().preferredHeight - 70);
		}
		shadow.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(550, result);
		GetComponent<LayoutElement>().minHeight = 140;
		return result;
	}

	/// <summary>
	/// Uses components on this row's own object rather than the frame fields; the LayoutElement is
	/// updated only when present.
	/// </summary>
	public int set_text(string text)
	{
		GetComponent<TextMeshProUGUI>().text = text;
		GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
		GetComponent<TextMeshProUGUI>().rectTransform.sizeDelta = new Vector2(450, GetComponent<TextMeshProUGUI>().preferredHeight);
		if (GetComponent<LayoutElement>())
		{
			GetComponent<LayoutElement>().minHeight = GetComponent<TextMeshProUGUI>().preferredHeight;
		}
		return (int)GetComponent<TextMeshProUGUI>().preferredHeight;
	}

	public void populate_template_row(string text, string icon, string buttonText, string url)
	{
		frame_text.GetComponent<TextMeshProUGUI>().SetText(text, 0f);
		if (icon != string.Empty)
		{
			frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + icon);
		}
		else
		{
			frame_icon.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/ogotay");
		}
		// Text containing a TextMeshPro hex colour tag gets the green button sprite.
		if (text.IndexOf("<#") != -1)
		{
			button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_green");
		}
		else
		{
			button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/interface/button_hod_blue");
		}
		button.GetComponent<Button>().onClick.RemoveAllListeners();
		button.GetComponent<Button>().onClick.AddListener(delegate
		{
			button.GetComponent<talkToServer>().downloadUrl(url, "1", string.Empty);
		});
		button_text.GetComponent<TextMeshProUGUI>().SetText(buttonText, 0f);
	}

	/// <summary>
	/// Names containing a slash are paths under images/icons; bare names are looked up in the
	/// spells folder.
	/// </summary>
	public void populate_spell(string icon, string link)
	{
		if (icon.IndexOf("/") != -1)
		{
			gameObject.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/" + icon);
		}
		else
		{
			gameObject.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("images/icons/spells/" + icon);
		}
		gameObject.GetComponent<directorMessageRow>().button.GetComponent<Button>().onClick.AddListener(delegate
		{
			gameObject.GetComponent<directorMessageRow>().button.GetComponent<talkToServer>().downloadUrl(link, "1", string.Empty);
		});
	}
}
