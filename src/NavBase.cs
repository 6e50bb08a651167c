/*
 * Adds frame time to lapTime and speed times frame time to progress, only while the race has
 * started.
 */
using UnityEngine;

public class NavBase : MonoBehaviour {

	public float lapTime;
	public float progress;
	public float speed;

	void Update(){
		if(GlobalClass.isRaceStarted){
			lapTime += Time.deltaTime;
			progress += speed * Time.deltaTime;
		}
	}
}
