/*
 * Pause overlay. OnInit slides it to y 0; releasing the mouse on Resume slides it back to y 15,
 * clears the pause flag, restores timeScale 1 and shows the HUD. Both slides set ignoretimescale
 * so they still move when Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;

public class PauseScreen : MonoBehaviour {

	private bool isUpdateInput;

	public static PauseScreen pauseScreen;

	void Awake(){
		pauseScreen = this;
	}

	public void OnInit(){
		isUpdateInput = true;
		iTween.MoveTo(gameObject, new Hashtable { {"y", 0}, {"time", 0.5f}, {"islocal", true}, {"ignoretimescale", true} });
	}

	void Update(){
		RaycastHit hit;
		if(isUpdateInput && Input.GetMouseButtonUp(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.transform.name == "Resume"){
			isUpdateInput = false;
			iTween.MoveTo(gameObject, new Hashtable { {"y", 15}, {"time", 0.5f}, {"islocal", true}, {"ignoretimescale", true} });
			GlobalClass.isPause = false;
			GlobalClass.isGameRunning = true;
			Time.timeScale = 1.0f;
			GameplayScreen.gamePlayScreen.ShowGameplayScreen();
		}
	}
}
