/*
 * Counts 3, 2, 1, GO one second apart by rescheduling ShowCount with Invoke. At GO it sets
 * isRaceStarted and tells the gameplay screen. One further call, at count -1, hides the text and
 * stops the rescheduling.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {

	private TextMesh countText;
	private int count;

	public static CountDown countDownTimer;

	void Awake(){
		countDownTimer = this;
		countText = GetComponent<TextMesh>();
	}

	public void InitializeCountDown(){
		count = 3;
		ShowCount();
	}

	void ShowCount(){
		renderer.enabled = count >= 0;
		if(count > 0){
			countText.text = count.ToString();
		}
		else if(count == 0){
			countText.text = "GO";
			GlobalClass.isRaceStarted = true;
			GameplayScreen.gamePlayScreen.CountDownOver();
		}
		if(count-- >= 0)
			Invoke("ShowCount", 1.0f);
	}
}
