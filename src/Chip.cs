using UnityEngine;

/// <summary>
/// A piece on the Triangles board; id is its colour (below zero: a piece of no colour that cannot be
/// chained, as a stone or a sugar drop).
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
	public Powerup powerup;

	void Update() {
		// Falls (or slides, after a shuffle) into its slot.
		if (transform.localPosition != Vector3.zero)
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, Vector3.zero, 1200f * Time.deltaTime);
	}

	/// <summary>
	/// Counts the chip against its colour's goal, scores it and takes it off the board; a stone rolls
	/// away, a bomb goes off. A sugar drop stays: it leaves only at the bottom row.
	/// </summary>
	public void DestroyChip() {
		if (destroing || chipType == "SugarDrop") return;
		destroing = true;
		if (id >= 0) {
			if (SessionAssistant.main.countOfEachTargetCount[id] > 0) SessionAssistant.main.countOfEachTargetCount[id]--;
			SessionAssistant.main.setScore(10);
		}
		// A chip carrying a mix stays until the mix ends.
		if (GetComponent<BombMixEffect>()) return;
		if (GetComponent<StoneChip>()) {
			SendMessage("DestroyChipFunction");
			return;
		}
		Slot slot = parentSlot ? parentSlot.slot : null;
		ContentAssistant.main.GetItem("CrushEffect", transform.position);
		ParentRemove();
		Destroy(gameObject);
		if (powerup != Powerup.None && slot) FieldAssistant.main.Explode(powerup, id, slot);
	}

	public void ParentRemove() {
		if (parentSlot != null && parentSlot.chip == this) parentSlot.chip = null;
		parentSlot = null;
	}
}
