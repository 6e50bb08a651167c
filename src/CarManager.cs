/*
 * Clears the previous AI cars, resets the player and spawns one AI car per entry of aiSpeeds. It
 * ranks the player by comparing progress and turns every car's engine sound on or off. During a
 * started race it refreshes the on-screen position each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarManager : MonoBehaviour {

	public TrackPiece currentTrack;
	public float[] aiSpeeds = {25, 30, 35};
	public AudioClip engineSound;

	private List<NavBase> aiCars = new List<NavBase>();

	public static CarManager carManager;

	void Awake(){
		carManager = this;
	}

	public void PositionCars(){
		DestroyCars();
		PlayerCar.playerCar.ResetCar();
		foreach(float speed in aiSpeeds){
			NavBase car = new GameObject("AI Car").AddComponent<NavBase>();
			car.speed = speed;
			car.gameObject.AddComponent<AudioSource>().clip = engineSound;
			aiCars.Add(car);
		}
		SetCarSounds(GlobalClass.SoundVolume == 1);
	}

	void Update(){
		if(GlobalClass.isRaceStarted && GlobalClass.playMode == GlobalClass.GameMode.Race)
			GameplayScreen.gamePlayScreen.PosTextbox.text = GetPlayerPosition().ToString();
	}

	public int GetPlayerPosition(){
		int position = 1;
		foreach(NavBase car in aiCars){
			// Only strictly greater progress counts, so a tie leaves the player ahead.
			if(car.progress > PlayerCar.playerCar.navBase.progress)
				position++;
		}
		return position;
	}

	public int GetPlacementBonus(){
		// With three AI cars, first place gives (3+2-1)*1000 = 4000 and fourth gives 1000.
		return (aiCars.Count + 2 - GetPlayerPosition()) * 1000;
	}

	public void SetCarSounds(bool isOn){
		// Copied, so adding the player car leaves aiCars unchanged.
		List<NavBase> cars = new List<NavBase>(aiCars);
		cars.Add(PlayerCar.playerCar.navBase);
		foreach(NavBase car in cars){
			if(isOn)
				car.GetComponent<AudioSource>().Play();
			else
				car.GetComponent<AudioSource>().Stop();
		}
	}

	public void DestroyCars(){
		foreach(NavBase car in aiCars)
			Destroy(car.gameObject);
		aiCars.Clear();
	}

	public TrackPiece GetCurrentTrackPiece(){
		return currentTrack;
	}
}
