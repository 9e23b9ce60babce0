using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ItemCounter : MonoBehaviour
{
	Text label;
	public string itemID;
	void Awake()
	{
		label = GetComponent<Text>();
	}
	void OnEnable()
	{
		Refresh();
	}
	public void Refresh()
	{
	}
	/// <summary>
	/// Refreshes every ItemCounter and ItemMask found by a full scene object search.
	/// </summary>
	public static void RefreshAll()
	{
		foreach(var item in FindObjectsOfType<ItemCounter>())
		{
			item.Refresh();
		}
		foreach(var mask in FindObjectsOfType<ItemMask>())
		{
			mask.Refresh();
		}
	}
}
