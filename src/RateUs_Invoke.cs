/*
 * Opens rateus_url with Application.OpenURL when the base listener reports a press and release
 * over the button.
 */
using UnityEngine;

 public class RateUs_Invoke : AkButtonListener
{
	public string rateus_url="https://itunes.apple.com/app/idYOUR_APP_ID?mt=8";
	private Texture heldTexture;

	public override void OnButtonClicked ()
	{
		OpenRateUsURL ();
	}

	public void OpenRateUsURL()
	{
		Application.OpenURL (rateus_url);
		print ("OpenRateUsURL Invoked");
	}
	
}
