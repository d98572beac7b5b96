/*
 * Runs a vehicle picker that shows one entry of bikeModels at a time, slides between neighbours
 * with iTween, and unlocks entries with coins or by setting a store request. Ownership is kept in
 * the 1-based PlayerPrefs keys BikeStatus_N, the balance in totalCoins and the control mode in
 * Buttons. count is the index being browsed, and each arrow press copies it into the static
 * selectedItem, which Start reads back so the screen reopens on the last choice. isButtonPressed
 * blocks further arrow presses until a slide coroutine ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BikeSelection : MonoBehaviour 
{
	public Transform notEnoughCoinsAlert;
	public Text txt_totalCoins;
	public Transform selectBike;
	public Transform buyBike;
	public Transform buyBikeWithCoins;
	public RawImage loading;
	/// <summary>
	/// Index into bikeModels of the model on screen; the arrow handlers keep it between 0 and
	/// bikeModels.Length-1.
	/// </summary>
	private int count;
	/// <summary>
	/// True while a slide coroutine runs; both arrow handlers ignore clicks until it clears.
	/// </summary>
	private bool isButtonPressed=false;
	public Transform[] bikeModels;
	public RawImage rightButton;
	public RawImage leftButton;
	private Transform currentImgRT;
	private Transform targetImgRT;
	/// <summary>
	/// Local x of -15 and 15 (set in Start), where models enter from or leave to during a slide.
	/// </summary>
	private float leftXPos; 
	private float rightXPos; 
	/// <summary>
	/// Static, so it keeps its value across scene loads in the same session; Start restores count
	/// from it.
	/// </summary>
	public static int selectedItem;
	public static BikeSelection instance=null;
	int[] bikePrice;
	Transform alertChild;

	public Transform touchTiltButton;
	/// <summary>
	/// True means touch controls, false means tilt; mirrors PlayerPrefs Buttons 0 or 1.
	/// </summary>
	public static bool accelButtons=true;

	/// <summary>
	/// Set to 3 in Start: indices 1 to 3 are bought with coins, higher indices go to the store
	/// request, and bikePrice is sized by it.
	/// </summary>
	public static int BIKE_UNLOCK_WITHCOINS;
	/// <summary>
	/// Resting local position of the first model; each slide ends at its x.
	/// </summary>
	Vector3 actualPosition;

	void Awake()
	{
		instance=this;
		// Passing false only reads the saved mode and sets the label, without flipping it.
		ButtonClickTouchTilt(false);
	}

	void Start () 
	{	
		// Must be assigned before bikePrice is created with it as the length.
		BIKE_UNLOCK_WITHCOINS=3;
		notEnoughCoinsAlert.gameObject.SetActive(false);
		// Its children 0 and 1 are the title and body texts that onSelectedBike fills in.
		alertChild=notEnoughCoinsAlert.transform.GetChild(0);
		bikePrice=new int[BIKE_UNLOCK_WITHCOINS];
		// bikePrice[i-1] is the coin cost of vehicle index i, for example index 2 costs 1200.
		bikePrice[0]=600;
		bikePrice[1]=1200;
		bikePrice[2]=1800;
		leftXPos=-15f;
		rightXPos=15f;
		actualPosition =bikeModels[0].localPosition;

		// GetInt returns 0 for a missing key, so on first launch every BikeStatus_1..N is cleared,
		// only index 0 is marked owned, and flagNew=1 keeps this from running again.
		if(PlayerPrefs.GetInt("flagNew")==0)
		{
			for (int i = 1; i <=bikeModels.Length; i++) {
					PlayerPrefs.SetInt("BikeStatus_"+i,0);
			}
			PlayerPrefs.SetInt("BikeStatus_1",1);
			PlayerPrefs.SetInt("flagNew",1);
		}

		count=selectedItem;

		// Only the model at selectedItem stays active, and its owned flag picks one of three
		// action buttons; for example, index 2 not owned shows buyBikeWithCoins.
		for (int i = 0; i < bikeModels.Length; i++) 
		{
			if(i==selectedItem)
			{
				bikeModels[i].gameObject.SetActive(true);

				if(PlayerPrefs.GetInt("BikeStatus_"+(selectedItem+1))!=0)
				{
						selectBike.gameObject.SetActive(true);
						buyBikeWithCoins.gameObject.SetActive(false);
						buyBike.gameObject.SetActive(false);
				}
				else
				{
					// The choice between buying with coins and the store purchase must use the
					// same limit, BIKE_UNLOCK_WITHCOINS, as onSelectedBike.
					if(selectedItem<=BIKE_UNLOCK_WITHCOINS)
					{
							selectBike.gameObject.SetActive(false);
							buyBikeWithCoins.gameObject.SetActive(true);
							buyBike.gameObject.SetActive(false);
					}
					else
					{
							selectBike.gameObject.SetActive(false);
							buyBikeWithCoins.gameObject.SetActive(false);
							buyBike.gameObject.SetActive(true);
					}
				}
			}
			else
			{
				bikeModels[i].gameObject.SetActive(false);
			}
		}
		txt_totalCoins.text=""+PlayerPrefs.GetInt("totalCoins");
	}

	void Update()
	{
		// Runs every frame, so the price label follows selectedItem after each arrow press.
		if(selectedItem>0 && selectedItem<=BIKE_UNLOCK_WITHCOINS)
		{
			// selectedItem 1 to 3 maps to bikePrice[0..2]; index 0 is free so no price label.
			buyBikeWithCoins.GetChild(0).GetComponent<Text>().text ="Buy "+bikePrice[selectedItem-1]+"";
		}

		// The left arrow hides at index 0 and the right arrow hides at the last index; with 5
		// models, count 4 hides the right arrow and count 3 shows it. activeSelf checks make
		// SetActive run only on a change.
		if (count <= 0 && leftButton.gameObject.activeSelf) 
		{
			leftButton.gameObject.SetActive (false);
		}
		else if (count >= 1 && !leftButton.gameObject.activeSelf) 
		{
				leftButton.gameObject.SetActive (true);
		}
		if (count >= 0 && count <= (bikeModels.Length - 2) && !(rightButton.gameObject.activeSelf)) 
		{
				rightButton.gameObject.SetActive (true);
		}
		else if (count >= bikeModels.Length - 1 && (rightButton.gameObject.activeSelf)) 
		{
				rightButton.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Swaps the select and store buttons as a pair and leaves buyBikeWithCoins as it is.
	/// </summary>
	public void showSelectButton(bool toggle)
	{
		print("ShowSelectButton "+toggle);
		selectBike.gameObject.SetActive(toggle);
		buyBike.gameObject.SetActive(!toggle);
	}
	/// <summary>
	/// Acts on count. An owned model loads the scene "level"+ScrollLevel.selectedLevel; an unowned
	/// one up to the coin limit is bought with coins; any higher one sets a store request.
	/// </summary>
	public void onSelectedBike()
	{
		if(PlaySound.instance!=null)
		{
			PlaySound.instance.playButtonSound();
		}

		// Adds 1 to count because the ownership keys are 1-based.
		if(PlayerPrefs.GetInt("BikeStatus_"+(count+1))!=0)
		{
			Application.LoadLevel("level"+ScrollLevel.selectedLevel);
			selectedItem=count;

		}
		else if(count<=BIKE_UNLOCK_WITHCOINS)
		{
			// count 0 matches no case, so nothing happens for it here; Start marks it owned on
			// first launch.
			switch(count)
			{
			case 1:
				// With enough coins the case shows the Unlocked alert, saves ownership, swaps in
				// the select button, and deducts the price; 1500 coins buying index 2 (1200)
				// leaves 300. Otherwise it shows only the not-enough alert.
				if(PlayerPrefs.GetInt("totalCoins")>=bikePrice[0])
				{
					alertChild.transform.GetChild(0).GetComponent<Text>().text="Unlocked";
					alertChild.transform.GetChild(1).GetComponent<Text>().text="Now Choose your Ride";
					DisableCoinAlert(true);
					PlayerPrefs.SetInt("BikeStatus_"+(count+1),1);
					selectBike.gameObject.SetActive(true);
					buyBikeWithCoins.gameObject.SetActive(false);
					print("buy bike 1 With cash...");
					PlayerPrefs.SetInt("totalCoins",(PlayerPrefs.GetInt("totalCoins")-bikePrice[0]));
					txt_totalCoins.text=""+PlayerPrefs.GetInt("totalCoins");
				}
				else
				{
					alertChild.transform.GetChild(0).GetComponent<Text>().text="Not Enough Coins !";
					alertChild.transform.GetChild(1).GetComponent<Text>().text="Try to collect more\ncoins to unlock";
					DisableCoinAlert(true);
				}
				break;

			case 2:
				if(PlayerPrefs.GetInt("totalCoins")>=bikePrice[1])
				{
					alertChild.transform.GetChild(0).GetComponent<Text>().text="Unlocked";
					alertChild.transform.GetChild(1).GetComponent<Text>().text="Now Choose your Ride";
					DisableCoinAlert(true);
					PlayerPrefs.SetInt("BikeStatus_"+(count+1),1);
					selectBike.gameObject.SetActive(true);
					buyBikeWithCoins.gameObject.SetActive(false);
					print("buy bike 2 With cash...");
					PlayerPrefs.SetInt("totalCoins",(PlayerPrefs.GetInt("totalCoins")-bikePrice[1]));
					txt_totalCoins.text=""+PlayerPrefs.GetInt("totalCoins");
				}
				else
				{
					alertChild.transform.GetChild(0).GetComponent<Text>().text="Not Enough Coins !";
					alertChild.transform.GetChild(1).GetComponent<Text>().text="Try to collect more\ncoins to unlock";
					DisableCoinAlert(true);
				}
				break;

			case 3:
				if(PlayerPrefs.GetInt("totalCoins")>=bikePrice[2])
				{
					alertChild.transform.GetChild(0).GetComponent<Text>().text="Unlocked";
					alertChild.transform.GetChild(1).GetComponent<Text>().text="Now Choose your Ride";
					DisableCoinAlert(true);
					PlayerPrefs.SetInt("BikeStatus_"+(count+1),1);
					selectBike.gameObject.SetActive(true);
					buyBikeWithCoins.gameObject.SetActive(false);
					print("buy bike 3 With cash...");
					PlayerPrefs.SetInt("totalCoins",(PlayerPrefs.GetInt("totalCoins")-bikePrice[2]));
					txt_totalCoins.text=""+PlayerPrefs.GetInt("totalCoins");
				}
				else
				{
					alertChild.transform.GetChild(0).GetComponent<Text>().text="Not Enough Coins !";
					alertChild.transform.GetChild(1).GetComponent<Text>().text="Try to collect more\ncoins to unlock";
					DisableCoinAlert(true);
				}
				break;
			}
		}
		else
		{
			// The request number starts at 1 for the first store-only index: count 4 sends 1 and
			// count 5 sends 2.
			print ("buy bike "+(count-BIKE_UNLOCK_WITHCOINS)+"With inapp...");
			JCBridge.inAppRequest=(count-BIKE_UNLOCK_WITHCOINS);
		}
	}

	/// <summary>
	/// Steps to the next model unless a slide is running or count is already last, then picks the
	/// action button with the same rules as Start.
	/// </summary>
	public void rightButtonClicked()
	{
		if(!isButtonPressed)
		{
			if(count<(bikeModels.Length-1))
			{
				if(PlaySound.instance!=null)
				{
					PlaySound.instance.playButtonSound();
				}
				count ++;


				selectedItem=count;
				// Set before the coroutine starts, so a second click before the slide ends is
				// ignored.
				isButtonPressed=true;
				StartCoroutine(moveTowardsRight());
				if(PlayerPrefs.GetInt("BikeStatus_"+(count+1))!=0)
				{
					print ("Active");
					selectBike.gameObject.SetActive(true);
					buyBike.gameObject.SetActive(false);
					buyBikeWithCoins.gameObject.SetActive(false);
				}
				else
				{
						if(selectedItem<=BIKE_UNLOCK_WITHCOINS)
						{
							selectBike.gameObject.SetActive(false);
							buyBike.gameObject.SetActive(false);
							buyBikeWithCoins.gameObject.SetActive(true);
						}
						else
						{
							selectBike.gameObject.SetActive(false);
							buyBikeWithCoins.gameObject.SetActive(false);
							buyBike.gameObject.SetActive(true);
						}
				}
			}
		}
	}


	/// <summary>
	/// Mirrors rightButtonClicked, stepping back and stopping at index 0.
	/// </summary>
	public void leftButtonClicked()
	{
		if(!isButtonPressed)
		{
			if(count>=1)
			{
				if(PlaySound.instance!=null)
				{
					PlaySound.instance.playButtonSound();
				}
				count --;

				selectedItem=count;
				print("bike num "+count);
				isButtonPressed=true;
				StartCoroutine(moveTowardsLeft());
				if(PlayerPrefs.GetInt("BikeStatus_"+(count+1))!=0)
				{
					print ("Active");
					selectBike.gameObject.SetActive(true);
					buyBike.gameObject.SetActive(false);
					buyBikeWithCoins.gameObject.SetActive(false);
				}
				else
				{
					if(selectedItem<=BIKE_UNLOCK_WITHCOINS)
					{
						selectBike.gameObject.SetActive(false);
						buyBike.gameObject.SetActive(false);
						buyBikeWithCoins.gameObject.SetActive(true);
					}
					else
					{
						selectBike.gameObject.SetActive(false);
						buyBikeWithCoins.gameObject.SetActive(false);
						buyBike.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides the current model and shows the loading image before FirstScene loads.
	/// </summary>
	public void onBack()
	{
		if(PlaySound.instance!=null)
		{
			PlaySound.instance.playButtonSound();
		}
		bikeModels[selectedItem].gameObject.SetActive(false);
		loading.gameObject.SetActive(true);
		Application.LoadLevel("FirstScene");
	}
	/// <summary>
	/// count has already been incremented, so count-1 leaves to rightXPos and count enters from
	/// leftXPos. The outgoing tween runs from 0 to 0.25 s and the incoming one from 0.1 to 0.35 s,
	/// and the lock clears at 0.45 s, after both end.
	/// </summary>
	IEnumerator moveTowardsRight()
	{
		float dur=.25f;

		for (int i = 0; i < bikeModels.Length; i++) 
		{
			// Deactivates every other model so only the outgoing and incoming pair is visible.
			if(i==(count-1) || i==(count))
			{
				if(i==count)
				{
					bikeModels[count].gameObject.SetActive(true);
					targetImgRT=bikeModels[count];
						targetImgRT.localPosition= new Vector3(leftXPos,targetImgRT.localPosition.y,targetImgRT.localPosition.z);
						print("targetImgRT.localPosition.y "+targetImgRT.localPosition.y);
				}
				else
				{
					bikeModels[count-1].gameObject.SetActive(true);
					currentImgRT=bikeModels[count-1];
				}
			}
			else
			{
				bikeModels[i].gameObject.SetActive(false);
			}
		}
		iTween.MoveTo (currentImgRT.gameObject,iTween.Hash("position",new Vector3(rightXPos,currentImgRT.localPosition.y,currentImgRT.localPosition.z),"isLocal",true,"time",dur,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(dur*.4f);
		iTween.MoveTo (targetImgRT.gameObject,iTween.Hash("position",new Vector3(actualPosition.x,targetImgRT.localPosition.y,targetImgRT.localPosition.z),"isLocal",true,"time",dur,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(dur+.1f);
		isButtonPressed=false;
	}

	/// <summary>
	/// Mirror of moveTowardsRight: count+1 leaves to leftXPos and count enters from rightXPos, with
	/// the same timing.
	/// </summary>
	IEnumerator moveTowardsLeft()
	{
		float dur=.25f;

		for (int i = 0; i < bikeModels.Length; i++) 
		{
			if(i==(count+1) || i==(count))
			{

				if(i==count)
				{
					bikeModels[count].gameObject.SetActive(true);
					targetImgRT=bikeModels[count];
						targetImgRT.localPosition= new Vector3(rightXPos,targetImgRT.localPosition.y,targetImgRT.localPosition.z);
				}
				else
				{
					bikeModels[count+1].gameObject.SetActive(true);
					currentImgRT=bikeModels[count+1];
				}
			}
			else
			{
				bikeModels[i].gameObject.SetActive(false);
			}
		}
		iTween.MoveTo (currentImgRT.gameObject,iTween.Hash("position",new Vector3(leftXPos,currentImgRT.localPosition.y,currentImgRT.localPosition.z),"isLocal",true,"time",dur,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(dur*.4f);
		iTween.MoveTo (targetImgRT.gameObject,iTween.Hash("position",new Vector3(actualPosition.x,targetImgRT.localPosition.y,targetImgRT.localPosition.z),"isLocal",true,"time",dur,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(dur+.1f);
		isButtonPressed=false;
	}

	/// <summary>
	/// true shows the alert with the alert sound; false hides it with the button sound.
	/// </summary>
	public void DisableCoinAlert(bool toggle)
	{
		notEnoughCoinsAlert.gameObject.SetActive(toggle);
		if(!toggle)
		{
			if(PlaySound.instance!=null)
			{
				PlaySound.instance.playButtonSound();
			}
		}
		else
		{
			if(PlaySound.instance!=null)
			{
				PlaySound.instance.playAlertSound();
			}
		}
	}

	/// <summary>
	/// true (a click) flips accelButtons, saves it as Buttons 0 for touch or 1 for tilt, and
	/// updates the label. false only restores the saved mode, and a fresh install reads 0, which
	/// means touch. A saved value other than 0 or 1 changes nothing.
	/// </summary>
	public void ButtonClickTouchTilt(bool buttonClick)
	{
		if (buttonClick) {
			accelButtons=!accelButtons;
			if(accelButtons)
			{
				accelButtons=true;
				touchTiltButton.GetChild(0).GetComponent<Text>().text="Touch Control";
				PlayerPrefs.SetInt("Buttons",0);
			}
			else
			{
				touchTiltButton.GetChild(0).GetComponent<Text>().text="Tilt Control";
				accelButtons=false;
				PlayerPrefs.SetInt("Buttons",1);
				
			}
		}
		else
		{
			if(PlayerPrefs.GetInt("Buttons")==0)
			{
				accelButtons=true;
				touchTiltButton.GetChild(0).GetComponent<Text>().text="Touch Control";
			}
			else	if(PlayerPrefs.GetInt("Buttons")==1)
			{
				accelButtons=false;
				touchTiltButton.GetChild(0).GetComponent<Text>().text="Tilt Control";
			}
		}
	}

}
