/*
 * When enabled, shows the best score saved in PlayerPrefs for the current level, or blank text
 * when no level profile exists.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class BestScoreCounter : MonoBehaviour
{
	Text text;
	void Awake()
	{
		text = GetComponent<Text>();
	}
	void OnEnable()
	{
		if (LevelProfile.main != null)
		{
			int bestscore = PlayerPrefs.GetInt("Best_Score_" + LevelProfile.main.level.ToString());
			text.text = bestscore.ToString();
		}
		else
		{
			text.text = string.Empty;
		}
	}
}
