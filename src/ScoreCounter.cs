/*
 * Text label that counts up toward the session score, easing each frame at a rate scaled by
 * updateSpeed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ScoreCounter : MonoBehaviour {

    private Text label;
    private int target;
    private int current;
    public float updateSpeed = 1f; 
	
    private void Awake() {
        label = GetComponent<Text>();
    }

    private void OnEnable() {
        current = SessionAssistant.main.score;
    }

    private void Update() {
        target = SessionAssistant.main.score;
        
        // The step is the gap times updateSpeed per second; e.g. gap 100, deltaTime 0.016 and
        // speed 1 give 1.6, which is rounded up to 2.
        current = Mathf.CeilToInt(Mathf.MoveTowards(current, target, Time.deltaTime * (target - current) * updateSpeed));

        label.text = current.ToString();
    }
}
