using System.Collections.Generic;

namespace watcherClasses
{
	// one content object of a screen, as the server sends it
	public class JNLayoutObject
	{
		public int prefab;
		public List<string> texts = new List<string>();
		public List<string> icons = new List<string>();
		public List<string> links = new List<string>();
	}
}
