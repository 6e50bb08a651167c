/*
 * Runs the time trial. A reset sets the clock to startTime and the first checkpoint one
 * checkPointDist ahead. Each frame of a started trial shows the distance, adds checkPointBonus
 * seconds for a passed checkpoint, counts the clock down and ends the game at zero.
 */
using UnityEngine;

public class InfiniteGameplayManager : MonoBehaviour {

	public float startTime = 60;
	public float checkPointDist = 1000;
	public int checkPointBonus = 10;

	public float timeLeft;
	private float nextCheckPoint;

	public static InfiniteGameplayManager infiniteGameplayManager;

	void Awake(){
		infiniteGameplayManager = this;
	}

	public void PositionCar(){
		PlayerCar.playerCar.ResetCar();
		timeLeft = startTime;
		nextCheckPoint = checkPointDist;
		SetCarSounds(GlobalClass.SoundVolume == 1);
	}

	void Update(){
		if(!GlobalClass.isRaceStarted || GlobalClass.playMode != GlobalClass.GameMode.Time_Trial)
			return;

		float progress = PlayerCar.playerCar.navBase.progress;
		GameplayScreen.gamePlayScreen.UpdateDist(Mathf.FloorToInt(progress / 10));
		// At most one checkpoint is credited per frame; with 1000 and 10, reaching progress 1000
		// adds 10 s and moves the next checkpoint to 2000.
		if(progress >= nextCheckPoint){
			nextCheckPoint += checkPointDist;
			timeLeft += checkPointBonus;
			GameplayScreen.gamePlayScreen.PlayerCarCheckPoint(checkPointBonus);
		}

		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0){
			timeLeft = 0;
			GameManager.gameManager.GameOver();
		}
	}

	public int GetDistCovered(){
		return Mathf.FloorToInt(PlayerCar.playerCar.navBase.progress / 10) * 10;
	}

	public void SetCarSounds(bool isOn){
		if(isOn)
			PlayerCar.playerCar.GetComponent<AudioSource>().Play();
		else
			PlayerCar.playerCar.GetComponent<AudioSource>().Stop();
	}
}
