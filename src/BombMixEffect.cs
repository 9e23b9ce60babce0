using UnityEngine;

/// <summary>
/// Base of the effects of two bombs combined; it sits on the chip of the second bomb, which stays in
/// its slot (destroingLock) until the effect ends.
/// </summary>
public class BombMixEffect : MonoBehaviour {
	public bool destroingLock = true;

	public Chip GetChip() {
		return GetComponent<Chip>();
	}

	public void DestroyChipFunction() {
		if (destroingLock) return;
		GetChip().ParentRemove();
		Destroy(gameObject);
	}
}
