/*
 * Shows a count and icon for each of six target colours, but only when the level's target is one
 * listed in the sibling ModeMask.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorTargetBar : MonoBehaviour
{
	public Transform[] items;
	public Text[] counters;
	ModeMask modeMask;
	void Awake()
	{
		modeMask = GetComponent<ModeMask>();
	}
	void OnEnable()
	{
		if (!modeMask) return;
		// A non-matching target leaves active false and hides all six items. With no ModeMask,
		// active keeps its default of true.
		active = false;
		foreach(var mask in modeMask.visibleMask)
		{
			if (LevelProfile.main.target == mask) { active = true; return; }
		}
		for(int i=0; i<6; i++)
		{
			items[i].gameObject.SetActive(false);
		}
	}
	bool active = true;
	int count;
	void Update()
	{
		if (!active) return;
		// Assumes items, counters and countOfEachTargetCount each have at least six entries. An
		// item is hidden once its count reaches zero.
		for(int i=0; i<6; i++)
		{
			count = SessionAssistant.main.countOfEachTargetCount[i];
			counters[i].text = count.ToString();
			items[i].gameObject.SetActive(count > 0);
		}
	}
}
