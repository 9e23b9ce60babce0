/*
 * Runs as a coroutine. It first waits until its chip sits in a slot and the session allows
 * waiting. It then picks one random live chip of each of six colors and turns each into the
 * targetBomb powerup with a lightning bolt. It detonates them one by one, then crushes its own
 * cell and destroys itself. SessionAssistant.main.matching stays raised by one from the start of
 * this work until the detonations end.
 */
using UnityEngine;
using System.Collections;

public class ColorMixEffect : BombMixEffect {
	public Powerup targetBomb;
	// Use this for initialization
	void Start () {
		StartCoroutine(MixEffect());
	}		
	IEnumerator MixEffect() {			
		yield return 0;
		Chip ch = GetChip ();
		while (ch.parentSlot == null)
			yield return 0;
		transform.position = ch.parentSlot.transform.position;
		while (SessionAssistant.main.CanIWait() == false)
			yield return 0;
		SessionAssistant.main.matching += 1;				
		SessionAssistant.main.EventCounter ();
		int sx = ch.parentSlot.slot.x;
		int sy = ch.parentSlot.slot.y;
		SimpleChip[] allChips = FindObjectsOfType<SimpleChip> ();
		// Chip ids index these six buckets directly, so ids are expected in 0–5. Chips already
		// being destroyed, or not placed in a slot, are skipped.
		System.Collections.Generic.List<SimpleChip> []sorted = new System.Collections.Generic.List<SimpleChip>[6];
		int[] count = new int[6];
		foreach (SimpleChip ch2 in allChips) {
			if (ch2.chip.destroing)
				continue;
			if (ch2.chip.parentSlot == null)
				continue;
			count[ch2.chip.id]++;
			if (sorted[ch2.chip.id] == null)
				sorted[ch2.chip.id] = new System.Collections.Generic.List<SimpleChip>();
			sorted[ch2.chip.id].Add(ch2);
		}		
		//sorted
		System.Collections.Generic.List<SlotForChip> target = new System.Collections.Generic.List<SlotForChip> ();
		for (int i = 0; i<6;i++) {
			if (sorted[i] != null && sorted[i].Count > 0)
				target.Add (sorted[i][Random.Range (0, sorted[i].Count)].chip.parentSlot);
		}
		for (int i = 0; i < target.Count; i+= 1) {					
			int x1 = target[i].slot.x;
			int y1 = target[i].slot.y;			
			target[i].SetChip(FieldAssistant.main.AddPowerup (x1, y1, targetBomb));
			Lightning.CreateLightning(3, transform, target[i].transform, Chip.colors[target[i].chip.id]);
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.3f);
		SessionAssistant.main.EventCounter ();
		// Targets are detonated 0.2 s apart, and a slot whose chip is already gone is skipped.
		for (int i = 0; i < target.Count; i+= 1) {
			if (target[i].chip)
				target[i].chip.DestroyChip();
			yield return new WaitForSeconds(0.2f);
		}			
		yield return new WaitForSeconds(0.4f);
		SessionAssistant.main.matching -= 1;			
		FieldAssistant.main.BlockCrush (sx, sy, false);
		FieldAssistant.main.JellyCrush(sx, sy);
		destroingLock = false;
		DestroyChipFunction ();
	}
}
