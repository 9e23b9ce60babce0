/*
 * Drives the in-game hammer item button. Awake shows the button locked, or with a count, depending
 * on whether the player's level has reached the hammer unlock level. A release toggles hammer mode
 * through SessionAssistant flags and swaps the up and down art. SetValue returns the button and
 * flags to the idle state and refreshes the count.
 */
using UnityEngine;

namespace TELLAVEL.UI.Btn
{
public class scItemHammer : MonoBehaviour
{
	public GameObject	_gBtnUp;
	public GameObject	_gBtnDown;

	public bool			_bTouch;

	public GameObject	_gPlus;
	public GameObject	_gCount;

	public GameObject	_gLock;
	public GameObject	_gCountGroup;

	scTutorialLevel 	_tutorial;

	public GameObject	gBtnUp{get{ return _gBtnUp;}set{ _gBtnUp = value;}}
	public GameObject	gBtnDown{get{ return _gBtnDown;}set{ _gBtnDown = value;}}

	public bool			bTouch{get{ return _bTouch;}set{ _bTouch = value;}}

	public void TouchBtn()
	{	
	}	

	void Awake()
	{
		_tutorial = GameObject.Find("ui_Tutorial").GetComponent<scTutorialLevel>();

		_gBtnUp.SetActive(true);
		_gBtnDown.SetActive(false);

		// Index 1 of INGAME_ITEM_UNLOCK_LEVEL is the hammer's threshold. Below it the count group
		// is hidden, which also makes setCount do nothing.
		if(TELLAVEL.Global.scGlobal.iCurLevel[0] >= global::TELLAVEL.Global.scDefine.INGAME_ITEM_UNLOCK_LEVEL[1])
		{
			_gLock.SetActive(false);
		}
		else
		{
			_gCountGroup.SetActive(false);
		}

		setCount();
	}

	void OnPress(bool isPress)
	{
		if(!isPress)
		{
			if(_gLock.activeSelf)
			{
				return;
			}

			if(SessionAssistant.main.IsItemShuffleClick)
			{
				return;
			}

			if(TELLAVEL.Global.scGlobal.bGameEnd)
			{
				return;
			}

			if(TELLAVEL.Global.scGlobal.bGameStart)
			{
				return;
			}

			if(TELLAVEL.Global.scGlobal.bPopupShow)
			{
				return;
			}

			if(TELLAVEL.Global.scGlobal.bInGameTutorial && TELLAVEL.Global.scGlobal.bTutorialItem)
			{
				return;
			}

			// The click sound plays before the count check, so pressing with no hammers still
			// clicks but changes nothing.
			ELNOVO.Manager.SoundMgr.Inst.PlaySFX("4_Button_Click");

			if(TELLAVEL.Global.scGlobal.iHammer == 0)
			{
				return;
			}

			SessionAssistant.main.IsItemUsing = !SessionAssistant.main.IsItemUsing;

			if(!SessionAssistant.main.IsItemUsing)
			{
				SessionAssistant.main.IsItemClick = false;
				SessionAssistant.main.IsItemHammerClick = false;
				_gBtnUp.SetActive(true);
				_gBtnDown.SetActive(false);
			}
			else
			{
				SessionAssistant.main.IsItemHammerClick = true;
				_gBtnUp.SetActive(false);
				_gBtnDown.SetActive(true);
			}

			// On the unlock level during the in-game tutorial, the first toggle marks the item
			// step as taken and advances tutorial panel 10 to 11. Later presses are then blocked
			// by the tutorial check above.
			if(TELLAVEL.Global.scGlobal.iSelectLevel == global::TELLAVEL.Global.scDefine.INGAME_ITEM_UNLOCK_LEVEL[1] && TELLAVEL.Global.scGlobal.bInGameTutorial && !TELLAVEL.Global.scGlobal.bTutorialItem)
			{
				TELLAVEL.Global.scGlobal.bTutorialItem = true;

				_tutorial.goTutorial[10].SetActive(false);
				_tutorial.goTutorial[11].SetActive(true);
			}
		}
	}

	void setCount()
	{
		if(_gCountGroup.activeSelf)
		{
			if(TELLAVEL.Global.scGlobal.iHammer > 0)
			{
				_gPlus.SetActive(false);
				_gCount.SetActive(true);
				_gCount.GetComponent<UnityEngine.UI.Text>().text = TELLAVEL.Global.scGlobal.iHammer.ToString();
			}
			else
			{
				_gPlus.SetActive(true);
				_gCount.SetActive(false);
			}
		}
	}

	public void SetValue()
	{
		SessionAssistant.main.IsItemUsing = false;
		SessionAssistant.main.IsItemClick = false;
		SessionAssistant.main.IsItemHammerClick = false;
		
		_gBtnUp.SetActive(true);
		_gBtnDown.SetActive(false);

		setCount();
	}
}
}
