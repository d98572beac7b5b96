/*
 * Opens moreApps_url with Application.OpenURL when the base listener reports a click.
 */
using UnityEngine;

public class MoreApps_Invoke : AkButtonListener {

	public string moreApps_url="https://itunes.apple.com/us/developer/idYOUR_DEVELOPER_ID";
	
	public override void OnButtonClicked ()
	{
		OpenMoreAppsURL ();
	}

	public void OpenMoreAppsURL()
	{
		Application.OpenURL (moreApps_url);
		print ("moreApps_url Invoked");
	}

}
