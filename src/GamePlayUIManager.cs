/*
 * Runs the in-level HUD and menus of a bike game. Awake takes the current level from ScrollLevel,
 * or from the digits in the loaded scene name. It then decides whether the help screen shows, and
 * keeps or resets score and coins depending on BikeController.crashed. Update rewrites the score
 * and coin labels only when they change, adds to timeTaken while isGameStart is set, and, in
 * button mode, eases BikeController.instance.inputXValue toward the direction set by SetLeft or
 * SetRight. The win and loss methods share the static WIN_STATUS guard, so the stored coin total
 * grows once per result until SetActiveGamePlayInterface(true) clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayUIManager : MonoBehaviour
{

	public Image helpScreen;
	/// <summary>
	/// Index 1 is shown when the "Buttons" preference is 1 and index 0 otherwise, so the array
	/// needs at least two sprites.
	/// </summary>
	public Sprite[] helpScreenTextures;
	public Transform loadingBg;
	public Transform blackBg;
	public Transform gameplayInterface;
	public Transform pauseMenu;
	public Transform gameWinMenu;
	public Transform gameLooseMenu;
	public Transform leftFrame;
	public Transform rightFrame;
	/// <summary>
	/// Chooses in openDoor whether the frames slide sideways (true) or vertically (false).
	/// </summary>
	public bool isFrameHorizontal = true;
	public Text resumeText; 
	public Text scoreText;
	public Text levelText;
	public Text coinText ;

	/// <summary>
	/// Assigned in Awake, so the most recently awakened manager is the one other code reaches.
	/// </summary>
	public static GamePlayUIManager instance;
	public static int score=0;
	/// <summary>
	/// These per-level arrays are read at selectedLevel-1, so level 1 uses element 0 and each
	/// playable level needs an entry.
	/// </summary>
	public int[] MIN_SCORE_PER_LEVEL;
	public int[] COINS_PER_LEVEL;
	public float[] BEATTIME_PER_LEVEL;
	static int bonus=0;
	int STAR_CONSTANT_VAL;
	/// <summary>
	/// Last values written to the labels; setLabels compares against them to skip rewriting
	/// unchanged text.
	/// </summary>
	public static int prevScore=0;
	public static int prevCoins=0;
	public static int coinsCollected=0;
	int selectedLevel;
	public static bool isGameStart;
	public bool isRepositionedBike = false;
	public Vector3 newBikePos;

	public static int totalCoinscollected=0;

	public static float timeTaken = 0;

	/// <summary>
	/// 0 while no result is shown, 1 once a win or loss panel has opened; it blocks a second result
	/// from adding coins again.
	/// </summary>
	public static int WIN_STATUS=0;

	/// <summary>
	/// Steering state from the on-screen buttons: 1 right, -1 left, 0 released.
	/// </summary>
	int steerFlag=0;

	public Transform buttons;


	void Awake ()
	{
		instance = this;
		WIN_STATUS=0;
		totalCoinscollected=0;
		timeTaken=0;

		STAR_CONSTANT_VAL=500;

		// Arriving from the area scene keeps the HUD hidden and the timer stopped until
		// startGameAfterDelay or the help screen starts play.
		if (ScrollLevel.isComingFromAreaScene) 
		{
			SetActiveGamePlayInterface (false);
			isGameStart = false;

			levelText.text = "Level " + ScrollLevel.selectedLevel;
			selectedLevel = ScrollLevel.selectedLevel;
		} 
		else 
		{
			string levelName = Application.loadedLevelName;
			string lName = string.Empty;
			int levelValue = 0;

			// Every digit in the scene name is joined, so "Level12" gives 12 and a name without
			// digits leaves levelValue at 0, making the later index selectedLevel-1 equal -1.
			for(int i=0;i<levelName.Length;i++)
			{
				if(char.IsDigit(levelName[i]))
				{
					lName +=levelName[i];
				}
			}
			if(lName.Length>0)
			{
				levelValue = int.Parse(lName);
			}
			
			levelText.text = "Level " + levelValue;

			isGameStart = true;
			SetActiveGamePlayInterface (true);
			selectedLevel = levelValue;
		}

		// Only level 1 ever shows the help screen; other levels hide it here.
		if(selectedLevel!=1)
		{
			helpScreen.gameObject.SetActive(false);
			if(!ScrollLevel.isComingFromAreaScene)
				SetActiveGamePlayInterface(true);
		}
		else if(BikeController.crashed)
		{
			// After a crash on level 1, coming from the area scene shows the help screen again and
			// clears the crash flag; otherwise play resumes at once.
			if(ScrollLevel.isComingFromAreaScene)
			{
				int buttonChoice = PlayerPrefs.GetInt("Buttons");

				helpScreen.sprite = buttonChoice == 1 ? helpScreenTextures[1] : helpScreenTextures[0];
				helpScreen.gameObject.SetActive(true);
				SetActiveGamePlayInterface(false);
				isGameStart = false;

				BikeController.crashed = false;
			}
			else
			{
				helpScreen.gameObject.SetActive(false);
				SetActiveGamePlayInterface(true);
				isGameStart = true;
			}
		}
		else
		{
			int buttonChoice = PlayerPrefs.GetInt("Buttons");
			
			helpScreen.sprite = buttonChoice == 1 ? helpScreenTextures[1] : helpScreenTextures[0];
			
			SetActiveGamePlayInterface(false);
			helpScreen.gameObject.SetActive(true);
			isGameStart = false;
		}

		// A crash keeps the previous score and coins so a retry continues from them; a fresh start
		// zeroes both.
		if(!BikeController.crashed)
		{
			score = 0;
			coinsCollected = 0;
		}

		// Written directly because setLabels only updates when the value differs from prevCoins.
		coinText.text = "" + coinsCollected+"/"+COINS_PER_LEVEL[selectedLevel-1];

		scoreText.text = "Stunt Score :"+score;

	}

	void Start ()
	{
		resumeText.enabled = false;

		openDoor ();

		pauseMenuPosition = pauseMenu.position;

		// From the area scene the engine sound starts later in the delay coroutine instead.
		if(!ScrollLevel.isComingFromAreaScene)
			SoundManger.instance.EngineSound ();

		// Preference value 1 hides the accelerate buttons and turns off accelButtons, which also
		// stops Update from driving inputXValue.
		if(PlayerPrefs.GetInt("Buttons")==1)
		{
			BikeSelection.accelButtons=false;
			buttons.gameObject.SetActive(false);
		}
		else
		{
			BikeSelection.accelButtons=true;
			buttons.gameObject.SetActive(true);
		}


	
	}

	Vector3 alertNewScale;
	Vector3 newTargetPosition;
	Vector3 pauseMenuPosition;

	void Update ()
	{
		setLabels ();

		if(isGameStart)
			timeTaken += Time.deltaTime;

				
		// At 60 fps Time.deltaTime*60 is about 1, so holding right adds 0.135 per frame and
		// reaches the clamp of 1 on the 8th frame (7 steps give 0.945). On release the value moves
		// back by 0.1 per frame and is clamped so it never crosses 0.
		if(BikeSelection.accelButtons)
		{
			
			if (steerFlag == 1) {
				BikeController.instance.right = true;
				BikeController.instance.left = false;
				BikeController.instance.leftORright = true;
				if (BikeController.instance.inputXValue < 1) {
					BikeController.instance.inputXValue += 0.135f * Time.deltaTime * 60;
					if (BikeController.instance.inputXValue > 1) {
						BikeController.instance.inputXValue = 1;
					}
				}
			} else if (steerFlag == -1) {
				BikeController.instance.right = false;
				BikeController.instance.left = true;
				BikeController.instance.leftORright = true;
				if (BikeController.instance.inputXValue > -1) {
					BikeController.instance.inputXValue -= 0.135f * Time.deltaTime * 60;
				}
				if (BikeController.instance.inputXValue < -1) {
					BikeController.instance.inputXValue = -1;
				}
			
			} else {
				BikeController.instance.leftORright = false;
				if (BikeController.instance.inputXValue > 0) {
					BikeController.instance.inputXValue -= 0.1f * Time.deltaTime * 60;
					if (BikeController.instance.inputXValue < 0) {
						BikeController.instance.inputXValue = 0;
					}
				}
				        
				else if (BikeController.instance.inputXValue < 0) {
					BikeController.instance.inputXValue += 0.1f * Time.deltaTime * 60;
					if (BikeController.instance.inputXValue > 0) {
						BikeController.instance.inputXValue = 0;
					}
				}
			}
		}
	}

	public void DisableResponseAlerts ()
	{
		blackBg.gameObject.SetActive (false);
		loadingBg.gameObject.SetActive (false);
	}

	public void startGameAfterDelay (float dur)
	{
		StartCoroutine (delay (dur));
	}

	IEnumerator delay (float dur)
	{
		// The extra 0.1 s makes play start just after the given duration.
		yield return new WaitForSeconds (dur + .1f);
		
		// Level 1 is left stopped here so the help screen can start it through
		// setDeactiveHelpScreen.
		if(selectedLevel!=1)
		{
			isGameStart = true;
			SetActiveGamePlayInterface (true);
			
		}
		SoundManger.instance.EngineSound ();
		
	}

	
	/// <summary>
	/// Shows the pause panel over the black background, stops the timer and pauses the engine
	/// sound.
	/// </summary>
	public void PauseTheGame ()
	{
		if(PlaySound.instance!=null )
		{
			PlaySound.instance.playButtonSound();
		}
			blackBg.gameObject.SetActive(true);
			
			gameplayInterface.gameObject.SetActive(false);
			pauseMenu.gameObject.SetActive(true);
			gameWinMenu.gameObject.SetActive(false);
			gameLooseMenu.gameObject.SetActive(false);

		isGameStart = false;

		SoundManger.instance.PauseEngineSound();
	}

	public void ShowGameLost()
	{
		if(WIN_STATUS==0)
		{

			WIN_STATUS=1;

			// Coins from this play are added to the stored "totalCoins" only while WIN_STATUS is
			// still 0.
			PlayerPrefs.SetInt("totalCoins",PlayerPrefs.GetInt("totalCoins")+totalCoinscollected);

			
			blackBg.gameObject.SetActive(true);
			gameLooseMenu.gameObject.SetActive(true);
			
			gameplayInterface.gameObject.SetActive(false);
			pauseMenu.gameObject.SetActive(false);
			gameWinMenu.gameObject.SetActive(false);

			


			isGameStart = false;

		}
	}
			
	public void ShowGameWinALertWithStar (int gotstars)
	{

		if(WIN_STATUS==0)
		{
			WIN_STATUS=1;

			PlayerPrefs.SetInt("totalCoins",PlayerPrefs.GetInt("totalCoins")+totalCoinscollected);

			bool isMinScore = false, isCoinsCollected = false, isBeatTime = false;

			// Each star is judged separately. With a COINS_PER_LEVEL entry of 50, any 40 or more
			// coins earn the coin star. Time is compared against timeTaken, which grows only while
			// isGameStart is true, so paused time does not count.
			if (score >= MIN_SCORE_PER_LEVEL [selectedLevel - 1])
				isMinScore = true;

			if (coinsCollected >= COINS_PER_LEVEL [selectedLevel - 1]-10)
				isCoinsCollected = true;

			if (timeTaken <= BEATTIME_PER_LEVEL [selectedLevel - 1])
				isBeatTime = true;

			blackBg.gameObject.SetActive(true);
			gameWinMenu.gameObject.SetActive(true);
			gameWinMenu.GetComponent<GameOver>().setString("You Win !","");
			gameWinMenu.GetComponent<GameOver>().setScore();
			gameWinMenu.GetComponent<GameOver>().setStars(isMinScore, isCoinsCollected, isBeatTime);



			// Unlocks the next level by raising a negative stored value for key "level"+(n+1) to
			// 0; n comes from ScrollLevel.selectedLevel rather than the local selectedLevel.
			int val = PlayerPrefs.GetInt ("level" + (ScrollLevel.selectedLevel + 1));
			if (val < 0) {
				PlayerPrefs.SetInt ("level" + (ScrollLevel.selectedLevel + 1), 0);
			}
			
			gameplayInterface.gameObject.SetActive(false);
			pauseMenu.gameObject.SetActive(false);
			gameLooseMenu.gameObject.SetActive(false);

			isGameStart = false;
		}
	}


	/// <summary>
	/// Same result flow as ShowGameWinALertWithStar, plus a log line of the level minimum and the
	/// score.
	/// </summary>
	public void ShowGameWinALert ()
	{

		if(WIN_STATUS==0)
		{
			WIN_STATUS=1;

			PlayerPrefs.SetInt("totalCoins",PlayerPrefs.GetInt("totalCoins")+totalCoinscollected);

			bool isMinScore = false, isCoinsCollected = false, isBeatTime = false;

			MonoBehaviour.print ("*****lvlScore "+MIN_SCORE_PER_LEVEL[selectedLevel-1]+" scored"+score);

			if (score >= MIN_SCORE_PER_LEVEL [selectedLevel - 1])
				isMinScore = true;

			if (coinsCollected >= COINS_PER_LEVEL [selectedLevel - 1]-10)
				isCoinsCollected = true;

			if (timeTaken <= BEATTIME_PER_LEVEL [selectedLevel - 1])
				isBeatTime = true;

			blackBg.gameObject.SetActive(true);
			gameWinMenu.gameObject.SetActive(true);
			gameWinMenu.GetComponent<GameOver>().setString("You Win !","");
			gameWinMenu.GetComponent<GameOver>().setScore();
			gameWinMenu.GetComponent<GameOver>().setStars(isMinScore, isCoinsCollected, isBeatTime);



			int val = PlayerPrefs.GetInt ("level" + (ScrollLevel.selectedLevel + 1));
			if (val < 0) {
				PlayerPrefs.SetInt ("level" + (ScrollLevel.selectedLevel + 1), 0);
			}
			
			gameplayInterface.gameObject.SetActive(false);
			pauseMenu.gameObject.SetActive(false);
			gameLooseMenu.gameObject.SetActive(false);

			isGameStart = false;
		}
	}

	//function to set activeness of GamePlay Interface
	public void SetActiveGamePlayInterface (bool status)
	{
		// All overlay panels are hidden whatever the status, and passing true also rearms
		// WIN_STATUS so a later result can be shown.
		blackBg.gameObject.SetActive(false);
		gameplayInterface.gameObject.SetActive(status);
		pauseMenu.gameObject.SetActive(false);
		gameWinMenu.gameObject.SetActive(false);
		gameLooseMenu.gameObject.SetActive(false);
		isGameStart = status; 
		if(status)
			WIN_STATUS=0;
	}

	public void restartFromCheckPoint ()
	{
		if(PlaySound.instance!=null)
		{
			PlaySound.instance.playButtonSound();
			MonoBehaviour.print("PlaySound");
		}
		// Order matters: the ragdoll is hidden and the HUD re-enabled before GameManager spawns a
		// new bike, and the coroutine then sets isGameStart after about 0.7 s.
		BikeController.instance.characterRagdoll.SetActive (false);
		SetActiveGamePlayInterface (true);
		GameManager.instance.GenrateNewBike ();
		SoundManger.instance.EngineSound ();
		StartCoroutine (WaitToRegenerateBike ());
	}

	IEnumerator WaitToRegenerateBike ()
	{
		float t = 0;
		// Counts frame time rather than using WaitForSeconds, yielding once per frame until at
		// least 0.7 s has passed.
		while (t < 0.7f) {
			t += Time.deltaTime;
			yield return 0;
		}
		if(selectedLevel!=1)
		{
			isGameStart = true;
		}
	}

	public void closeDoor ()
	{
		// Each frame's running tween is stopped first so the new half-second move to screen centre
		// is not fought by an earlier one.
		iTween.Stop (leftFrame.gameObject);
		iTween.MoveTo (leftFrame.gameObject, iTween.Hash ("position", new Vector3 (Screen.width / 2f, Screen.height / 2f, 0), "time", .5f, "easetype", iTween.EaseType.easeInSine));
		iTween.Stop (rightFrame.gameObject);
		iTween.MoveTo (rightFrame.gameObject, iTween.Hash ("position", new Vector3 (Screen.width / 2f, Screen.height / 2f, 0), "time", .5f, "easetype", iTween.EaseType.easeInSine));
	}

	public void openDoor ()
	{
		if (isFrameHorizontal) {
			iTween.Stop (leftFrame.gameObject);
			// Frames move one full screen width (or height) away from this object's position,
			// taking them off screen in opposite directions.
			iTween.MoveTo (leftFrame.gameObject, iTween.Hash ("position", new Vector3 (transform.position.x - Screen.width, transform.position.y, transform.position.z), "time", .5f, "easetype", iTween.EaseType.easeInSine));
			iTween.Stop (rightFrame.gameObject);
			iTween.MoveTo (rightFrame.gameObject, iTween.Hash ("position", new Vector3 (transform.position.x + Screen.width, transform.position.y, transform.position.z), "time", .5f, "easetype", iTween.EaseType.easeInSine));
		} else {
			iTween.Stop (leftFrame.gameObject);
			iTween.MoveTo (leftFrame.gameObject, iTween.Hash ("position", new Vector3 (transform.position.x, transform.position.y + Screen.height, transform.position.z), "time", .5f, "easetype", iTween.EaseType.easeInSine));
			iTween.Stop (rightFrame.gameObject);
			iTween.MoveTo (rightFrame.gameObject, iTween.Hash ("position", new Vector3 (transform.position.x, transform.position.y - Screen.height, transform.position.z), "time", .5f, "easetype", iTween.EaseType.easeInSine));
		}
	}
	void setLabels ()
	{
		if (score != prevScore) {
			scoreText.text = "Stunt Score :"+score;
			prevScore = score;
		}

		
		if (coinsCollected != prevCoins) {
			coinText.text = "" + coinsCollected+"/"+COINS_PER_LEVEL[selectedLevel-1];
			prevCoins = coinsCollected;
		}
		
	}

	public void setDeactiveHelpScreen()
	{
		helpScreen.gameObject.SetActive(false);
		// Starting play here also sets isGameStart, which is how level 1 begins after its help
		// screen.
		SetActiveGamePlayInterface (true);
	}

	public void setAccelerate(bool status)
	{
		BikeController.instance.accelerate = status;
	}

	public void setBrake(bool status)
	{
		BikeController.instance.brake = status;
	}

	public void SetRight(bool status)
	{

		// Releasing either button zeroes steerFlag even if the other one is still held.
		if(status){

			steerFlag=1;
		}else{

			steerFlag=0;
		}
		MonoBehaviour.print ("right");
	}
	
	public void SetLeft(bool status)
	{
		
		if(status){

			steerFlag=-1;
		}else{

			steerFlag =0;
		}
		MonoBehaviour.print ("Left");
	}

}
