/*
 * Drives the in-game HUD: lap or countdown timer, lap and checkpoint pop-ups, distance, speed,
 * health bar and nitro icon. Update handles the M mute key while the game runs and refreshes the
 * timer once the race has started, then, only while the game is running, handles pause and the
 * help screen. The other public methods are entry points for other game objects, which push values
 * into the text meshes. InitialiseGame resets the HUD for a new run, chooses the race or
 * time-trial widgets and starts the countdown.
 */
using UnityEngine;

public class GameplayScreen : MonoBehaviour {
	
	private Transform trans;
	
	private bool isLoadingComplete;
	
	private SimpleBlinker healthBarBlinker;
	private SimpleBlinker healthBarBorderBlinker;
	private SimpleBlinker timeBlinker;

    public GameObject nitroIcon;
	
	public GameObject raceSpecific;
	public GameObject timeTrialSpecific;

    public Renderer weaponTutorial;
    private bool isFirstTime = true;

    private bool isWeaponTutSet;
	
	public UIProgressBar healthBar;
	
	public TextMesh LapTextbox;	
	public TextMesh LapUpTimeTextBox;
	public TextMesh LapTimerTextbox;
	public TextMesh PosTextbox;
	public TextMesh speedometer;
	public TextMesh distTextBox;

    /// <summary>
    /// Static handle assigned in Awake for other scripts.
    /// </summary>
    public static GameplayScreen gamePlayScreen;
	
	void Awake(){
		gamePlayScreen = this;
		trans = transform;
		healthBarBlinker = healthBar.GetComponent<SimpleBlinker>();
		// The border blinker sits on the health bar's parent object.
		healthBarBorderBlinker = healthBar.transform.parent.GetComponent<SimpleBlinker>();
		timeBlinker = LapTimerTextbox.GetComponent<SimpleBlinker>();
	}
	
	void Update(){
	    // Mute toggles SoundVolume between 1 and 0; any value other than 1 counts as muted and is
	    // switched to 1.
	    if(GlobalClass.isGameRunning && Input.GetKeyDown(KeyCode.M)){
	        if(GlobalClass.SoundVolume == 1){
	            GlobalClass.SoundVolume = 0;
				// Race mode routes car sounds through CarManager; every other mode goes to
				// InfiniteGameplayManager.
				if(GlobalClass.playMode == GlobalClass.GameMode.Race){
					CarManager.carManager.SetCarSounds(false);
				}
				else{
					InfiniteGameplayManager.infiniteGameplayManager.SetCarSounds(false);
				}	            
	        }
	        else{
	            GlobalClass.SoundVolume = 1;
				if(GlobalClass.playMode == GlobalClass.GameMode.Race){
					CarManager.carManager.SetCarSounds(true);
				}
				else{
					InfiniteGameplayManager.infiniteGameplayManager.SetCarSounds(true);
				}	     
	        }

			AudioManager.audioManager.PlayMuteBG();
		}
		
		// This block runs before the isGameRunning check, so the timer text is still refreshed
		// while the game is paused.
		if(GlobalClass.isRaceStarted){
			
			System.TimeSpan t;
			
			// Race shows the player's elapsed lap time; other modes show the time left, blinking
			// under 10 seconds.
			if(GlobalClass.playMode == GlobalClass.GameMode.Race)
				t = System.TimeSpan.FromSeconds(PlayerCar.playerCar.navBase.lapTime);
			else{
				t = System.TimeSpan.FromSeconds(InfiniteGameplayManager.infiniteGameplayManager.timeLeft);
				
				if(InfiniteGameplayManager.infiniteGameplayManager.timeLeft < 10)
					timeBlinker.EnableBlinker();
				else
					timeBlinker.DisableBlinker();
			}
				
			// Only minutes and seconds are shown: 75.4 s gives "01:15", and 3725 s gives "02:05"
			// because TimeSpan.Minutes drops whole hours.
			LapTimerTextbox.text= string.Format("{0:00}:{1:00}",t.Minutes,t.Seconds);
		}

		if(!GlobalClass.isGameRunning)
			return;

        // Only entering pause is handled here; once isGameRunning is false, Update returns above
        // and these keys are ignored.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
        {
            if (!GlobalClass.isPause)
            {                
                HideGamePlayScreen();
                GlobalClass.isPause = true;
                GlobalClass.isGameRunning = false;
                // A time scale of 0 freezes time-based updates, including pending Invoke calls
                // such as HideLapTimer.
                Time.timeScale = 0;
                PauseScreen.pauseScreen.OnInit();
            }
        }
		
		
		if(!HelpLoadingScreen.helpLoadingScreen.isScreenActive){
			if(Input.GetKeyDown(KeyCode.H)){			
				HelpLoadingScreen.helpLoadingScreen.ShowHelpScreen(false);
			}
		}
		else{
			// Space closes help only after OnLoadingComplete has been called.
			if(Input.GetKeyDown(KeyCode.Space) && isLoadingComplete){			
				HelpLoadingScreen.helpLoadingScreen.HideHelpScreen();
			}
		}
	}
	
