/*
 * Label showing the level's first-star score, set each time the object is enabled; nothing here
 * changes it afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TargetScoreCounter : MonoBehaviour {

    private Text label;

    private void Awake() {
        label = GetComponent<Text>();
    }

    private void OnEnable() {
        if (LevelProfile.main != null)
            label.text = LevelProfile.main.firstStarScore.ToString();
    }
}
