/*
 * Garage screen. OnInit marks each car locked or unlocked from GlobalClass.carUnlockedArray,
 * reselects the last chosen car and slides the screen to x 0. Update then reacts to mouse releases
 * on Left, Right, Play and Back. isUpdateInput is on from OnInit until a Play or Back click, so
 * clicks during the slide away are ignored. Play stores the index in GlobalClass and starts the
 * game through GameManager.
 */
using UnityEngine;
using System.Collections;

public class CarScreen : MonoBehaviour {

	public GarageCars[] cars;
	public Transform garageCamera;

	private int selectedCar;
	private bool isUpdateInput;

	public static CarScreen carScreen;

	void Awake(){
		carScreen = this;
	}

	public void OnInit(){
		for(int i = 0; i < cars.Length; i++){
			if(GlobalClass.carUnlockedArray[i])
				cars[i].UnlockCar();
			else
				cars[i].LockCar();
		}
		SelectCar(selectedCar);
		isUpdateInput = true;
		iTween.MoveTo(gameObject, new Hashtable { {"x", 0}, {"time", 0.5f}, {"islocal", true} });
	}

	void SelectCar(int car){
		selectedCar = car;
		garageCamera.position = cars[car].cameraPos.position;
	}

	void Update(){
		RaycastHit hit;
		if(!isUpdateInput || !Input.GetMouseButtonUp(0) || !Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
			return;

		if(hit.transform.name == "Left"){
			// Adding cars.Length before subtracting keeps the index from going negative: with 5
			// cars, Left from 0 gives (0 + 5 - 1) % 5 = 4.
			SelectCar((selectedCar + cars.Length - 1) % cars.Length);
		}
		else if(hit.transform.name == "Right"){
			SelectCar((selectedCar + 1) % cars.Length);
		}
		else if(hit.transform.name == "Play" && cars[selectedCar].isUnlocked){
			GlobalClass.selectedCar = selectedCar;
			isUpdateInput = false;
			iTween.MoveTo(gameObject, new Hashtable { {"x", -20}, {"time", 0.5f}, {"islocal", true} });
			GameManager.gameManager.InitialiseGame(GlobalClass.playMode == GlobalClass.GameMode.Time_Trial);
		}
		else if(hit.transform.name == "Back"){
			isUpdateInput = false;
			iTween.MoveTo(gameObject, new Hashtable { {"x", 20}, {"time", 0.5f}, {"islocal", true} });
			MenuScreen.menuScreen.InitScreen(false);
		}
	}
}
