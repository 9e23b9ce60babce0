/*
 * Once its chip lands and matching is allowed, this effect plays its animation. It clears cells
 * outward from its slot along the row, the column and both diagonals, one ring every 0.05 s for 11
 * steps. It then waits for the animation to end and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class CrossCrossMixEffect : BombMixEffect {
	private int sx, sy;	
		
	void Start () {
		StartCoroutine(MixEffect());
	}
	
	IEnumerator MixEffect() {
		yield return 0;
		Chip ch = GetChip ();
		while (ch.parentSlot == null)
			yield return 0;
		transform.position = ch.parentSlot.transform.position;
		while (SessionAssistant.main.CanIMatch () == false)
			yield return 0;
		SessionAssistant.main.matching += 1;
		SessionAssistant.main.EventCounter ();		
		GetComponent<Animation> ().Play ();
		sx = ch.parentSlot.slot.x;
		sy = ch.parentSlot.slot.y;				
		yield return new WaitForSeconds (0.3f);
		FieldAssistant.main.JellyCrush (sx, sy);		
		for (int i = 1; i < 12; i++) {						
			Crush (sx + i, sy + i);
			Crush (sx + i, sy);
			Crush (sx + i, sy - i);
			Crush (sx, sy + i);
			Crush (sx, sy - i);
			Crush (sx - i, sy + i);
			Crush (sx - i, sy);
			Crush (sx - i, sy - i);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(0.2f);
		SessionAssistant.main.matching -= 1;
		while (GetComponent<Animation> ().isPlaying) {
			yield return 0;
		}
		FieldAssistant.main.BlockCrush (sx, sy, false);
		destroingLock = false;
		DestroyChipFunction ();		
	}	
	
	void Crush (int x, int y) {
		if (!CheckTarget (x, y))
			return;
		Slot slot = FieldAssistant.main.GetSlot (x, y);
		FieldAssistant.main.BlockCrush (x, y, false);
		FieldAssistant.main.JellyCrush (x, y);
		// Both the slot and its chip are tested before destroying, since a cell may lack either.
		if (slot && slot.GetChip ())
			slot.GetChip ().DestroyChip ();
	}
	
	/// <summary>
	/// Accepts a cell on the same row, column or either diagonal through (sx, sy). For example,
	/// with sx=3 and sy=2 the cell (5,4) passes because 5-4 equals 3-2.
	/// </summary>
	bool CheckTarget (int x, int y) {
		if (x == sx)
			return true;
		if (y == sy)
			return true;
		if (x - y == sx - sy)
			return true;
		if (x + y == sx + sy)
			return true;
		return false;
	}
}
