using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Triangles board: builds the field of slots and chips, refills it and changes it.
/// </summary>
public class FieldAssistant : MonoBehaviour {
	public static FieldAssistant main;

	// Colour name of each chip id, used in prefab names (block_red, line_red, ...).
	public static string[] chipTypes = { "red", "green", "blue", "yellow", "violet", "orange" };

	// Two bombs side by side combine: the pair names the mix.
	static Dictionary<BombPair, string> mixes = new Dictionary<BombPair, string> {
		{ new BombPair("SimpleBomb", "SimpleBomb"), "CrossCross" },
		{ new BombPair("SimpleBomb", "ColorBomb"), "ColorMix" },
		{ new BombPair("ColorBomb", "ColorBomb"), "ColorMix" }
	};

	// True while every chip sits in its slot and no slot waits for one.
	public bool still;

	Slot[,] slots;
	Transform field;
	int sugarDrops;

	void Awake() {
		main = this;
	}

	/// <summary>
	/// Builds LevelProfile.main's slots, centred on this object at ControlAssistant.getPoint's layout,
	/// each with a chip of the level's colours or the special cell the level asks for.
	/// </summary>
	public void CreateField() {
		LevelProfile p = LevelProfile.main;
		if (field) Destroy(field.gameObject);
		field = new GameObject("Slots").transform;
		field.SetParent(transform, false);
		field.localPosition = new Vector3(-(p.width - 1) * 30f, -(p.height - 1) * 30f - 15f, 0f);
		slots = new Slot[p.width, p.height];
		// Sugar drops start where the level puts them; more come with the refill.
		sugarDrops = p.targetSugarDropsCount;
		int drops = 0;
		for (int x = 0; x < p.width; x++) {
			for (int y = 0; y < p.height; y++) {
				Slot s = ContentAssistant.main.GetItem<Slot>("Slot");
				s.name = "Slot_" + x + "_" + y;
				s.x = x;
				s.y = y;
				s.transform.SetParent(field, false);
				s.transform.localPosition = new Vector3(x * 60, x % 2 == 0 ? y * 60 : y * 60 + 30, 0);
				slots[x, y] = s;
				char c = p.GetCell(x, y);
				if (c == 'B') Put(s, "Block");
				else if (c == 'W') Put(s, "Weed");
				else if (c == 'S') NewChip(s, "Stone", 0);
				else if (c == 'D') NewChip(s, "SugarDrop", 0);
				else NewChip(s, RandomChip(), 0);
				if (c == 'J') Put(s, "Jelly");
				if (c == 'L') GetNewLight(x, y);
				if (c == 'b') AddPowerup(x, y, Powerup.SimpleBomb);
				if (c == 'c') AddPowerup(x, y, Powerup.ColorBomb);
				if (c == 'D') drops++;
			}
		}
		sugarDrops = drops;
	}

	string RandomChip() {
		LevelProfile p = LevelProfile.main;
		if (p.target == FieldTarget.SugarDrop && sugarDrops < p.targetSugarDropsCount && Random.value < 0.15f) {
			sugarDrops++;
			return "SugarDrop";
		}
		return "chip_" + chipTypes[Random.Range(0, p.colorCount)];
	}

	Chip NewChip(Slot _slot, string _name, float _fall) {
		Chip c = ContentAssistant.main.GetItem<Chip>(_name);
		c.name = _name;
		_slot.GetComponent<SlotForChip>().SetChip(c);
		c.transform.localPosition = new Vector3(0, _fall, 0);
		return c;
	}

