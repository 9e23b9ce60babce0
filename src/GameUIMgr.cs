/*
 * Handles the in-game buttons. At Start, and only in the first game scene, gBtn is hidden when the
 * selected level is 0 and shown otherwise. Each touch handler returns at once unless GLOBAL.bTouch
 * is set. It then clears the flag, plays the button sound and opens its popup, so further taps are
 * ignored until other code sets the flag again.
 */
using UnityEngine;
using BO;
using BO.Global;
using Common.Popup;
using ELNOVO.Manager;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameUIMgr : MonoBehaviour {
	public GameObject gBtn;
	void Start () {
		if(GLOBAL.CurrentSceneIdx == DEFINE.SCENE.GAME1)
		{
			if(GLOBAL.iSelectLevel==0)
			{
				gBtn.SetActive(false);
			}
			else
			{
				gBtn.SetActive(true);
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{
	}

	public void TouchHome()
	{
		Debug.Log("TouchHome");
		if(!GLOBAL.bTouch)
			return;
		
		GLOBAL.bTouch = false;
		SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
		PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_QUITTHEGAME, false);
	}

	public void TouchRetry()
	{
		Debug.Log("TouchBack");
		if(!GLOBAL.bTouch)
			return;

		GLOBAL.bTouch = false;
		SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

		PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_RETRY, false);
	}

	public void TouchSetup()
	{
		Debug.Log("TouchSetup");
		if(!GLOBAL.bTouch)
			return;

		GLOBAL.bTouch = false;
		SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

		PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_CONFIG, false);
	}
}
