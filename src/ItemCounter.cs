/*
 * Shows the stock of an in-game item in the attached Text.
 */
using UnityEngine;
using UnityEngine.UI;
using TELLAVEL.Global;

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
		// Any itemID other than "Hammer" shows the shuffler count.
		label.text = (itemID == "Hammer" ? scGlobal.iHammer : scGlobal.iShuffler).ToString();
	}
	/// <summary>
	/// Call after an item count changes; it refreshes every ItemCounter and ItemMask in the scene.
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