	GameObject Put(Slot _slot, string _name) {
		GameObject go = ContentAssistant.main.GetItem(_name);
		go.name = _name;
		go.transform.SetParent(_slot.transform, false);
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	bool Blocked(Slot _slot) {
		return _slot.GetComponentInChildren<Block>() || _slot.GetComponentInChildren<Weed>();
	}

	/// <summary>
	/// Refills the board once no effect is changing it: each empty slot takes the next chip above it
	/// in its column (a block stops the fall), else a new chip drops in from above. Sugar drops leave
	/// at the bottom row.
	/// </summary>
	void Update() {
		if (slots == null) return;
		int w = slots.GetLength(0), h = slots.GetLength(1);
		bool bStill = true;
		for (int x = 0; x < w; x++) {
			int n = 0;
			for (int y = 0; y < h; y++) {
				Slot s = slots[x, y];
				Chip c = s.GetChip();
				if (c) {
					if (c.transform.localPosition != Vector3.zero) bStill = false;
					else if (y == 0 && c.chipType == "SugarDrop" && !c.destroing) {
						c.ParentRemove();
						Destroy(c.gameObject);
						SessionAssistant.main.targetSugarDropsCount--;
						SessionAssistant.main.EventCounter();
						bStill = false;
					}
					continue;
				}
				if (Blocked(s)) continue;
				bStill = false;
				if (SessionAssistant.main.matching > 0) continue;
				Chip above = null;
				for (int k = y + 1; k < h && !above; k++) {
					Chip a = slots[x, k].GetChip();
					if (Blocked(slots[x, k]) || (a && a.destroing)) break;
					above = a;
				}
				if (above) s.GetComponent<SlotForChip>().SetChip(above);
				else NewChip(s, RandomChip(), 60 * (h - y + n++));
			}
		}
		still = bStill;
	}

	public Slot GetSlot(int x, int y) {
		if (slots == null || x < 0 || y < 0 || x >= slots.GetLength(0) || y >= slots.GetLength(1)) return null;
		return slots[x, y];
	}

	/// <summary>
	/// The six slots around (x, y): above and below, and two in each next column (from an odd column
	/// rows y and y+1, from an even one rows y and y-1), as ControlAssistant chains them.
	/// </summary>
	List<Slot> Neighbours(int x, int y) {
		int d = x % 2 == 0 ? -1 : 1;
		int[] nx = { x, x, x - 1, x - 1, x + 1, x + 1 };
		int[] ny = { y - 1, y + 1, y, y + d, y, y + d };
		List<Slot> list = new List<Slot>();
		for (int i = 0; i < 6; i++) {
			if (GetSlot(nx[i], ny[i])) list.Add(GetSlot(nx[i], ny[i]));
		}
		return list;
	}

	/// <summary>
	/// Breaks the block or weed at (x, y) and, with radius, those around it, where stones roll away
	/// too.
	/// </summary>
	public void BlockCrush(int x, int y, bool radius) {
		List<Slot> list = radius ? Neighbours(x, y) : new List<Slot>();
		list.Add(GetSlot(x, y));
		foreach (Slot s in list) {
			if (!s) continue;
			foreach (Block b in s.GetComponentsInChildren<Block>()) b.BlockCrush();
			foreach (Weed wd in s.GetComponentsInChildren<Weed>()) wd.BlockCrush();
			Chip c = s.GetChip();
			if (radius && c && c.GetComponent<StoneChip>()) c.DestroyChip();
		}
	}

	public void JellyCrush(int x, int y) {
		Slot s = GetSlot(x, y);
		if (!s) return;
		foreach (Jelly j in s.GetComponentsInChildren<Jelly>()) Destroy(j.gameObject);
	}

	public void GetNewLight(int x, int y) {
		Slot s = GetSlot(x, y);
		if (s && !s.GetLight()) Put(s, "Light");
	}

	/// <summary>
	/// Puts a bomb of that kind in place of the chip at (x, y), in its colour.
	/// </summary>
	public Chip AddPowerup(int x, int y, Powerup powerup) {
		Slot s = GetSlot(x, y);
		Chip old = s.GetChip();
		int id = old && old.id >= 0 ? old.id : Random.Range(0, LevelProfile.main.colorCount);
		if (old) {
			old.ParentRemove();
			Destroy(old.gameObject);
		}
		return NewChip(s, powerup + "_" + chipTypes[id], 0);
	}

	/// <summary>
	/// A bomb taken off the board at _slot goes off. Beside another bomb, the two combine: the pair
	/// names the mix that the other bomb's chip then carries out. Alone, a simple bomb crushes the
	/// chips around it and a colour bomb every chip of its colour.
	/// </summary>
	public void Explode(Powerup _powerup, int _id, Slot _slot) {
		foreach (Slot s in Neighbours(_slot.x, _slot.y)) {
			Chip c = s.GetChip();
			if (!c || c.destroing || c.powerup == Powerup.None) continue;
			if (mixes[new BombPair(_powerup.ToString(), c.powerup.ToString())] == "CrossCross") c.gameObject.AddComponent<CrossCrossMixEffect>();
			else c.gameObject.AddComponent<ColorMixEffect>().targetBomb = Powerup.SimpleBomb;
			c.DestroyChip();
			return;
		}
		if (_powerup == Powerup.SimpleBomb) {
			foreach (Slot s in Neighbours(_slot.x, _slot.y)) s.CrushChip();
		}
		else {
			foreach (Slot s in slots) {
				if (s.GetChip() && s.GetChip().id == _id) s.CrushChip();
			}
		}
	}
}
