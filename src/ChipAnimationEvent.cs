/*
 * Cross-fades the attached Animation to the named clip over 0.2 seconds.
 */
using UnityEngine;

public class ChipAnimationEvent : MonoBehaviour
{
    void PlayAnimation(string name)
    {
        GetComponent<Animation>().CrossFade(name, 0.2f);
    }
}
