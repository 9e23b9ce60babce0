using UnityEngine;

/// <summary>
/// A piece on the Triangles board; id is its colour.
/// </summary>
public class Chip : MonoBehaviour {
	// Colour of each chip id.
	public static Color[] colors = {
		new Color(1f, 0.2f, 0.2f, 1f),
		new Color(0.2f, 0.8f, 0.2f, 1f),
		new Color(0.2f, 0.4f, 1f, 1f),
		new Color(1f, 0.9f, 0.2f, 1f),
		new Color(0.7f, 0.3f, 0.9f, 1f),
		new Color(1f, 0.6f, 0.1f, 1f)
	};

	public int id;
	public string chipType;
	public SlotForChip parentSlot;
	public bool destroing;

	public void DestroyChip() {
	}

	public void ParentRemove() {
	}
}
