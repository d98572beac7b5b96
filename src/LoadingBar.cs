/*
 * Shows a loading overlay only when the area scene flag is set. The bar, percent counter and dot
 * text then run as parallel coroutines. The end of the counter starts gameplay and hides the
 * overlay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour
{
    private RectTransform rectTransform;
	public Text loadingText;
	public Text durationText;

	/// <summary>
	/// Indexed 0 to 3 by loadingTxt, which appends none to three dots to "Loading".
	/// </summary>
	private string[] dotArray = {"", ".", "..", "..."};

    // Use this for initialization
    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();

        // The flag is cleared at the end of loadingTime; when it is unset, the bar's grandparent
        // is deactivated at once and no coroutine runs.
        if(ScrollLevel.isComingFromAreaScene)
        {
            StartCoroutine(loadingBar());
            StartCoroutine(loadingTime());
            StartCoroutine(loadingTxt());
        }
        else
        {
            Transform bg = transform.parent;
            bg.parent.gameObject.SetActive(false);
        }
	}

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator loadingBar()
    {
        yield return new WaitForSeconds(.5f);
        float dist = transform.parent.GetComponent<RectTransform>().sizeDelta.x;
        float spdPerFrame = 5;
        float fillTime = 0.15f;
        // The width grows 5 per step until it reaches the parent's width; for a 500-wide parent
        // that is 100 waits of 0.0015 s, about 0.15 s in total.
        while (rectTransform.sizeDelta.x < dist)
        {
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x + spdPerFrame,rectTransform.sizeDelta.y);

            yield return new WaitForSeconds(fillTime/ (dist / spdPerFrame));
        }
    }

	IEnumerator loadingTime()
    {
		yield return new WaitForSeconds(.5f);
        int count = 0;
        float fillTime = 0.15f;
        int MAX_VALUE = 100;

		while (count < MAX_VALUE)
		{
        count++;
			yield return new WaitForSeconds(fillTime / (MAX_VALUE));
			durationText.text = "" + count + "%";
        }
        float dur = 0.5f;
        // The flag is cleared first so a later load skips the overlay; the overlay hides after the
        // same 0.5 s passed to startGameAfterDelay.
        ScrollLevel.isComingFromAreaScene = false;
        GamePlayUIManager.instance.startGameAfterDelay(dur);
        yield return new WaitForSeconds(dur);
        Transform par = transform.parent;
        par.parent.gameObject.SetActive(false);
    }

	IEnumerator loadingTxt()
    {
        int i = 0;
        // Cycles the dots every 0.2 s without end, until the overlay's deactivation halts this
        // object's coroutines.
        while (true)
        {
            if(i >= 0)
                loadingText.text = "Loading" + dotArray[i];

            yield return new WaitForSeconds(.2f);
            i ++;
            if (i >= 4)
                i = 0;
        }    
	}
}
