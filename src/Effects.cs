/*
 * Animates the menu's play, help and upgrade buttons in from off-screen when the scene starts.
 * Awake records each button's laid-out local position and pushes help past the right edge and play
 * and upgrade past the left. Start then runs moveButtons, which tweens them back one after another
 * with a swipe sound each. ButtonHandler.isPressedable stays false until the last slide finishes,
 * so the help scene cannot load mid-animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Effects : MonoBehaviour {

	public Image play;
	public Image help;
	public Image upgrade;

	RectTransform helpRectTransform;
	Vector3 helpActualPos;

	RectTransform playRectTransform;
	Vector3 playActualPos;

	RectTransform upgradeRectTransform;
	Vector3 upgradeActualPos;

	void Awake()
	{
		// Cleared before anything moves; ButtonHandler ignores the help scene load until
		// moveButtons sets the flag again.
		ButtonHandler.isPressedable = false;
		playRectTransform = play.GetComponent<RectTransform>();
		playActualPos = playRectTransform.localPosition;
		
		upgradeRectTransform = upgrade.GetComponent<RectTransform>();
		upgradeActualPos = upgradeRectTransform.localPosition;
		
		helpRectTransform = help.GetComponent<RectTransform>();
		helpActualPos= helpRectTransform.localPosition;
		// Example: with Screen.width 800 and a help button 200 wide, x becomes 400 + 200 = 600, a
		// full button width beyond half the screen.
		helpRectTransform.localPosition 	= new Vector3(Screen.width * .5f + helpRectTransform.sizeDelta.x, helpRectTransform.localPosition.y, helpRectTransform.localPosition.z);
		
		playRectTransform.localPosition 	= new Vector3(-Screen.width * .5f - playRectTransform.sizeDelta.x, playRectTransform.localPosition.y, playRectTransform.localPosition.z);
		
		upgradeRectTransform.localPosition 	= new Vector3(-Screen.width * .5f - upgradeRectTransform.sizeDelta.x, upgradeRectTransform.localPosition.y, upgradeRectTransform.localPosition.z);
	
		print(Application.platform);
	}


	// Use this for initialization
	void Start () {
		StartCoroutine(moveButtons());
	}
	
	/// <summary>
	/// Timeline: play starts at 0.25 s, help at 0.46 s and upgrade at 0.67 s, since each gap is 0.3
	/// × 0.7 = 0.21 s. The flag is set at 0.97 s, after upgrade's 0.3 s tween ends.
	/// </summary>
	IEnumerator moveButtons () {
		float dur = .3f;
		yield return new WaitForSeconds(.25f);
		if(PlaySound.instance != null) {
			PlaySound.instance.playSwipeSound();
		}
		iTween.MoveTo(playRectTransform.gameObject, iTween.Hash("position", playActualPos, "time", dur , "easeType", iTween.EaseType.easeOutSine, "isLocal", true));
		
		yield return new WaitForSeconds(dur * 0.7f);
		if(PlaySound.instance != null) {
			PlaySound.instance.playSwipeSound();
		}
		iTween.MoveTo(helpRectTransform.gameObject, iTween.Hash("position", helpActualPos, "time", dur , "easeType", iTween.EaseType.easeOutSine, "isLocal", true));
		
		yield return new WaitForSeconds(dur * 0.7f);
		if(PlaySound.instance != null) {
			PlaySound.instance.playSwipeSound();
		}
		iTween.MoveTo(upgradeRectTransform.gameObject, iTween.Hash("position", upgradeActualPos, "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true));
	
		yield return new WaitForSeconds(dur);
		ButtonHandler.isPressedable = true;
	}

	// Update is called once per frame
	void Update () {


	}
	void OnDisable()
	{
		// If the object is disabled before moveButtons finishes, this stops the flag from staying
		// false.
		ButtonHandler.isPressedable = true;
	}
}
