/*
 * When enabled, labels the attached Text with "Level " and the current level number, or leaves it
 * blank without a level profile.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LevelCounter : MonoBehaviour
{
	Text label;
	void Awake()
	{
		label = GetComponent<Text>();
	}
	void OnEnable()
	{
		if (LevelProfile.main != null)
		{
			label.text = "Level " + LevelProfile.main.level.ToString();
		}
		else
		{
			label.text = string.Empty;
		}
	}
}
