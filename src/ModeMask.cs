/*
 * When enabled, shows or hides all direct children depending on whether the current level's target
 * is in visibleMask.
 */
using UnityEngine;

public class ModeMask : MonoBehaviour
{
	public FieldTarget[] visibleMask;
	void OnEnable()
	{
		Refresh();
	}
	void Refresh()
	{
		// Children are hidden when there is no level profile or visibleMask is empty.
		if (LevelProfile.main == null)
		{
			SetVisible(false);
			return;
		}
		bool can = false;
		foreach(var mask in visibleMask)
		{
			if (mask == LevelProfile.main.target)
			{
				can = true;
				break;
			}
		}
		SetVisible(can);
	}
	void SetVisible(bool v)
	{
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(v);
		}
	}
}
