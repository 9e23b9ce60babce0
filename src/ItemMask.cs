using UnityEngine;

/// <summary>
/// Shows its children by the count of one item.
/// </summary>
public class ItemMask : MonoBehaviour {
	public void Refresh() {
	}
}
