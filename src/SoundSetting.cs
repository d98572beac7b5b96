/*
 * Switches the menu between its main buttons and a sound settings group, and flips a static sound
 * flag that an ON/OFF label displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSetting : MonoBehaviour {
	public Image play;
	public Image upgrade;
	public Image help;
	
	public Transform soundsGroup;
	public Text onText;
	
	/// <summary>
	/// Static, so the choice outlives scene loads, and Awake restores the label from it.
	/// </summary>
	public static bool isSoundOn = true;
	Text txt;
	void Awake(){
		txt = onText.GetComponent<Text>();
		soundsGroup.gameObject.SetActive(false);
		if(isSoundOn){
			txt.text = "ON";
		}else{
			txt.text ="OFF";
		}
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void settingSound(){
		setButtons(false);
		
	}
	
	/// <summary>
	/// True shows the main buttons and this object's Image and hides soundsGroup; false does the
	/// reverse.
	/// </summary>
	void setButtons(bool status){
		play.gameObject.SetActive(status);
		upgrade.gameObject.SetActive(status);
		help.gameObject.SetActive(status);	
		transform.GetComponent<Image>().enabled=status;
		soundsGroup.gameObject.SetActive(!status);
	}
	
	public void backToPlay(){
		if(PlaySound.instance != null ){
			PlaySound.instance.playButtonSound();
		}
		setButtons(true);
	}
	
	/// <summary>
	/// Flips the flag and updates the label to match.
	/// </summary>
	public void setSound(){
		isSoundOn = !isSoundOn;
		print(isSoundOn);
		if(isSoundOn){
			txt.text = "ON";
		}else{
			txt.text ="OFF";
		}
		
	}
}
