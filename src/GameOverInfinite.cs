/*
 * Shows the end-of-run results for the endless mode and handles presses on its buttons. OnInit
 * puts the panel back at the position captured in Awake, replays the attached intro tween, fills
 * the score texts and picks a new thumbnail. Mouse input stays off until OnInitTweenComplete sets
 * the flag. Update_Input shrinks the pressed collider on press, restores it if the pointer slides
 * off, and acts only when the release lands on that same object, choosing the action by the
 * object's name. Leaving through Next or Play Again turns input off and slides the panel away with
 * iTween.
 */
using UnityEngine;
using System.Collections;

public class GameOverInfinite : MonoBehaviour {
	
	private Vector3 selectButtonScale;
	private Transform selectButton;
	
	public Vector3 initPosition;
	
	public TextMesh distCovered;
	public TextMesh distBonus;
	public TextMesh coinsCollected;
	public TextMesh coinsBonus;
	public TextMesh healthBonus;
	public TextMesh totalScore;

    public RandomThumb thumbs;

    private Transform trans;

    private iTweenEvent initTween;

    private bool isUpdateInput;
	
	/// <summary>
	/// Static handle assigned in Awake so other scripts reach the instance; a second instance would
	/// overwrite it.
	/// </summary>
	public static GameOverInfinite gameOverInfinite;

	void Awake(){
		gameOverInfinite = this;
		trans = transform;
		initTween = GetComponent<iTweenEvent>();
		// Captured once, so each OnInit can undo the offset left by the exit tween.
		initPosition = trans.localPosition;
	}


	public void OnInit(ScoreObject scoreObj){
		trans.localPosition = initPosition;
		initTween.Play();

        // Example: 12 m and 3 coins give 1200 and 600 points; the health bonus is added unchanged,
        // so the total is 1800 plus that bonus.
        int distBonusInt = scoreObj.distCovered * 100;
        int coinsBonusInt = scoreObj.coinsCollected * 200;
        int healthBonusInt = scoreObj.healthBonus;

        distCovered.text = scoreObj.distCovered + " m";
        distBonus.text = distBonusInt.ToString();
        coinsCollected.text = scoreObj.coinsCollected.ToString();
        coinsBonus.text = coinsBonusInt.ToString();
        healthBonus.text = healthBonusInt.ToString();

        totalScore.text = (distBonusInt + coinsBonusInt + healthBonusInt).ToString();	
		
		AudioManager.audioManager.OnMenuLoad();	
        thumbs.RandomizeThumb();	
	}

	/// <summary>
	/// Until this runs, Update ignores the mouse, so clicks during the intro animation have no
	/// effect.
	/// </summary>
	void OnInitTweenComplete(){
		isUpdateInput = true;
	}
	
	void Update(){
		if(isUpdateInput){
			Update_Input();
		}
	}
	
	void Update_Input(){			
		if(Input.GetMouseButton(0)){
			
			Ray ray;
			RaycastHit hit;
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			Transform pickTransform = null;
			// The press raycast is capped at 1000 units, while the release raycast below has no
			// distance limit.
			if(Physics.Raycast (ray, out hit,1000)){
				pickTransform = hit.transform;
			}	

			if(Input.GetMouseButtonDown(0)){
				if(pickTransform){
					Debug.Log("update input in Game over scren" + pickTransform.name);
					selectButton = pickTransform;
					// The unpressed scale is saved so release or cancel restores it exactly
					// instead of compounding the 0.9 factor.
					selectButtonScale = selectButton.localScale;
					selectButton.localScale = selectButtonScale * 0.9f;
				}
			}
			else{
				// Dragging off the pressed object cancels it; moving back onto it does not
				// reselect, because selection happens only on the press frame.
				if(selectButton && selectButton != pickTransform){
					selectButton.localScale = selectButtonScale;
					selectButton = null;
				}								
			}
		}
		else if(Input.GetMouseButtonUp(0)){
			
			Ray ray;
			RaycastHit hit;
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			Transform pickTransform = null;
			if(Physics.Raycast (ray, out hit)){
				pickTransform = hit.transform;
			}		
				
			if(selectButton){
				if(selectButton == pickTransform){
					pickTransform.localScale = selectButtonScale;
					
					// Shared tween settings: half a second, in local space; Next adds an x target
					// of -20 and Play Again a y target of 15.
					Hashtable hashOpen = new Hashtable();
					hashOpen.Add("time", 0.5f);
					hashOpen.Add("islocal", true);
					
					if(pickTransform.name == "Next"){
						// Time scale is set back to 1 before leaving.
						Time.timeScale = 1.0f;
						isUpdateInput = false;
						AudioManager.audioManager.OnMenuLoad();
						CarScreen.carScreen.OnInit();
						hashOpen.Add("x", -20);
						iTween.MoveTo(gameObject, hashOpen);
					}
					else if(pickTransform.name == "Play Again"){
						Time.timeScale = 1.0f;
						isUpdateInput = false;
						hashOpen.Add("y", 15);
						// This screen passes true here, while the race results screen passes
						// false.
						GameManager.gameManager.InitialiseGame(true);
						iTween.MoveTo(gameObject, hashOpen);
					}
					else if(pickTransform.name == "More Games" || pickTransform.name == "Sponsor Logo" || pickTransform.name == "Thumb"){
						Application.OpenURL(GlobalClass.SponsorLink);
					}
				}
				else{
					selectButton.localScale = selectButtonScale;
				}
				selectButton = null;
			}			
		}
	}
}
