/*
 * Turns this object's Camera on or off for other code, through the static set in Awake.
 */
using UnityEngine;

public class MiniMapCamera : MonoBehaviour {

	public static MiniMapCamera miniMapCamera;

	void Awake(){
		miniMapCamera = this;
	}

	public void EnableCamera(){
		GetComponent<Camera>().enabled = true;
	}

	public void DisableCamera(){
		GetComponent<Camera>().enabled = false;
	}
}
