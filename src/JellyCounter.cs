/*
 * Shows how many Jelly objects exist, recounting at most every 0.3 seconds of unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class JellyCounter : MonoBehaviour
{
	Text label;
	int count;
	float lastUpdate;
	void Awake()
	{
		label = GetComponent<Text>();
	}
	void OnEnable()
	{
		// A time far in the past makes the Update call below recount at once, since -9e9 + 0.3 is
		// below any game time.
		lastUpdate = -9000000000.0f;
		Update();
	}
	void Update()
	{
		if (lastUpdate + 0.3f > Time.unscaledTime) return;
		lastUpdate = Time.unscaledTime;
		count = FindObjectsOfType<Jelly>().Length;
		label.text = count.ToString();
	}
}
