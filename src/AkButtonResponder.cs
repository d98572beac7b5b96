/*
 * Gives AkButtonListener buttons a press animation and a click sound. iTween scales the object
 * from the size saved in the base Start: on press to 90% for zoomOut or 120% for zoomIn, and back
 * to that size on release.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AkButtonResponder : AkButtonListener {

	public int buttonNumber;
	
	private int isPressed;


	public override void OnStart ()
	{
		rectTransform.localScale=ActualScale;
	}
	

	public override void OnButtonDown ()
	{
		float tempTime=.08f;
				
		// The press animation runs only when ScrollLevel.isSetScrollable is true or buttonNumber
		// is not zero, but release always tweens back.
		if ((ScrollLevel.isSetScrollable) || buttonNumber != 0)
		{
			if(zoomType==ZoomType.zoomOut)
			{
				iTween.Stop(gameObject);
				
				iTween.ScaleTo(gameObject,iTween.Hash("scale",ActualScale*.9f,"time",tempTime,"easetype",iTween.EaseType.linear));
			}
			else if(zoomType==ZoomType.zoomIn)
			{
				iTween.Stop(gameObject);
				iTween.ScaleTo(gameObject,iTween.Hash("scale",ActualScale*1.2f,"time",tempTime,"easetype",iTween.EaseType.linear));
			}
		}
	}
	
	public override void OnButtonUp ()
	{
		float tempTime=.08f;
		
		if((zoomType==ZoomType.zoomOut) || (zoomType==ZoomType.zoomIn))
		{
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject,iTween.Hash("scale",ActualScale,"time",tempTime,"easetype",iTween.EaseType.linear));
		}
	}
	
	public override void OnButtonExit ()
	{
	}
	
	public override void OnButtonEnter ()
	{
	}
	
	public override void OnAwake ()
	{
	}

	public override void OnButtonClicked ()
	{
		ButtonHandler.instance.playButtonSound();
	}
	

	/// <summary>
	/// Restores the saved scale so that a tween halted by disabling cannot leave the button shrunk
	/// or grown.
	/// </summary>
	void OnDisable()
	{
		if(rectTransform!=null)
			rectTransform.localScale=ActualScale;
	
	}

}
