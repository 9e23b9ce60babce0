using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BO.Global;
using Common.Popup;
using TELLAVEL.Global;
using TELLAVEL.Manager;

/// <summary>
/// One Triangles play: moves, score, goals and the end of the level.
/// </summary>
public class SessionAssistant : MonoBehaviour {
	public static SessionAssistant main;

	// Moves left, and the moves the clear popup pays for.
	public int movesCount;
	public int iMoveCount;
	public int score;
	// Chips of each colour still to clear, and sugar drops still to bring down.
	public int[] countOfEachTargetCount = new int[6];
	public int targetSugarDropsCount;
	// Number of effects still changing the board.
	public int matching;
	public bool isEnd;

	public bool IsItemUsing;
	public bool IsItemClick;
	public bool IsItemHammerClick;
	public bool IsItemShuffleClick;

	scScore gauge;
	GameObject[] hints;
	GameObject hint;
	bool bCheck;
	bool bClear;
	float fCheckTime;

	void Awake() {
		main = this;
		// The item buttons read the reached level as they wake.
		if (scGlobal.iCurLevel == null) scDataManager.LoadPlayData();
		// An item tutorial left unfinished belongs to its own play; StartSession decides anew.
		scGlobal.bInGameTutorial = scGlobal.bTutorialItem = false;
	}

	public void StartSession(FieldTarget target, Limitation limitation) {
		LevelProfile p = LevelProfile.main;
		movesCount = p.moveCount;
		iMoveCount = 0;
		countOfEachTargetCount = (int[])p.countOfEachTargetCount.Clone();
		targetSugarDropsCount = p.targetSugarDropsCount;
		matching = 0;
		isEnd = bClear = bCheck = false;
		IsItemUsing = IsItemClick = IsItemHammerClick = IsItemShuffleClick = false;
		scGlobal.bGameEnd = false;
		score = 0;
		gauge = FindObjectOfType<scScore>();
		setScore(0);
		// The first play of an item's unlock level teaches the item: the board waits for it.
		int item = System.Array.IndexOf(scDefine.INGAME_ITEM_UNLOCK_LEVEL, p.level);
		if (item >= 0 && scGlobal.iLevelData[0][p.level - 1] == 0 && (item == 0 ? scGlobal.iShuffler : scGlobal.iHammer) > 0) {
			scGlobal.bInGameTutorial = true;
			scGlobal.bTutorialItem = false;
			hints = GameObject.Find("ui_Tutorial").GetComponent<scTutorialLevel>().goTutorial;
			hint = hints[item == 0 ? 7 : 10];
		}
	}

	// The board is still and no effect runs: the player may act.
	public bool CanIWait() {
		return !isEnd && matching == 0 && CanIMatch();
	}

	// Every chip sits in its slot.
	public bool CanIMatch() {
		return FieldAssistant.main.still;
	}

	/// <summary>
	/// Something changed the board outside a move (an item, a mix): the goals are checked again.
	/// </summary>
	public void EventCounter() {
		bCheck = true;
		// The hammer used on its unlock level ends the item tutorial.
		if (scGlobal.bInGameTutorial && scGlobal.bTutorialItem && LevelProfile.main.level == scDefine.INGAME_ITEM_UNLOCK_LEVEL[1]) {
			scGlobal.bInGameTutorial = scGlobal.bTutorialItem = false;
			hints[11].SetActive(false);
		}
	}

	/// <summary>
	/// Spends a move. Once the board has refilled (and a triangle's inner chips, crushed a second
	/// later, are gone) the goals are checked and the level may end.
	/// </summary>
	public void nextTurn() {
		movesCount--;
		if (movesCount <= 0) scGlobal.bGameEnd = true;
		bCheck = true;
		fCheckTime = Time.time + 1.1f;
	}

	public void setScore(int value) {
		score += value;
		if (gauge) gauge.setGauge(score);
	}

	void Update() {
		// Shown once every Start has run (the tutorial panel hides its hints as it starts).
		if (hint) {
			hint.SetActive(true);
			hint = null;
		}
		if (isEnd) {
			// Moves given by the out-of-moves popup's reward: play goes on.
			if (!bClear && movesCount > 0) isEnd = scGlobal.bGameEnd = false;
			return;
		}
		if (!bCheck || Time.time < fCheckTime || !CanIWait() || FindObjectsOfType<BombMixEffect>().Length > 0) return;
		bCheck = false;
		scGoals goals = ControlAssistant.main.goGoals;
		goals.CheckGoals();
		if (!goals.IsClear.Contains(false)) {
			LevelClear();
		}
		else if (movesCount <= 0) {
			isEnd = scGlobal.bGameEnd = true;
			PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_OUTOFMOVES);
		}
	}

	/// <summary>
	/// Every goal met: the moves left pay the clear popup, and TA progress is saved with the reached
	/// level (the next one in its stage) that the items unlock on.
	/// </summary>
	void LevelClear() {
		isEnd = bClear = scGlobal.bGameEnd = true;
		iMoveCount = movesCount;
		int level = LevelProfile.main.level;
		int stage = (level - 1) / scDefine.LEVEL_MAX;
		scGlobal.iCurLevel[stage] = Mathf.Max(scGlobal.iCurLevel[stage], Mathf.Min(scDefine.LEVEL_MAX, (level - 1) % scDefine.LEVEL_MAX + 2));
		scDataManager.LevelClear(level, score, Mathf.Max(1, scGlobal.iIGameStarPoint));
		if (score > PlayerPrefs.GetInt("Best_Score_" + level)) PlayerPrefs.SetInt("Best_Score_" + level, score);
		PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_LEVEL_CLEAR);
	}

	/// <summary>
	/// Rearranges the plain chips among their slots; they slide to their new places.
	/// </summary>
	public IEnumerator Shuffle(bool force) {
		List<Slot> slots = new List<Slot>();
		List<Chip> chips = new List<Chip>();
		foreach (SimpleChip c in FindObjectsOfType<SimpleChip>()) {
			if (c.chip.destroing || c.chip.parentSlot == null) continue;
			slots.Add(c.chip.parentSlot.slot);
			chips.Add(c.chip);
		}
		Util.Utils.Shuffle(chips);
		for (int i = 0; i < chips.Count; i++) slots[i].GetComponent<SlotForChip>().SetChip(chips[i]);
		yield return null;
		while (!CanIMatch()) yield return null;
		// A press that started the shuffle left its chip marked.
		foreach (Slot s in slots) ControlAssistant.main.blockColorWhite(s);
	}
}
