/*
 * Once at Start, sets local scale to the reciprocal of the parent's, so a parent scale of 2 gives
 * 0.5.
 */
using UnityEngine;

namespace EVROVEL.Util {
	public class IgnoreParentScaleComponent : MonoBehaviour {

		void Start () {
			if (transform.parent != null) {
				transform.localScale = inverseVector (transform.parent.localScale);
			}
		}

		private Vector3 inverseVector (Vector3 _input) {
			Vector3 result = Vector3.one;
			// A zero axis keeps 1 instead of dividing.
			if (_input.x != 0) {
				result.x = 1 / _input.x;
			}
			if (_input.y != 0) {
				result.y = 1 / _input.y;
			}
			if (_input.z != 0) {
				result.z = 1 / _input.z;
			}
			return result;
		}
	}
}
