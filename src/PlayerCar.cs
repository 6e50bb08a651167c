/*
 * The player's car. Each frame after the race starts, it sets NavBase.speed, charges and fires
 * nitro, and in race mode counts laps from NavBase.progress; ResetCar zeroes everything for a new
 * game. Nitro charges for nitroChargeTime seconds, is fired with N, and then holds 1.5 times top
 * speed for nitroTime seconds.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {

	public float[] topSpeeds = {40, 44, 48, 52, 56};
	public float acceleration = 10;
	public float nitroChargeTime = 10;
	public float nitroTime = 2;

	public NavBase navBase;
	public float health;
	public int coins;

	private float nitroCharge;
	private bool isNitroReady;
	private float nitroLeft;

	public static PlayerCar playerCar;

	void Awake(){
		playerCar = this;
		navBase = GetComponent<NavBase>();
	}

	public void ResetCar(){
		navBase.lapTime = 0;
		navBase.progress = 0;
		navBase.speed = 0;
		health = 1;
		coins = 0;
		nitroCharge = 0;
		nitroLeft = 0;
		isNitroReady = false;
		GameplayScreen.gamePlayScreen.OnHealthBarLerp(health);
	}

	void Update(){
		if(!GlobalClass.isRaceStarted)
			return;

		float topSpeed = topSpeeds[GlobalClass.selectedCar];
		nitroLeft -= Time.deltaTime;
		if(nitroLeft > 0)
			navBase.speed = topSpeed * 1.5f;
		else
			navBase.speed = Mathf.MoveTowards(navBase.speed, Input.GetKey(KeyCode.UpArrow) ? topSpeed : 0, acceleration * Time.deltaTime);
		GameplayScreen.gamePlayScreen.UpdateSpeedoMeter(navBase.speed);

		nitroCharge += Time.deltaTime;
		if(!isNitroReady && nitroCharge >= nitroChargeTime){
			isNitroReady = true;
			GameplayScreen.gamePlayScreen.OnNitroReady();
		}
		if(isNitroReady && Input.GetKeyDown(KeyCode.N)){
			isNitroReady = false;
			nitroCharge = 0;
			nitroLeft = nitroTime;
			GameplayScreen.gamePlayScreen.OnNitroUse();
		}

		// Lap n ends at n times lapLength. With 400, laps end at 400, 800 and 1200, and crossing
		// 1200 makes currentLap 4, which ends the game.
		if(GlobalClass.playMode == GlobalClass.GameMode.Race && navBase.progress >= GlobalClass.currentLap * CarManager.carManager.GetCurrentTrackPiece().lapLength){
			GlobalClass.currentLap++;
			GameplayScreen.gamePlayScreen.PlayerCarLapUp();
			if(GlobalClass.currentLap > 3)
				GameManager.gameManager.GameOver();
		}
	}

	// the host's physics: the car hit something
	void OnCollisionEnter(){
		// In quarters, health goes 1, 0.75, 0.5, 0.25, 0 and stays at 0.
		if(health > 0)
			health -= 0.25f;
		GameplayScreen.gamePlayScreen.OnHealthBarLerp(health);
	}

	// the host's physics: the car went through a coin
	void OnTriggerEnter(){
		coins++;
	}
}
