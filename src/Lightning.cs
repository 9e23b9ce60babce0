using UnityEngine;

/// <summary>
/// A lightning line drawn between two objects.
/// </summary>
public class Lightning : MonoBehaviour {
	public static void CreateLightning(int count, Transform from, Transform to, Color color) {
	}
}
