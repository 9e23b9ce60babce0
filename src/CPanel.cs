/*
 * Plays a panel's show or hide Animation clip by stepping it manually with unscaled time, so it
 * runs even while Time.timeScale is zero. Show activates the object first. Hide deactivates it
 * only once the clip ends. The static uiAnimation counts clips in progress across all panels.
 */
using UnityEngine;

public class CPanel : MonoBehaviour
{
	/// <summary>
	/// Goes up when a clip starts and down when it finishes or is cut short by another SetActive
	/// call.
	/// </summary>
	public static int uiAnimation = 0;
	string currentClip = string.Empty;
	public string hide;
	public string show;
	public void SetActive(bool value)
	{
		if (gameObject.activeSelf == value) return;
		if (currentClip != string.Empty) uiAnimation--;	// a clip cut short ends here
		currentClip = string.Empty;
		if (value == false)
		{
			if (hide != string.Empty)
			{
				currentClip = hide;
			}
			else
			{
				gameObject.SetActive(false);	
				return;
			}
		}
		if(value == true) 
		{
			gameObject.SetActive(true);
			if (show != string.Empty)
			{
				currentClip = show;
			}
			else
			{
				return;
			}
			// The clip is rewound and sampled once via Update before Play, so the first visible
			// frame comes from the show clip.
			GetComponent<Animation>()[currentClip].time = 0;
			Update();
		}
		if (currentClip == string.Empty) return;
		GetComponent<Animation>().Play(currentClip);
		GetComponent<Animation>()[currentClip].time = 0;
		uiAnimation++;
	}
	void Update()
	{
		if (currentClip == string.Empty) return;
		// The step is capped at maximumDeltaTime, so one long frame cannot skip most of the clip.
		GetComponent<Animation>()[currentClip].time += Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
		GetComponent<Animation>()[currentClip].enabled = true;
		GetComponent<Animation>().Sample();
		GetComponent<Animation>()[currentClip].enabled = false;
		if (GetComponent<Animation>()[currentClip].time >= GetComponent<Animation>()[currentClip].length)
		{
			// Reaching the end of the hide clip is what turns the panel off.
			if (currentClip == hide)
			{
				gameObject.SetActive(false);
			}
			currentClip = string.Empty;
			uiAnimation--;
		}
	}
}
