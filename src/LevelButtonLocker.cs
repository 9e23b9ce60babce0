using UnityEngine;
using BO.Global;

/// <summary>
/// Locks a level button until its level is open: the levels cleared so far and the next one.
/// </summary>
public class LevelButtonLocker : MonoBehaviour {
	public bool IsLocked() {
		return GetComponent<LevelButton>().profile.level > GLOBAL.iGameLevel[(int)DEFINE.GAMETYPE.TA] + 1;
	}
}