	public void OnLoadingComplete(){
		isLoadingComplete = true;
	}
	
	public void HideGamePlayScreen(){
		// Hidden by moving it up to y 15 rather than deactivating it, so it keeps receiving
		// Update.
		trans.localPosition = new Vector3(0, 15, 0);
		
		if(GlobalClass.playMode == GlobalClass.GameMode.Race)
			MiniMapCamera.miniMapCamera.DisableCamera();
	}
	
	public void ShowGameplayScreen(){
		trans.localPosition = new Vector3(0, 0, 0);
		if(GlobalClass.playMode == GlobalClass.GameMode.Race)
			MiniMapCamera.miniMapCamera.EnableCamera();
	}
	
	public void InitialiseGame(){
        // Hides the nitro icon and any tutorial still showing from an earlier run.
        OnNitroUse();
		LapTextbox.text = "1";
		PosTextbox.text = "4";
		distTextBox.text = "0";
		LapUpTimeTextBox.gameObject.SetActive(false);
		// The timer text stays hidden until CountDownOver re-enables it.
		LapTimerTextbox.renderer.enabled = false;
		AudioManager.audioManager.OnGamePlayLoad();
		
		timeBlinker.DisableBlinker();
		healthBarBlinker.DisableBlinker();
		healthBarBorderBlinker.DisableBlinker();
		
		if(GlobalClass.playMode == GlobalClass.GameMode.Race){
			raceSpecific.SetActive(true);
			timeTrialSpecific.SetActive(false);
		}
		else{
			raceSpecific.SetActive(false);
			timeTrialSpecific.SetActive(true);
		}
		       
		CountDown.countDownTimer.InitializeCountDown();
	}


	public void PlayerCarLapUp(){
	    Debug.Log(GlobalClass.currentLap);
	    // Lap 1 is skipped, so the first line crossing neither shows a time nor records a lap.
	    if(GlobalClass.currentLap == 1)
	        return;
	 
		LapTextbox.text = GlobalClass.currentLap.ToString();
		LapUpTimeTextBox.gameObject.SetActive(true);
		
		System.TimeSpan t = System.TimeSpan.FromSeconds(PlayerCar.playerCar.navBase.lapTime);
		LapUpTimeTextBox.text = string.Format("{0:00} : {1:00}",t.Minutes,t.Seconds);	
		
		// The lap time is recorded before it is reset to 0; swapping these lines would record 0.
		CarManager.carManager.GetCurrentTrackPiece().SetFastestLapTime(PlayerCar.playerCar.navBase.lapTime);
		PlayerCar.playerCar.navBase.lapTime = 0;
		// The pop-up hides after 2 seconds of scaled time.
		Invoke("HideLapTimer",2.0f);	
	}

    public void PlayerCarCheckPoint(int timeBonus)
	{
		LapUpTimeTextBox.gameObject.SetActive(true);
		
		System.TimeSpan t = System.TimeSpan.FromSeconds(timeBonus);
		LapUpTimeTextBox.text = "+" + string.Format("{0:00} : {1:00}",t.Minutes,t.Seconds);		
		Invoke("HideLapTimer",2.0f);	
	}

    public void UpdateDist(int dist)
    {
        // Shown value is ten times the input: 7 displays "70".
        distTextBox.text = (dist * 10).ToString();
    }

	public void UpdateSpeedoMeter(float speed){
		// Example: speed 30.5 times 2.9 is 88.45, floored to 88.
		speedometer.text = Mathf.FloorToInt(speed * 2.9f).ToString();
	}
	
	void HideLapTimer(){
		LapUpTimeTextBox.gameObject.SetActive(false);
	}
	
	public void CountDownOver(){
		LapTimerTextbox.renderer.enabled = true;
	}

	public void OnHealthBarLerp(float health){
		healthBar.Percentage = health;
		
		// Blinkers switch on below 0.2 and are only switched off again in InitialiseGame, even if
		// health recovers.
		if(health < 0.2f){
			healthBarBlinker.EnableBlinker();
            healthBarBorderBlinker.EnableBlinker();
		}
	}

    public void OnNitroReady()
    {
        nitroIcon.SetActive(true);
        
        // The weapon tutorial shows only on the first nitro-ready call in this instance's life;
        // isWeaponTutSet lets OnNitroUse hide it once.
        if (isFirstTime){
            weaponTutorial.enabled = true;
            isFirstTime = false;
            isWeaponTutSet = true;
        }
    }

    public void OnNitroUse()
    {
        nitroIcon.SetActive(false);
        
        if(isWeaponTutSet){
            isWeaponTutSet = false;
            weaponTutorial.enabled = false;
        }
    }
}
