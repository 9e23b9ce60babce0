using UnityEngine;

/// <summary>
/// An obstacle on a slot, broken by matches beside it or by the hammer.
/// </summary>
public class Block : MonoBehaviour {
	public void BlockCrush() {
		Destroy(gameObject);
	}
}
