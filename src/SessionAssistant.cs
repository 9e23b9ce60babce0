using UnityEngine;
using System.Collections;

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

	public void StartSession(FieldTarget target, Limitation limitation) {
	}

	public bool CanIWait() {
		return false;
	}

	public bool CanIMatch() {
		return false;
	}

	public void EventCounter() {
	}

	public void nextTurn() {
	}

	public void setScore(int value) {
	}

	public IEnumerator Shuffle(bool force) {
		yield break;
	}
}
