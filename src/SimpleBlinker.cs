/*
 * While blinking, toggles this object's renderer every blinkTime seconds. DisableBlinker forces
 * the renderer on only if it was blinking, so an object that never blinked keeps its state.
 */
using UnityEngine;

public class SimpleBlinker : MonoBehaviour {

	public float blinkTime = 0.25f;

	private bool isBlinking;
	private float timer;

	void Update(){
		if(!isBlinking)
			return;
		timer += Time.deltaTime;
		if(timer >= blinkTime){
			timer = 0;
			renderer.enabled = !renderer.enabled;
		}
	}

	public void EnableBlinker(){
		isBlinking = true;
	}

	public void DisableBlinker(){
		if(isBlinking)
			renderer.enabled = true;
		isBlinking = false;
	}
}
