using UnityEngine;

/// <summary>
/// A weed obstacle on a slot, broken by matches beside it or by the hammer.
/// </summary>
public class Weed : MonoBehaviour {
	public void BlockCrush() {
		Destroy(gameObject);
	}
}
