/*
 * Handles UI button presses: it switches scenes, pauses, resumes and restarts play, and sends a
 * remove-ads request through JCBridge. Most scene changes go through the loadTargetScene
 * coroutine. It plays the button sound, shows the loading overlay, waits part of the clip's
 * length, then loads a scene by name. Awake sets the static instance. The static isPressedable
 * flag, which Effects sets, decides whether the help scene may load. Time.timeScale is forced to 1
 * before several loads because a paused game leaves it near zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ButtonHandler : MonoBehaviour {
	public RawImage loadingImage;
	public RawImage nextLevelLoadingImage;
	public AudioClip buttonSound;
	private enum LoadScene
	{
		none,
		helpScene,
		firstScene,
		upgradeScene,
		areaScene,
		nextLevel,
		bikeSelectionScene
	}
	public static ButtonHandler instance;
	private int xVal;
	private AudioSource audio;
	private LoadScene loadScene;
	/// <summary>
	/// Highest level number that loadNextLevel can advance to; the nextLevel case clamps
	/// selectedLevel to it.
	/// </summary>
	private int MAX_LEVEL = 30;
	void Awake()
	{
		// Each Awake overwrites the static, so with several ButtonHandlers it points at whichever
		// woke last.
		instance = this;
		MAX_LEVEL = 30;
	}
	/// <summary>
	/// Effects clears this while the menu buttons slide in and sets it afterwards; only the
	/// helpScene branch reads it.
	/// </summary>
	public static bool isPressedable = false;
	// Use this for initialization
	void Start () {
		if(loadingImage!=null)
		{
			ActiveLoadingImage(false);
		}
		if(nextLevelLoadingImage!=null)
		{
			nextLevelLoadingImage.gameObject.SetActive(false);
		}
		audio = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {
	}

	public void onSelectBikeAfterDeath(){
	}

	public void LoadFirstScene(){
		// loadTargetScene waits with WaitForSeconds, which runs on scaled time, so the scale must
		// be back at 1 before the coroutine starts. Otherwise, after PauseTheGame's 0.000001, the
		// wait would barely advance.
		Time.timeScale = 1f;
		ActiveLoadingImage(true);
		StartCoroutine(loadTargetScene(LoadScene.firstScene));
	}

	public void loadUpgradeScene(){
		StartCoroutine(loadTargetScene(LoadScene.upgradeScene));
	}

	public void LoadHelpScene(){
		StartCoroutine(loadTargetScene(LoadScene.helpScene));
	}
	
	public void LoadAreaScene(){
		StartCoroutine(loadTargetScene(LoadScene.areaScene));
	}

	public void LoadBikeSelectionScene(){
		StartCoroutine(loadTargetScene(LoadScene.bikeSelectionScene));
	}
	
	public void loadNextLevel(){
		ScrollLevel.isComingFromAreaScene = true;
		StartCoroutine(loadTargetScene(LoadScene.nextLevel));
	}
	
	public void unlockNextLevel(){
		StartCoroutine(loadTargetScene(LoadScene.areaScene));
	}
	
	public void PauseTheGame(){
		playButtonSound();
		JCBridge.LaunchAdInterstitial();
		GamePlayUIManager.instance.PauseTheGame();
		// The scale is tiny rather than zero, so time still advances, but only by a millionth of
		// real time.
		Time.timeScale = 0.000001f;
	}
	
	public void LoadFirstSceneWithAlert(){
		playButtonSound();
		ActiveLoadingImage(true);
	}
	
	public void ResumeTheGame(){
		playButtonSound();
		GamePlayUIManager.instance.SetActiveGamePlayInterface(true);
		SoundManger.instance.EngineSound();
		Time.timeScale = 1f;
	}
	
	public void RestartGameNormal(){
		Time.timeScale = 1f;
		playButtonSound();
		GamePlayUIManager.instance.DisableResponseAlerts();
		ActiveLoadingImage(true);
		// Reloads the current scene at once, without the coroutine's sound delay.
		Application.LoadLevel(Application.loadedLevel);
	}

	IEnumerator resetTimeScaleAfterDelay(float tm){
		yield return new WaitForSeconds(tm);
		Time.timeScale = 1f;
	}
	
	public void AlertCancel(){
		playButtonSound();
		GamePlayUIManager.instance.DisableResponseAlerts();
	}
	
	public void AfterFinishedAlllevelStartNew(){
		playButtonSound();
		GamePlayUIManager.instance.DisableResponseAlerts();
	}
	
	void ActiveLoadingImage(bool status)
	{
		if(loadingImage!=null)
		{
			loadingImage.gameObject.SetActive(status);
		}
	}
	public void playButtonSound()
	{
		if(PlaySound.instance!=null){
			PlaySound.instance.playButtonSound();
		}
	}
	/// <summary>
	/// Example: with a 0.4 s buttonSound the load happens 0.3 s after the press, so the click is
	/// mostly heard before the scene changes.
	/// </summary>
	IEnumerator loadTargetScene(LoadScene scn)
	{
			if(PlaySound.instance!=null)
			{
				PlaySound.instance.playButtonSound();
			}
			
			ActiveLoadingImage(true);
			
			yield return new WaitForSeconds(buttonSound.length*0.75f);
			
			switch(scn)
			{
			case LoadScene.firstScene:
					Time.timeScale = 1f;
					Application.LoadLevel("FirstScene");
					break;
			case LoadScene.nextLevel:
					Time.timeScale = 1f;
					// Example: from level 30, selectedLevel becomes 31 and is clamped back to 30,
					// so BikeSelection opens for the last level again.
					ScrollLevel.selectedLevel++;
					if(ScrollLevel.selectedLevel>MAX_LEVEL)
					{
						ScrollLevel.selectedLevel = MAX_LEVEL;
					}
					Application.LoadLevel("BikeSelection");
					break;
			case LoadScene.areaScene:
					ActiveLoadingImage(true);
					Application.LoadLevel("AreaScene");
					break;
			case LoadScene.bikeSelectionScene:
					ActiveLoadingImage(true);
					Application.LoadLevel("BikeSelection");
					break;
			case LoadScene.helpScene:
					if(isPressedable){
						ActiveLoadingImage(true);
						Application.LoadLevel("HelpScene");
					}
					break;
			case LoadScene.upgradeScene:
					Time.timeScale = 1f;
					Application.LoadLevel("BikeSelection");
					break;
			}
	}
	
	public void onRemoveAds()
	{
		// A request is set only when none is pending and ads are not already removed; otherwise
		// only a message is printed.
		if(JCBridge.inAppRequest == 0 && JCBridge.isAdsRemovedVal==0)
		{
		JCBridge.inAppRequest=3;
		print("Sending in App Request...3 for removeAds");	
		}		
		else
		{
		print("Already ads Removed");	
		}
	}
}
