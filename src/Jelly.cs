using UnityEngine;

/// <summary>
/// Pollution under a slot, cleaned by a match on that slot.
/// </summary>
public class Jelly : MonoBehaviour {
}
