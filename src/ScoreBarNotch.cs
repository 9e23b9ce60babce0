/*
 * Places a star-threshold marker along its parent bar. The chosen star's score divided by the
 * third-star score gives a 0–1 fraction, which is scaled to the parent's width once on enable.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class ScoreBarNotch : MonoBehaviour {

    private RectTransform rect;
    public StarType star;

    private void Awake() {
        rect = GetComponent<RectTransform>();
    }

    private void OnEnable() {
        if (LevelProfile.main == null)
            return;

        // A star value outside the three cases leaves x at 0, so the marker sits at the bar's
        // start.
        float x = 0f;
        float max = LevelProfile.main.thirdStarScore;

        switch (star) {
            case StarType.First:
                x = LevelProfile.main.firstStarScore;
                break;
            case StarType.Second:
                x = LevelProfile.main.secondStarScore;
                break;
            case StarType.Third:
                x = LevelProfile.main.thirdStarScore;
                break;
        }

        x /= (max);

        Vector2 pos = rect.anchoredPosition;

        // Subtracting half the marker's own width centres it on the point; e.g. first star 1000,
        // third 4000, parent width 400 and marker width 20 give 0.25 × 400 − 10 = 90.
        pos.x = x * ((RectTransform)transform.parent).rect.width- rect.rect.width / 2f;

        rect.anchoredPosition = pos;
    }
}
