/*
 * Shows the session score on a Slider as a fraction of the level's third-star score, easing the
 * shown value toward the real one each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class ScoreBar : MonoBehaviour {

    private Slider slider;
    private float target;
    private float current;
    private int max;
    	
    private void Awake() {
        slider = GetComponent<Slider>();
    }

    private void OnEnable() {
        if (SessionAssistant.main == null)
            return;

        // Starting from the present score means re-enabling the bar does not replay the fill from
        // zero.
        current = SessionAssistant.main.score;
        
        if (LevelProfile.main != null)
            max = LevelProfile.main.thirdStarScore;
    }

    private void Update() {
        if (SessionAssistant.main == null)
            return;

        target = SessionAssistant.main.score;
        
        // The step is a third of the remaining gap per second, so motion slows near the target;
        // with current 0, target 300 and deltaTime 0.02 the step is 2, and CeilToInt rounds any
        // fractional result up.
        current = Mathf.CeilToInt(Mathf.MoveTowards(current, target, Time.deltaTime * (target - current) / 3f));

        slider.value = (current) / (max);
    }
}
