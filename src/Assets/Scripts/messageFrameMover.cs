/*
 * Moves a UI frame one screen width sideways with iTween, either into view after a short wait or
 * out of view followed by removal. The four public animate methods start animate_with_delay with
 * an action name and a default delay. Each move also starts snap_to_position, which sets the exact
 * target, computed from the position when the move began, once the tween's time has passed.
 * Off-screen moves then wait out the delay, stop tweening, and hand the object to
 * recycleGameObject.Shutdown when that component exists, or else destroy it. arrow_bob instead
 * starts an endless back-and-forth tween.
 */
using UnityEngine;
using System.Collections;

public class messageFrameMover : MonoBehaviour {

	public void animate_off_screen_left (float time = 0.3f, int scale = 1) {	
		StartCoroutine( animate_with_delay("off_screen_left",5.3f, time,scale) );
	}
	public void animate_off_screen_right (float time = 0.3f, int scale = 1) {	
		StartCoroutine( animate_with_delay("off_screen_right",5.3f, time,scale) );
	}
	public void animate_to_screen_left (float time = 0.6f, int scale = 1) {	
		StartCoroutine(	animate_with_delay("to_screen_left",0.3f,time,scale) );
	}
	public void animate_to_screen_right (float time = 0.6f, int scale = 1) {	
		StartCoroutine( animate_with_delay("to_screen_right",0.3f, time,scale) );
	}
	
	private IEnumerator animate_with_delay(string action, float delay = 0.4f, float time = 0.6f, int scale = 1) {

		// The move distance is 640 units times the stored camera scale, e.g. 640 × 1.5 = 960;
		// scale 0 uses plain 640.
		float defaultWidth = 640f * watcherClasses.vault.data.cameraScale;
		if(scale == 0) { defaultWidth = 640f; }

		watcherClasses.vault.data.debugButton.GetComponent<watcherClasses.talkToServer>().dbg("animateWithDelay (" +gameObject.transform.position.x+","+gameObject.transform.position.y+ "):" + action + " delay:" + delay + " time:" + time + " (width=" + defaultWidth + ")", string.Empty);
		// Incoming moves wait first, so the frame stays put for delay seconds before easing in.
		if (action == "to_screen_left") {
			yield return new WaitForSeconds (delay);
			iTween.MoveBy (gameObject, iTween.Hash ("x", defaultWidth * -1f, "easeType", "easeOutExpo", "time", time));
			StartCoroutine (snap_to_position (new Vector3 (transform.position.x - defaultWidth, transform.position.y, 0f), time));
		} else if (action == "to_screen_right") {
			yield return new WaitForSeconds (delay);
			iTween.MoveBy (gameObject, iTween.Hash ("x", defaultWidth, "easeType", "easeOutExpo", "time", time));
			StartCoroutine (snap_to_position (new Vector3 (transform.position.x + defaultWidth, transform.position.y, 0f), time));

		} else if (action == "off_screen_left") {
			// Outgoing moves start at once and the delay runs afterwards; with the public
			// defaults, removal comes 5.3 s later, well after the 0.3 s tween.
			iTween.MoveBy (gameObject, iTween.Hash ("x", defaultWidth * -1f, "easeType", "easeInExpo", "time", time));
			StartCoroutine (snap_to_position (new Vector3 (transform.position.x - defaultWidth, transform.position.y, 0f), time));
			yield return new WaitForSeconds (delay);
			// Stops tweening before the object is recycled or destroyed.
			iTween.Stop ();
			if (this.gameObject.GetComponent<recycleGameObject> ()) {
				this.gameObject.GetComponent<recycleGameObject> ().Shutdown ();
			} else {
				Destroy (this.gameObject);
			}
		} else if (action == "off_screen_right") {
			Debug.Log("animate off right start");
			iTween.MoveBy (gameObject, iTween.Hash ("x", defaultWidth, "easeType", "easeInExpo", "time", time));
			StartCoroutine (snap_to_position (new Vector3 (transform.position.x + defaultWidth, transform.position.y, 0f), time));
			yield return new WaitForSeconds (delay);
			Debug.Log("animate off right after delay");
			iTween.Stop ();
			if (this.gameObject.GetComponent<recycleGameObject> ()) {
				this.gameObject.GetComponent<recycleGameObject> ().Shutdown ();
			} else {
				Debug.Log("animate off right destroy");
				Destroy (this.gameObject);
			}
		}
	}

	public void arrow_bob (float time = 0.6f, int scale = 1, int direction = 1, string axis = "x") {	
		// Screen.width/10 is integer division, so a width of 1080 gives 108 units per swing, times
		// direction; pingPong keeps repeating until stopped.
		iTween.MoveBy(this.gameObject , iTween.Hash(axis,  Screen.width/10 * direction, "easeType", "easeInOutQuad" ,"time", time, "loopType", "pingPong" ));
	}
	
	private IEnumerator snap_to_position(Vector3 position, float time = 0.6f) {
		yield return new WaitForSeconds(time);
		// Overwrites the position with the target, so the frame ends exactly one width from where
		// the move began.
		gameObject.transform.position = position;
		watcherClasses.vault.data.debugButton.GetComponent<watcherClasses.talkToServer>().dbg("snapToPosition: " + position.x + ", " + position.y, string.Empty);
	}
}
