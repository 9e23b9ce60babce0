/*
 * Assigns one random sprite from sprites at start, then removes only this component.
 */
using UnityEngine;

[RequireComponent (typeof (SpriteRenderer))]
public class RandomSprite : MonoBehaviour {
	public Sprite[] sprites;
	// Use this for initialization
	void Start () {
		int idx = Random.Range (0, sprites.Length);
		GetComponent<SpriteRenderer> ().sprite = sprites[idx];
		Destroy (this);
	}
}
