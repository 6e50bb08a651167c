/*
 * Shows a help panel that also serves as the loading screen. For initial loading it fills a
 * simulated progress bar at normal time scale and schedules car and track placement; otherwise it
 * freezes time and shows the press-space prompt. Showing pauses the game, hides the gameplay
 * screen and slides the panel to local y 0. Hiding starts the game if loading was pending,
 * unpauses, restores the gameplay screen and slides the panel to y 15.
 */
using UnityEngine;
using System.Collections;

public class HelpLoadingScreen : MonoBehaviour {
	
    private bool isInitLoading;
	public bool isScreenActive;	
	
	public GameObject pressSpaceGo;
	public GameObject loadingBarGo;
	
	public UIProgressBar loadingBar;
	
	public static HelpLoadingScreen helpLoadingScreen;
	
	void Start(){
		helpLoadingScreen = this;
	}
	
	void Update(){
	}
	
	public void ShowHelpScreen(bool isLoading){
		
		isInitLoading = isLoading;
		if(isInitLoading)
		{
			loadingBarGo.SetActive(true);
			// Invoke counts scaled time, so the placement fires after 1.5 seconds only because
			// timeScale is set back to 1 in this branch.
			Invoke("PositionCarsAndTrack",1.5f);
			loadingBar.Percentage = 0;
			StartCoroutine(LoadingProgress());
			pressSpaceGo.SetActive(false);	
			Time.timeScale = 1.0f;
		}
		else{
			pressSpaceGo.SetActive(true);
			Time.timeScale = 0.0f;
		}	
		
		GlobalClass.isPause = true;
		GameplayScreen.gamePlayScreen.HideGamePlayScreen();
			
		isScreenActive = true;	

        Hashtable hashOpen = new Hashtable();
		hashOpen.Add("time", 0.5f);
		hashOpen.Add("islocal", true);
		// Lets the slide finish even when the panel opens with timeScale at 0.
		hashOpen.Add("ignoretimescale", true);
		hashOpen.Add("y", 0);
		iTween.MoveTo(gameObject, hashOpen);
	}
	
	IEnumerator LoadingProgress(){
		while(loadingBar.Percentage < 1.0f){
			float percent = loadingBar.Percentage;
			// Each frame adds 0.05 to 1 percent of the bar, so filling takes roughly 100 to 2000
			// frames before the prompt replaces the bar.
			percent += Random.Range(0.0005f, 0.01f);
			loadingBar.Percentage = percent;			
			yield return null;
		}
		OnLoadingComplete();
	}
	
	public void HideHelpScreen(){
		
		if(isInitLoading){
			GameplayScreen.gamePlayScreen.InitialiseGame();
			isInitLoading = false;			
		}
		GlobalClass.isPause = false;
		Time.timeScale = 1.0f;			
		isScreenActive = false;	
		
		GameplayScreen.gamePlayScreen.ShowGameplayScreen();	
		
		Hashtable hashOpen = new Hashtable();
		hashOpen.Add("time",0.01f);
		hashOpen.Add("islocal", true);
		hashOpen.Add("ignoretimescale", true);
		hashOpen.Add("y", 15);		
		iTween.MoveTo(gameObject, hashOpen);
	}
	
	void OnLoadingComplete(){
		GameplayScreen.gamePlayScreen.OnLoadingComplete();
		loadingBarGo.SetActive(false);
		pressSpaceGo.SetActive(true);
	}
	
	void PositionCarsAndTrack(){
		GameManager.gameManager.PositionCarsAndTrack();
	}
}
