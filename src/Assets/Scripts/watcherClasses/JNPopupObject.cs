using System.Collections.Generic;

namespace watcherClasses
{
	// the popup that a screen may bring
	public class JNPopupObject
	{
		public int prefab;
		public List<string> texts = new List<string>();
		public List<string> icons = new List<string>();
		public string button_link = string.Empty;
		public string button_text = string.Empty;
	}
}
