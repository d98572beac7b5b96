/*
 * Turns purchase results, which JCBridge leaves in a static response code, into saved unlocks and
 * alerts, and loads the ad-removal flag on start. Update checks the code every frame and clears it
 * after handling, so each result is acted on once.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppHandler : MonoBehaviour {


	public RawImage alert_PurchasedSucessful;
	public RawImage loading;

	void Awake () {


	}
	
	// Use this for initialization
	void Start () {
		setDeactiveAllAlerts ();

		// GetInt returns 0 when the key was never saved, so ads then count as not removed.
		JCBridge.isAdsRemovedVal = PlayerPrefs.GetInt ("isAdsRemoved");
	}
	
	// Update is called once per frame
	void Update () {

		if(JCBridge.inAppResponse != 0){
			if(JCBridge.inAppResponse == 1 || JCBridge.inAppResponse == 2){
				print ("JCBridge.inAppResponse " + JCBridge.inAppResponse);
				// Codes 1 and 2 map to keys BikeStatus_5 and BikeStatus_6. For code 1, 1 + 4 gives
				// BikeStatus_5.
				PlayerPrefs.SetInt("BikeStatus_"+ (JCBridge.inAppResponse + 4) , 1);
					BikeSelection.instance.showSelectButton(true);
			}else if(JCBridge.inAppResponse == 3){
				PlayerPrefs.SetInt ("isAdsRemoved", 1);
				JCBridge.isAdsRemovedVal = 1;
			}

			// A positive response is a paid purchase.
			if(JCBridge.inAppResponse > 0)
				showPurchasedSucessfully();

			JCBridge.inAppResponse = 0;
		}
	
	}

	public void setDeactiveAllAlerts(){


	
		alert_PurchasedSucessful.gameObject.SetActive(false);
		loading.gameObject.SetActive(false);
	}

	public void showPurchasedSucessfully(){

		loading.gameObject.SetActive (false);
		alert_PurchasedSucessful.gameObject.SetActive (true);
	}

	void setLoadingScreen(){

		print ("RemoveAds");
		
		if (!loading.gameObject.activeSelf) {
			loading.gameObject.SetActive (true);
		}
		

	
	}

	public void onRestorePurchses () {		
		
		IOSInAppPurchaseManager.instance.restorePurchases ();
		print ("Restore Request...");
		return;
		
	}

}
