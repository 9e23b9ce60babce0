/*
 * Resets world rotation to identity every frame, so the object stays upright while its parent
 * turns.
 */
using UnityEngine;

namespace EVROVEL.Util {
	public class IgnoreRotationComponent : MonoBehaviour {

		void Update () {
			transform.rotation = Quaternion.identity;
		}
	}
}
