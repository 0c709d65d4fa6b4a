using System.Collections.Generic;
using UnityEngine;

namespace watcherClasses
{
	// what the scripts share: scene objects, camera values and the last answer's settings
	public class vault
	{
		public static vault data = new vault();

		public GameObject watcherObject, debugButton, bottomTab, loadingIndicator, soundManager, music, sounds;
		public GameObject topBar, objectPointer1, objectPointer2, objectPointer3;
		public float cameraSize, cameraMax, cameraMin, cameraScale, cameraScaleV;
		public int popupSliderValue;
		public bool lockUI, resetCamera;
		public bool screenReload = true;
		public List<string> override_tab = new List<string>();
		public float scrollOverride = -1;
	}
}
