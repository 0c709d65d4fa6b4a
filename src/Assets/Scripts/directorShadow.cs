/*
 * Fades every material on this object's renderer between opaque and clear over three seconds, with
 * iTween calling setAlpha on each step to write the new alpha and keep the colour.
 */
using UnityEngine;


public class directorShadow : MonoBehaviour {

	//METHODS

		public void FadeOut(){
            iTween.ValueTo (gameObject, iTween.Hash ("from", 1f, "to", 0f, "time", 3f, "easetype", "linear", "onupdate", "setAlpha"));
        }
        public void FadeIn(){
            iTween.ValueTo (gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 3f, "easetype", "linear", "onupdate", "setAlpha"));
        }
        public void setAlpha(float newAlpha){
	    	foreach (Material material in GetComponent<Renderer>().materials){
	        	material.color = new Color (material.color.r, material.color.g, material.color.b, newAlpha);
	    	}
       }
}
