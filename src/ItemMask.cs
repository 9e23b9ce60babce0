using UnityEngine;
using TELLAVEL.Global;

/// <summary>
/// Shows its children while the player has some of one item ("Hammer" or "Shuffler").
/// </summary>
public class ItemMask : MonoBehaviour {
	public string itemID;

	void OnEnable() {
		Refresh();
	}

	public void Refresh() {
		int count = itemID == "Hammer" ? scGlobal.iHammer : scGlobal.iShuffler;
		foreach (Transform child in transform) child.gameObject.SetActive(count > 0);
	}
}
