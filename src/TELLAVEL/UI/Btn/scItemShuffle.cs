/*
 * Drives the in-game shuffle item button. A release toggles shuffle mode behind the same gates as
 * the hammer button. TouchBtn then runs BoosterActivate, which starts the Shuffling coroutine.
 * Shuffling spends one shuffler and shows an effect while SessionAssistant shuffles the board. It
 * then resets the item flags and button art, refreshes the count and saves play data. The static
 * busy flag keeps a second shuffle from starting while one runs.
 */
using UnityEngine;
using System.Collections;

namespace TELLAVEL.UI.Btn
{
public class scItemShuffle : MonoBehaviour
{
	public GameObject	_gBtnUp;
	public GameObject	_gBtnDown;
	                    
	public bool			_bTouch;
	bool				_bShuffle;

	public GameObject	_gPlus;
	public GameObject	_gCount;

	public GameObject	_gLock;
	public GameObject	_gCountGroup;

	scTutorialLevel 	_tutorial;

	void Awake()
	{
		_tutorial = GameObject.Find("ui_Tutorial").GetComponent<scTutorialLevel>();

		_gBtnUp.SetActive(true);
		_gBtnDown.SetActive(false);

		// Index 0 of INGAME_ITEM_UNLOCK_LEVEL is the shuffle threshold. When the item is locked,
		// the count group is hidden, so setValue does nothing.
		if(TELLAVEL.Global.scGlobal.iCurLevel[0] >= global::TELLAVEL.Global.scDefine.INGAME_ITEM_UNLOCK_LEVEL[0])
		{
			_gLock.SetActive(false);
		}
		else
		{
			_gCountGroup.SetActive(false);
		}

		setValue();
	}

	public GameObject	gBtnUp{get{ return _gBtnUp;}set{ _gBtnUp = value;}}
	public GameObject	gBtnDown{get{ return _gBtnDown;}set{ _gBtnDown = value;}}

	public bool			bTouch{get{ return _bTouch;}set{ _bTouch = value;}}

	public void TouchBtn()
	{	
		BoosterActivate();
	}

	void OnPress(bool isPress)
	{
		if(isPress)
		{
		}
		else
		{
			if(_gLock.activeSelf)
			{
				return;
			}

			// A pending hammer selection blocks the shuffle, mirroring the hammer button's check
			// on IsItemShuffleClick.
			if(SessionAssistant.main.IsItemHammerClick)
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

			ELNOVO.Manager.SoundMgr.Inst.PlaySFX("4_Button_Click");

			// A zero count stops here, after the click sound has played. BoosterActivate itself
			// does not check the count.
			if(TELLAVEL.Global.scGlobal.iShuffler == 0)
			{
				return;
			}

			SessionAssistant.main.IsItemUsing = !SessionAssistant.main.IsItemUsing;

			if(!SessionAssistant.main.IsItemUsing)
			{
				SessionAssistant.main.IsItemClick = false;
				SessionAssistant.main.IsItemShuffleClick = false;
				_gBtnUp.SetActive(true);
				_gBtnDown.SetActive(false);
			}
			else
			{
				_bShuffle = true;
				SessionAssistant.main.IsItemShuffleClick = true;
				_gBtnUp.SetActive(false);
				_gBtnDown.SetActive(true);
			}

			if(TELLAVEL.Global.scGlobal.iSelectLevel == global::TELLAVEL.Global.scDefine.INGAME_ITEM_UNLOCK_LEVEL[0] && TELLAVEL.Global.scGlobal.bInGameTutorial && !TELLAVEL.Global.scGlobal.bTutorialItem)
			{
				TELLAVEL.Global.scGlobal.bTutorialItem = true;

				_tutorial.goTutorial[7].SetActive(false);
				_tutorial.goTutorial[8].SetActive(true);
			}
		}
	}

	public void BoosterActivate ()
	{
		// busy is static, so one running shuffle blocks every instance until Shuffling
		// finishes.
		if (busy) {
		    return;
		}

		// In the tutorial on the shuffle unlock level, activating moves from panel 8 to 9.
		if(TELLAVEL.Global.scGlobal.iSelectLevel == global::TELLAVEL.Global.scDefine.INGAME_ITEM_UNLOCK_LEVEL[0] && TELLAVEL.Global.scGlobal.bInGameTutorial && TELLAVEL.Global.scGlobal.bTutorialItem)
		{
			_tutorial.goTutorial[8].SetActive(false);
			_tutorial.goTutorial[9].SetActive(true);
		}

		StartCoroutine(Shuffling());
	}

	IEnumerator Shuffling () 
	{
		// The count drops as soon as the coroutine starts, before the shuffle runs or the count
		// display is refreshed.
		TELLAVEL.Global.scGlobal.iShuffler--;

		busy = true;
		GameObject eff = Util.Utils.LoadPrefabTA("ingame/Effect/test/eff_shuffle");
		eff.transform.localPosition = Vector2.zero;
		eff.transform.localScale = new Vector3(1f, 1f, 1f);
		eff.name = "eff_shuffle";

		// Waits until SessionAssistant's Shuffle coroutine finishes, so the effect stays up and
		// busy stays true for the whole shuffle.
		yield return StartCoroutine(SessionAssistant.main.Shuffle(true));

		Object.DestroyObject(eff);

		busy = false;

		_bShuffle = false;

		SessionAssistant.main.IsItemUsing = false;
		SessionAssistant.main.IsItemClick = false;
		SessionAssistant.main.IsItemShuffleClick = false;
		_gBtnUp.SetActive(true);
		_gBtnDown.SetActive(false);

		setValue();

		// Play data is saved only when a platform is configured.
		if(TELLAVEL.Global.scDefine.PLATFORM != global::TELLAVEL.Global.scDefine.VERSION.NONE)
		{
			TELLAVEL.Manager.scDataManager.SavePlayData();
		}


		// After the tutorial's shuffle finishes, both tutorial flags are cleared and its last
		// panel is hidden, which ends the in-game tutorial.
		if(TELLAVEL.Global.scGlobal.iSelectLevel == global::TELLAVEL.Global.scDefine.INGAME_ITEM_UNLOCK_LEVEL[0] && TELLAVEL.Global.scGlobal.bInGameTutorial && TELLAVEL.Global.scGlobal.bTutorialItem)
		{
			TELLAVEL.Global.scGlobal.bTutorialItem = false;
			TELLAVEL.Global.scGlobal.bInGameTutorial = false;
			_tutorial.goTutorial[9].SetActive(false);
		}
	}

	public void setValue()
	{
		// Shows the remaining count when it is above zero, otherwise the plus icon.
		if(_gCountGroup.activeSelf)
		{
			if(TELLAVEL.Global.scGlobal.iShuffler > 0)
			{
				_gCount.SetActive(true);
				_gPlus.SetActive(false);
				_gCount.GetComponent<UnityEngine.UI.Text>().text = TELLAVEL.Global.scGlobal.iShuffler.ToString();
			}
			else
			{
				_gCount.SetActive(false);
				_gPlus.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Shared by all instances; it is true only while Shuffling runs.
	/// </summary>
	public static bool busy = false;
}
}
