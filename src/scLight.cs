using UnityEngine;

/// <summary>
/// Light on a slot; a lit match spreads it.
/// </summary>
public class scLight : MonoBehaviour {
}
