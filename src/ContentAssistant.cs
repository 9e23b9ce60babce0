/*
 * Keeps a name-to-prefab table built from the inspector list in Awake and hands out fresh clones,
 * optionally placed and rotated; callers reach it through the static main reference, so Awake must
 * run before any GetItem call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContentAssistant : MonoBehaviour
{
	Dictionary<string, GameObject> content = new Dictionary<string, GameObject>();

	public static ContentAssistant main;

	[System.Serializable]
	public struct ContentAssistantItem
	{
		public GameObject item;
		public string category;
	}
	public List<ContentAssistantItem> cItems;

	GameObject zObj;
	void Awake()
	{
		main = this;
		content.Clear();
		for (int i = 0; i < cItems.Count; i++)
		{
			// Keys are the prefabs' object names, not the category, so two items with the same
			// name make Add throw and a missing key throws on lookup.
			content.Add(cItems[i].item.name, cItems[i].item);
		}
	}

	public T GetItem<T>(string key) where T : Component
    {
		return GameObject.Instantiate(content[key]).GetComponent<T>();
    }
	public GameObject GetItem(string key)
	{
		return GameObject.Instantiate(content[key]);
	}
	public T GetItem<T>(string key, Vector3 position) where T : Component
	{
		zObj = GetItem(key);
		zObj.transform.position = position;
		return zObj.GetComponent<T>();
	}
	public GameObject GetItem(string key, Vector3 position)
	{
		zObj = GetItem(key);
		zObj.transform.position = position;
		return zObj;
	}
	public GameObject GetItem(string key, Vector3 position, Quaternion rotation)
	{
		zObj = GetItem(key, position);
		zObj.transform.rotation = rotation;
		return zObj;
	}
}
