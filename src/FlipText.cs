/*
 * Shows a short pop-up text. Each call copies flipTextPrefab at the origin, puts the string in the
 * copy's first child Text, and chains three steps through iTween oncomplete callbacks. The text
 * grows from zero to 1.5 times its prefab scale, shrinks back to zero, and then the copy is
 * destroyed. Each step lasts 0.5 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class FlipText : MonoBehaviour {
	public static string flipString;
	public Transform flipTextPrefab;
	public static FlipText instance;
	private Transform flipTextObj;
	// Use this for initialization
	void Start () 
	{
		// instance is only assigned in Start, so calls through FlipText.instance before then reach
		// an earlier value or null.
		instance = this;
		
	}
	
	IEnumerator callZoomInAfterDelay(){
		yield return new WaitForSeconds(1f);
	}
	
	public void instantiateFlipText(string textName)
	{
		flipTextObj = Instantiate(flipTextPrefab,new Vector3(0f,0f,0f),
		                                            Quaternion.identity) as Transform;
		RectTransform target = flipTextObj.GetChild(0).GetComponent<RectTransform>();
		// The prefab scale is captured here because zoomIn sets it to zero before tweening.
		Vector3 actualScale = new Vector3(target.localScale.x,target.localScale.y,target.localScale.z);
		target.gameObject.SetActive(true);
		target.GetComponent<Text>().text =textName;
		zoomIn(target,actualScale);
	}

	void zoomIn(RectTransform target,Vector3 actualScale){
		target.localScale =new Vector3(0f,0f,0f);
		Vector3 zoomScale = new Vector3(actualScale.x * 1.5f,actualScale.y* 1.5f,actualScale.z* 1.5f);
		float dur = .5f;
		// iTween calls zoomOut by name on this component's gameObject and passes the text object;
		// renaming zoomOut or disabledText breaks the chain.
		iTween.ScaleTo(target.gameObject, iTween.Hash("scale", zoomScale, "time", dur, "easeType", iTween.EaseType.easeInSine, "isLocal", true, "oncomplete", "zoomOut", "oncompleteparams", target.gameObject, "oncompletetarget", gameObject));
	}

	void zoomOut(GameObject target){
		float dur = .5f;
		Vector3 zoomScale = Vector3.zero;
		iTween.ScaleTo(target.gameObject, iTween.Hash("scale", zoomScale, "time", dur, "easeType", iTween.EaseType.easeOutSine, "isLocal", true, "oncomplete", "disabledText", "oncompleteparams", target.gameObject, "oncompletetarget", gameObject));
	}
	void disabledText(GameObject target){
		// The child is hidden and the copied prefab it sits in is destroyed.
		target.gameObject.SetActive(false);
		Destroy(target.transform.parent.gameObject);
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
