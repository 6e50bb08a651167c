/*
 * Keeps the lowest lap time seen, treating 0 as no record yet.
 */
using UnityEngine;

public class TrackPiece : MonoBehaviour {

	public float lapLength = 400;
	public float fastestLapTime;

	public void SetFastestLapTime(float lapTime){
		if(fastestLapTime == 0 || lapTime < fastestLapTime)
			fastestLapTime = lapTime;
	}
}
