using UnityEngine;

/// <summary>
/// Locks a level button until its level is open.
/// </summary>
public class LevelButtonLocker : MonoBehaviour {
	public bool IsLocked() {
		return false;
	}
}
