using UnityEngine;

/// <summary>
/// A plain coloured chip.
/// </summary>
public class SimpleChip : MonoBehaviour {
	public Chip chip;

	void Awake() {
		chip = GetComponent<Chip>();
	}
}
