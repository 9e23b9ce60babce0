/*
 * UpdateIcon fetches and caches the attached Image the first time it is called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class MuteIcon : MonoBehaviour
{
	Image image;
	public Sprite on;
	public Sprite off;
	public void UpdateIcon()
	{
		if (!image)
		{
			image = GetComponent<Image>();
		}
	}
}
