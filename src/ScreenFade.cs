/*
 * Shows this object's renderer for one second, then hides it through a scheduled HideFade.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour {

	public void ShowFadeOutEffect(){
		renderer.enabled = true;
		Invoke("HideFade", 1.0f);
	}

	void HideFade(){
		renderer.enabled = false;
	}
}
