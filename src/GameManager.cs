/*
 * Controls game flow through the shared GlobalClass flags. InitialiseGame sets the mode, lap 1 and
 * a running but not yet started game, then shows the help screen. GameOver stops the game, hides
 * the HUD, builds a ScoreObject from the player car and passes it to the race or time-trial
 * game-over screen.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager gameManager;

	void Awake(){
		gameManager = this;
	}

	public void InitialiseGame(bool isInfinite){
		GlobalClass.playMode = isInfinite ? GlobalClass.GameMode.Time_Trial : GlobalClass.GameMode.Race;
		GlobalClass.currentLap = 1;
		GlobalClass.isRaceStarted = false;
		GlobalClass.isGameRunning = true;
		HelpLoadingScreen.helpLoadingScreen.ShowHelpScreen(true);
	}

	public void PositionCarsAndTrack(){
		if(GlobalClass.playMode == GlobalClass.GameMode.Race)
			CarManager.carManager.PositionCars();
		else
			InfiniteGameplayManager.infiniteGameplayManager.PositionCar();
	}

	public void OnEndGame(){
		GlobalClass.isGameRunning = false;
		GlobalClass.isRaceStarted = false;
	}

	public void GameOver(){
		OnEndGame();
		GameplayScreen.gamePlayScreen.HideGamePlayScreen();

		ScoreObject scoreObj = new ScoreObject();
		scoreObj.coinsCollected = PlayerCar.playerCar.coins;
		// Health runs from 0 to 1, so 0.75 health gives a bonus of 750.
		scoreObj.healthBonus = Mathf.FloorToInt(PlayerCar.playerCar.health * 1000);

		if(GlobalClass.playMode == GlobalClass.GameMode.Race){
			CarManager.carManager.SetCarSounds(false);
			scoreObj.placementBonus = CarManager.carManager.GetPlacementBonus();
			GameOverSreen.gameOverScreen.OnInit(scoreObj);
		}
		else{
			InfiniteGameplayManager.infiniteGameplayManager.SetCarSounds(false);
			scoreObj.distCovered = InfiniteGameplayManager.infiniteGameplayManager.GetDistCovered();
			GameOverInfinite.gameOverInfinite.OnInit(scoreObj);
		}
	}
}
