using UnityEngine;

/// <summary>
/// A lightning line drawn between two objects for a moment.
/// </summary>
public class Lightning : MonoBehaviour {
	public static void CreateLightning(int count, Transform from, Transform to, Color color) {
		Lightning l = new GameObject("Lightning").AddComponent<Lightning>();
		LineRenderer line = l.gameObject.AddComponent<LineRenderer>();
		line.material.color = color;
		line.positionCount = count + 1;
		// count zigzag segments from one end to the other.
		for (int i = 0; i <= count; i++) {
			Vector3 p = Vector3.Lerp(from.position, to.position, (float)i / count);
			line.SetPosition(i, i == 0 || i == count ? p : p + (Vector3)(Random.insideUnitCircle * 10f));
		}
		Destroy(l.gameObject, 0.3f);
	}
}
