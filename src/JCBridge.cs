using UnityEngine;

/// <summary>
/// Mailbox between the pickers, LocalPaymentManager and InAppHandler: a request code goes out in
/// inAppRequest and the store's answer comes back in inAppResponse (0 when nothing is pending).
/// </summary>
public class JCBridge {

	public static int inAppRequest;
	public static int inAppResponse;
	public static int isAdsRemovedVal;

	/// <summary>
	/// Shows nothing once ads are removed; otherwise stands in for the native interstitial with one
	/// line.
	/// </summary>
	public static void LaunchAdInterstitial()
	{
		if(isAdsRemovedVal != 0)
			return;
		Debug.Log("[ad] interstitial");
	}
}
