/*
 * Switches the one AudioSource between menu and gameplay music, reached through the static
 * instance Awake assigns.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public AudioClip menuMusic;
	public AudioClip gamePlayMusic;

	private AudioSource music;

	public static AudioManager audioManager;

	void Awake(){
		audioManager = this;
		music = GetComponent<AudioSource>();
	}

	public void OnMenuLoad(){
		PlayBG(menuMusic);
	}

	public void OnGamePlayLoad(){
		PlayBG(gamePlayMusic);
	}

	void PlayBG(AudioClip clip){
		music.clip = clip;
		// Volume is set before Play, so a muted game starts the new clip silent.
		PlayMuteBG();
		music.Play();
	}

	public void PlayMuteBG(){
		music.volume = GlobalClass.SoundVolume;
	}
}
