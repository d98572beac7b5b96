/*
 * On click, passes ShareMedia the title "Title" and a message built from GameName and rateus_url.
 */
using UnityEngine;

public class Share_Invoke : AkButtonListener {
	public string rateus_url="https://itunes.apple.com/app/idYOUR_APP_ID?mt=8";
	public string GameName="Flip Surfing - Free";
	
	public override void OnButtonClicked ()
	{
		OpenNativeShare ();
	}

	public void OpenNativeShare()
	{
		UM_ShareUtility.ShareMedia ("Title","I am Playing "+GameName+"  Let us have fun. Download Link - "+rateus_url);
		print ("OpenNativeShare Invoked");
	}
}
