/*
 * Credits screen. OnInit enables input and slides the screen to x 0. Releasing the mouse on Back
 * disables input, slides the screen back to x 20 and reopens the menu with InitScreen(false).
 * Disabling input first keeps one click from acting twice.
 */
using UnityEngine;
using System.Collections;

public class CreditsScreen : MonoBehaviour {

	private bool isUpdateInput;

	public static CreditsScreen creditsScreen;

	void Awake(){
		creditsScreen = this;
	}

	public void OnInit(){
		isUpdateInput = true;
		iTween.MoveTo(gameObject, new Hashtable { {"x", 0}, {"time", 0.5f}, {"islocal", true} });
	}

	void Update(){
		RaycastHit hit;
		if(isUpdateInput && Input.GetMouseButtonUp(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.transform.name == "Back"){
			isUpdateInput = false;
			iTween.MoveTo(gameObject, new Hashtable { {"x", 20}, {"time", 0.5f}, {"islocal", true} });
			MenuScreen.menuScreen.InitScreen(false);
		}
	}
}
