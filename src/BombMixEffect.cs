using UnityEngine;

/// <summary>
/// Base of the effects of two bombs combined.
/// </summary>
public class BombMixEffect : MonoBehaviour {
	public bool destroingLock;

	public Chip GetChip() {
		return null;
	}

	public void DestroyChipFunction() {
	}
}
