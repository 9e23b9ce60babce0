/*
 * Every frame, writes the session's movesCount into the attached Text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class MoveCounter : MonoBehaviour
{
	Text label;
	void Awake()
	{
		label = GetComponent<Text>();
	}
	void Update()
	{
		label.text = SessionAssistant.main.movesCount.ToString();
	}

}
