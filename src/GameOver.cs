/*
 * setStars fills in the level's targets and writes any new bests to PlayerPrefs under keys ending
 * in the level number. It then stars the level and loops forever, switching the result lines
 * between current and best. setString types the heading and starts a description blink that never
 * stops. setScore counts up the saved coin total. Target arrays on GamePlayUIManager are read at
 * selectedLevel - 1, so levels are numbered from 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// End-of-level screen. It shows the level targets, saves new bests and shows new records, and
/// awards stars from the bests. It then switches between current and best results.
/// </summary>
public class GameOver : MonoBehaviour 
{
	public RawImage[] emptyStarsArray;
	public RawImage[] filledStarsArray;
	public Text txt_StuntScore;
	public Text txt_CoinsCollected;
	public Text txt_BeatTime;
	public Text txt_BestStuntScore;
	public Text txt_BestCoinsCollected;
	public Text txt_BestBeatTime;
	public Image[] buttonsArray;
	public Text headingLabel;
	public Text totalCoins;
	public Text descriptionLabel;
	
	public AudioClip tickSound;
	public AudioClip hitSound;
	
	public Transform bestTimeBadge;
	
	string headingStr;
	string descriptionStr;
	bool notExecuted;
	/// <summary>
	/// Holds the starting scale, so blinkDescriptionLabel's tween back to it changes nothing
	/// visible and only acts as a 0.55 s timer.
	/// </summary>
	Vector3 actualScale;
	public Image newRecordScore,newRecordCoins,newRecordTime;
	// Use this for initialization
	void Start () 
	{
		newRecordScore.gameObject.SetActive(false);
		newRecordCoins.gameObject.SetActive(false);
		newRecordTime.gameObject.SetActive(false);
		
		txt_BestStuntScore.text="";
		txt_BestCoinsCollected.text="";
		txt_BestBeatTime.text="";
		
		notExecuted =true;
		actualScale = transform.localScale;
		
		// isStars is set true just before the test, so every filled star starts hidden and only
		// setStarsWithEffect reveals it.
		ScrollLevel.isStars=true;
		if(ScrollLevel.isStars)
		{
			for(int i=0;i<filledStarsArray.Length;i++)
			{
				filledStarsArray[i].gameObject.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void setString(string heading, string description)
	{
		headingStr="";
		descriptionStr="";
		headingLabel.GetComponent<Text>().text ="";
		descriptionLabel.GetComponent<Text>().text ="";
		headingStr = heading;
		descriptionStr = description;
		StartCoroutine(typeTheText());
	}

	public void setStars(bool star_1, bool star_2, bool star_3)
	{
		StartCoroutine(setStarsWithEffect(star_1,star_2,star_3));
	}

	IEnumerator setStarsWithEffect(bool star_1, bool star_2, bool star_3)
	{
		txt_StuntScore.text = "Stunt Score \n"+GamePlayUIManager.instance.MIN_SCORE_PER_LEVEL [ScrollLevel.selectedLevel-1];
		
		// The coin target shown is 10 below the table entry; the star check below uses the same
		// offset.
		txt_CoinsCollected.text = "Collect Coins \n"+(GamePlayUIManager.instance.COINS_PER_LEVEL [ScrollLevel.selectedLevel-1]-10);
		
		float beatTime =GamePlayUIManager.instance.BEATTIME_PER_LEVEL [ScrollLevel.selectedLevel-1];
		
		// The cast binds before the division, so it is integer division. Example: 125.5 s gives
		// min 2 and sec 5.5, shown as "02:5.500"; minutes get a leading zero below 10, seconds
		// never do.
		int min = (int)beatTime/60;
		float sec = beatTime %60;

		if(min>=10)
		{
			txt_BeatTime.text = "Beat Time \n"+min+":"+string.Format("{0:F3}", sec);
		}
		else
		{
			txt_BeatTime.text = "Beat Time \n"+"0"+min+":" +string.Format("{0:F3}", sec);
		}

		// The delays stagger the record pop-ups. With all three records they are 0.1, 1 and 2 s.
		// With only coins and time they are 0.2 and 1 s. With only time it is 0.3 s.
		float delay = 0;
		if(GamePlayUIManager.score > PlayerPrefs.GetInt("BestStuntScore_"+ScrollLevel.selectedLevel))
		{
			PlayerPrefs.SetInt("BestStuntScore_"+ScrollLevel.selectedLevel,GamePlayUIManager.score);
			delay =0.1f;
			StartCoroutine(ShowRecord(1,delay));

		}

		if(GamePlayUIManager.coinsCollected> PlayerPrefs.GetInt("BestCoinsCollected_"+ScrollLevel.selectedLevel))
		{
			PlayerPrefs.SetInt("BestCoinsCollected_"+ScrollLevel.selectedLevel,GamePlayUIManager.coinsCollected);
			delay= delay==0? 0.2f : 1;
			StartCoroutine(ShowRecord(2,delay));
		}

		// PlayerPrefs returns 0 for a missing key, so 0 marks a level with no saved time, and the
		// current time is stored whatever it is. After that, only a lower time replaces it.
		if(PlayerPrefs.GetFloat("BestTimeTaken_"+ScrollLevel.selectedLevel)==0)
		{
			delay= delay==0? 0.3f : (delay == 0.1f || delay == 0.2f )? 1 : 2;
			PlayerPrefs.SetFloat("BestTimeTaken_"+ScrollLevel.selectedLevel,GamePlayUIManager.timeTaken);
			StartCoroutine(ShowRecord(3,delay));
		}
		else if(GamePlayUIManager.timeTaken< PlayerPrefs.GetFloat("BestTimeTaken_"+ScrollLevel.selectedLevel))
		{
			PlayerPrefs.SetFloat("BestTimeTaken_"+ScrollLevel.selectedLevel,GamePlayUIManager.timeTaken);
			delay= delay==0? 0.3f : (delay == 0.1f || delay == 0.2f )? 1 : 2;
			StartCoroutine(ShowRecord(3,delay));

		}

		/******Evaluate Stars******/
		int stars =0;

		// Stars come from the saved bests, which this run's records have just joined.
		if(PlayerPrefs.GetInt("BestStuntScore_"+ScrollLevel.selectedLevel) >= GamePlayUIManager.instance.MIN_SCORE_PER_LEVEL[ScrollLevel.selectedLevel-1]){
			// A star is set when its saved best meets the target, whatever was passed in, and the
			// count is saved as the level's star total.
			star_1=true;
			stars++;
		}
		if(PlayerPrefs.GetInt("BestCoinsCollected_"+ScrollLevel.selectedLevel) >= GamePlayUIManager.instance.COINS_PER_LEVEL[ScrollLevel.selectedLevel-1]-10){
			star_2=true;
			stars++;
		}
		if( PlayerPrefs.GetFloat("BestTimeTaken_"+ScrollLevel.selectedLevel) <= GamePlayUIManager.instance.BEATTIME_PER_LEVEL[ScrollLevel.selectedLevel-1]){
			star_3=true;
			stars++;
		}
		/******End Evaluation******/

		PlayerPrefs.SetInt("level"+ScrollLevel.selectedLevel, stars);
		ScrollLevel.isStars =true;

		if(ScrollLevel.isStars)
		{
			float dur = .25f;
			// Each earned star pops to 1.8 over 0.25 s, plays its sound, and settles to 1 over
			// another 0.25 s. Stars appear one after another, about 0.5 s each.
			if(star_1)
			{
				yield return new WaitForSeconds(0.00001f);
				filledStarsArray[0].gameObject.SetActive(true);
				Vector3 zoomScale = new Vector3(1.8f,1.8f,1.8f);
				iTween.ScaleTo(filledStarsArray[0].gameObject, iTween.Hash("scale", zoomScale, "time", dur, "easeType", iTween.EaseType.easeInSine,  "isLocal", true));
				
				yield return new WaitForSeconds(dur + 0.001f);
				if(PlaySound.instance != null) {
					PlaySound.instance.playStar1Sound();
				}
				iTween.ScaleTo(filledStarsArray[0].gameObject, iTween.Hash( "scale", new Vector3(1f, 1f, 1f), "time", dur, "easeType", iTween.EaseType.easeOutSine,  "isLocal", true));
				yield return new WaitForSeconds(dur + 0.001f);
			}


			if(star_2)
			{
				yield return new WaitForSeconds(0.00001f);
				filledStarsArray[1].gameObject.SetActive(true);
				Vector3 zoomScale = new Vector3(1.8f,1.8f,1.8f);
				iTween.ScaleTo(filledStarsArray[1].gameObject, iTween.Hash("scale", zoomScale, "time", dur, "easeType", iTween.EaseType.easeInSine, "isLocal", true));
				yield return new WaitForSeconds(dur + 0.001f);
				if(PlaySound.instance != null) {
					PlaySound.instance.playStar2Sound();
				}
				iTween.ScaleTo(filledStarsArray[1].gameObject, iTween.Hash( "scale", new Vector3(1f, 1f, 1f), "time", dur, "easeType", iTween.EaseType.easeOutSine,  "isLocal", true));
				yield return new WaitForSeconds(dur + 0.001f);
			}

			if(star_3)
			{
				yield return new WaitForSeconds(0.00001f);
				filledStarsArray[2].gameObject.SetActive(true);
				Vector3 zoomScale = new Vector3(1.8f,1.8f,1.8f);
				iTween.ScaleTo(filledStarsArray[2].gameObject, iTween.Hash("scale", zoomScale, "time", dur, "easeType", iTween.EaseType.easeInSine, "isLocal", true));
				yield return new WaitForSeconds(dur + 0.001f);
				if(PlaySound.instance != null) {
					PlaySound.instance.playStar3Sound();
				}
				iTween.ScaleTo(filledStarsArray[2].gameObject, iTween.Hash( "scale", new Vector3(1f, 1f, 1f), "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true));
				yield return new WaitForSeconds(dur + 0.001f);
			}
		}

		int count =0;

		// Each pass blanks the three lines for 0.25 s and shows them for 1.5 s, so they switch
		// every 1.75 s. Odd passes show this run and even passes show the saved bests. Unity stops
		// the loop only when the coroutine's object is disabled or destroyed.
		while(true){
			txt_BestStuntScore.text="";
			txt_BestCoinsCollected.text="";
			txt_BestBeatTime.text="";
			count++;
			
			yield return new WaitForSeconds(0.25f);
			
			if(count%2 !=0){
				min = (int)GamePlayUIManager.timeTaken/60;
				sec = GamePlayUIManager.timeTaken %60;
				txt_BestStuntScore.text = "Current Stunt Score : "+GamePlayUIManager.score;
				txt_BestCoinsCollected.text = "Current Coins : "+GamePlayUIManager.coinsCollected;
				if(min>=10)
				{
					txt_BestBeatTime.text = "Current Time : "+min+":"+string.Format("{0:F3}", sec);
				}
				else
				{
					txt_BestBeatTime.text = "Current Time : "+"0"+min+":" +string.Format("{0:F3}", sec);
				}
			}else{
				min = (int)PlayerPrefs.GetFloat("BestTimeTaken_"+ScrollLevel.selectedLevel)/60;
				sec = PlayerPrefs.GetFloat("BestTimeTaken_"+ScrollLevel.selectedLevel) %60;
				txt_BestStuntScore.text = "Best Stunt Score : "+PlayerPrefs.GetInt("BestStuntScore_"+ScrollLevel.selectedLevel);
				txt_BestCoinsCollected.text = "Best Coins : "+PlayerPrefs.GetInt("BestCoinsCollected_"+ScrollLevel.selectedLevel);
				if(min>=10)
				{
					txt_BestBeatTime.text = "Best Time : "+min+":"+string.Format("{0:F3}", sec);
				}
				else
				{
					txt_BestBeatTime.text = "Best Time : "+"0"+min+":" +string.Format("{0:F3}", sec);
				}
			}
			yield return new WaitForSeconds(1.5f);
		}
	}

	IEnumerator FadeIn(Image img)
	{
		// Alpha starts from 0 whatever the image had and rises by a sixth every 0.1 s until the
		// image's alpha reaches 1.
		float alpha = 0;
		while(img.color.a <1f)
		{
			alpha +=(0.16666666666f);
			Color newColor = new Color(img.color.r,img.color.g,img.color.b,alpha);
			img.color = newColor;
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void setScore()
	{
		StartCoroutine(typeScore());
	}
	
	IEnumerator typeScore()
	{
		int score = PlayerPrefs.GetInt("totalCoins");
		// Step size grows with the total: below 500 it is 5, above 5000 it is 200, otherwise 50.
		// Example: 1234 counts 0, 50, … 1200.
		int val = score<500? 5 : score>5000? 200:50;
		
		for (int i = 0; i <= score; i+=val) 
		{
			totalCoins.text =""+i;
			yield return new WaitForSeconds(0.00001f);
		}
		
		// The loop can stop short of the total (1200 for 1234), so the exact value is written
		// last. With a total of 0 it shows just 0.
		totalCoins.text =""+score;
	}

	/// <summary>
	/// val 1, 2 and 3 pick the score, coins and time badge; any other value only waits. The text
	/// reads the best values that setStarsWithEffect saved before starting this coroutine.
	/// </summary>
	IEnumerator ShowRecord(int val, float delay)
	{
		yield return new WaitForSeconds(delay);
		float dur = .5f;

		if(val ==1)
		{
			newRecordScore.transform.GetChild(0).gameObject.GetComponent<Text>().text = "New Score Record\n"+ PlayerPrefs.GetInt("BestStuntScore_"+ScrollLevel.selectedLevel);
			
			newRecordScore.gameObject.SetActive(true);
			newRecordScore.GetComponent<RectTransform>().localScale =new Vector3(0f,0f,0f);
			
			Vector3 zoomScale = new Vector3(1.8f,1.8f,1.8f);
			
			// The badge grows from zero to 1.8 over 0.5 s, then shrinks to 1; the sound plays as
			// the shrink begins.
			iTween.ScaleTo(newRecordScore.gameObject, iTween.Hash("scale", zoomScale, "time", dur, "easeType", iTween.EaseType.easeInSine, "isLocal", true));
			
			yield return new WaitForSeconds(dur+0.001f);
			iTween.ScaleTo(newRecordScore.gameObject, iTween.Hash( "scale", new Vector3(1f,1f,1f), "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true));
			
			if(PlaySound.instance != null) {
				PlaySound.instance.playNewRecordSound();
			}
		}else if(val == 2)
		{
			newRecordCoins.transform.GetChild(0).gameObject.GetComponent<Text>().text = "New Coins Record\n"+ PlayerPrefs.GetInt("BestCoinsCollected_"+ScrollLevel.selectedLevel);
			
			newRecordCoins.GetComponent<RectTransform>().localScale =new Vector3(0f,0f,0f);
			
			Vector3 zoomScale = new Vector3(1.8f,1.8f,1.8f);
			newRecordCoins.gameObject.SetActive(true);
			
			iTween.ScaleTo(newRecordCoins.gameObject, iTween.Hash("scale", zoomScale, "time", dur, "easeType", iTween.EaseType.easeInSine, "isLocal", true));
			
			yield return new WaitForSeconds(dur+0.001f);
			iTween.ScaleTo(newRecordCoins.gameObject, iTween.Hash( "scale", new Vector3(1f,1f,1f), "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true));
			
			if(PlaySound.instance != null) {
				PlaySound.instance.playNewRecordSound();
			}

		}else if(val == 3)
		{
			
			int min = (int)PlayerPrefs.GetFloat("BestTimeTaken_"+ScrollLevel.selectedLevel)/60;
			float sec = PlayerPrefs.GetFloat("BestTimeTaken_"+ScrollLevel.selectedLevel) %60;
			
			newRecordTime.gameObject.SetActive(true);
			newRecordTime.GetComponent<RectTransform>().localScale =new Vector3(0f,0f,0f);
			
			if(min>=10)
			{
				newRecordTime.transform.GetChild(0).gameObject.GetComponent<Text>().text = "New Time Record\n"+ min +":"+string.Format("{0:F3}", sec);
			}
			else
			{
				newRecordTime.transform.GetChild(0).gameObject.GetComponent<Text>().text = "New Time Record\n"+ "0"+min+":" +string.Format("{0:F3}", sec);
			}			
			
			Vector3 zoomScale = new Vector3(1.8f,1.8f,1.8f);
			
			iTween.ScaleTo(newRecordTime.gameObject, iTween.Hash("scale", zoomScale, "time", dur, "easeType", iTween.EaseType.easeInSine, "isLocal", true));
			
			yield return new WaitForSeconds(dur+0.001f);
			iTween.ScaleTo(newRecordTime.gameObject, iTween.Hash( "scale", new Vector3(1f,1f,1f), "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true));
			
			if(PlaySound.instance != null) {
				PlaySound.instance.playNewRecordSound();
			}

		}



	}

	void resetAll(){
		headingStr="";
		descriptionStr="";
		headingLabel.GetComponent<Text>().text ="";
		descriptionLabel.GetComponent<Text>().text ="";
	}
	
	IEnumerator typeTheText()
	{
		JCBridge.LaunchAdInterstitial();
		// Reveals the heading one more character every 0.15 s; a 4-letter heading takes 0.6 s
		// before blinking starts.
		for (int i = 0; i < headingStr.Length; i++) 
		{
			headingLabel.GetComponent<Text>().text = headingStr.Substring(0,i+1);
			yield return new WaitForSeconds(0.15f);
		}
		
			blinkDescriptionLabel();
	}
	
	void blinkDescriptionLabel()
	{
		descriptionLabel.GetComponent<Text>().text = descriptionStr;
		
		// Toggles the label on each call, so it flashes on and off every 0.55 s.
		if(descriptionLabel.gameObject.activeSelf)
		{
			descriptionLabel.gameObject.SetActive(false);
		}
		else if(!descriptionLabel.gameObject.activeSelf)
		{
			descriptionLabel.gameObject.SetActive(true);
		}
		
		// iTween calls this method again by name when the scale tween ends, so the blink keeps
		// going until the object is disabled or destroyed.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", actualScale, "time", .55, "oncomplete", "blinkDescriptionLabel", "oncompletetarget", gameObject));
		
	}
}
