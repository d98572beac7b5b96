/*
 * Holds the game's audio sources and plays them for game events through the static instance set in
 * Awake. Each method except PauseEngineSound acts only while SoundSetting.isSoundOn is true.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour {

	public static SoundManger instance;
	public AudioSource engineSound, crackSound, crowdSound, hitSound, coinSound, starsSound, checkPointSound , tireLandSound;
	
	void Awake () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void EngineSound () {
		
		if (SoundSetting.isSoundOn) {
			engineSound.Play ();
		}
	}

	public void GameOverSound () {

		if (SoundSetting.isSoundOn) {
			crackSound.Play ();
			crowdSound.Play ();
			hitSound.Play ();
			engineSound.Stop ();
		}
	}

	public void CoinSound () {

		if (SoundSetting.isSoundOn) {
			coinSound.Play ();
		}
	}

	public void StarSound () {

		if (SoundSetting.isSoundOn) {
			starsSound.Play ();
			engineSound.Stop();
		
		}
	}

	public void StopEngineSound () {

		if (SoundSetting.isSoundOn) {
			// With sound off this call does nothing, even if the engine source is playing.
			engineSound.Stop ();
			
		}
	}

	public void PlayCheckPointSound () {

		if (SoundSetting.isSoundOn) {
			checkPointSound.Play ();
		}
	}

	public void PlayTireLandSound () {

		if (SoundSetting.isSoundOn) {
		
			tireLandSound.Play ();
		}
		// Logs on every call, even with sound off.
		Debug.Log ("PlayTireLandSound");
	}

	public void PauseEngineSound () {

		// Pauses whatever the sound setting is.
		engineSound.Pause ();
	}
}
