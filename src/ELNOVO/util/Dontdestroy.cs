/*
 * Keeps this object alive across scene loads and sets a 60 fps frame-rate target.
 */
using UnityEngine;

namespace ELNOVO.util
{
	public class Dontdestroy : MonoBehaviour {
		void Awake()
		{
			DontDestroyOnLoad(gameObject);

			Application.targetFrameRate = 60;
		}
	}
}
