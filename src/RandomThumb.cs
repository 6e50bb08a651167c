/*
 * Activates one randomly chosen thumb and deactivates the rest; the int Range excludes
 * thumbs.Length.
 */
using UnityEngine;

public class RandomThumb : MonoBehaviour {

	public GameObject[] thumbs;

	public void RandomizeThumb(){
		int shown = Random.Range(0, thumbs.Length);
		for(int i = 0; i < thumbs.Length; i++)
			thumbs[i].SetActive(i == shown);
	}
}
