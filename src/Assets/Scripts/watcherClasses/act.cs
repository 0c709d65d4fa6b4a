/*
 * Holds the latest decoded server answer in a static field, which talkToServer replaces whole on
 * each reply. JNMapObject's initialisers supply the values used before any answer and for keys the
 * JSON leaves out.
 */
using System.Collections.Generic;

namespace watcherClasses
{
	// the screen that the server sent last
	public class act
	{
		public static JNMapObject Map = new JNMapObject();
	}

	public class JNMapObject
	{
		public int reqType;
		public string title = string.Empty;
		public List<string> top = new List<string>();
		public List<int> tab = new List<int>();
		public List<JNLayoutObject> content = new List<JNLayoutObject>();
		public JNPopupObject popup = new JNPopupObject();
		public bool lockUI;
		public List<string> override_tab = new List<string>();
		public float scrollOverride = -1;
		public bool screenReload = true;
	}
}
