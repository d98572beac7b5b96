/*
 * Bridges purchase requests between JCBridge's static fields and UM_InAppPurchaseManager. Awake
 * registers listeners and starts billing, LateUpdate turns a pending one-based product index into
 * a purchase, and the finish handler writes a one-based index on success or -1 on failure.
 */
using UnityEngine;
using UnionAssets.FLE;

public class LocalPaymentManager : MonoBehaviour {
	// Use this for initialization
	public void Awake () 
	{	
		SA_Singleton <UM_InAppPurchaseManager>.instance.addEventListener ("on_purchase_flow_finished", OnPurchaseFinished);
		SA_Singleton <UM_InAppPurchaseManager>.instance.addEventListener ("on_billing_connect_finished", OnConnectFinished);
		SA_Singleton <UM_InAppPurchaseManager>.instance.Init ();
	}

	void LateUpdate()
	{
		if(JCBridge.inAppRequest > 0) {
			// inAppRequest is one-based, so 3 selects InAppProducts[2]; an out-of-range value
			// starts no purchase but is still cleared.
			if(JCBridge.inAppRequest - 1 < UltimateMobileSettings.Instance.InAppProducts.Count) {
				SA_Singleton <UM_InAppPurchaseManager>.instance.Purchase( UltimateMobileSettings.Instance.InAppProducts[JCBridge.inAppRequest - 1].id); 
			}
			JCBridge.inAppRequest = 0;
		}
	}
	
	public void init()
	{
	}
	
	public void buyItem(string productId)
	{	
		SA_Singleton <UM_InAppPurchaseManager>.instance.Purchase (productId); 
	}

	private void OnPurchaseFinished(CEvent e) {
		UM_PurchaseResult result = e.data as UM_PurchaseResult;
		if(result.isSuccess) {
			// IndexOf gives -1 for a product not in the list, so this reports 0 rather than -1.
			JCBridge.inAppResponse = UltimateMobileSettings.Instance.InAppProducts.IndexOf(result.product) + 1;
			Debug.Log("(JCBridge.inAppRequest-1)" + (JCBridge.inAppRequest - 1) );
		} else {
			JCBridge.inAppResponse = -1;
		}
	}
	
	void OnConnectFinished(CEvent e) {
		UM_BillingConnectionResult result = e.data as UM_BillingConnectionResult;
		if(result.isSuccess) {
		}
	}

}
