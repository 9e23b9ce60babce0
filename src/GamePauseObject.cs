/*
 * Counts enabled instances in a shared static and calls SetPause with true only when none remain
 * enabled.
 */
using UnityEngine;

public class GamePauseObject : MonoBehaviour
{
	static int activeObjectsCount = 0;
	void OnEnable()
	{
		activeObjectsCount++;
		PauseUpdate();
	}
	void OnDisable()
	{
		activeObjectsCount--;
		PauseUpdate();
	}
	void PauseUpdate()
	{
		if (UIServer.main != null)
		{
			UIServer.main.SetPause(activeObjectsCount == 0);
		}
	}
}
