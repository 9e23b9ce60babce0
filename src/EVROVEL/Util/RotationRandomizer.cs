/*
 * Once at Start, sets a random world rotation: each Euler angle is the center plus a uniform
 * offset within plus or minus the spread, and the defaults give z anywhere from -180 to 180.
 */
using UnityEngine;

namespace EVROVEL.Util {
	public class RotationRandomizer : MonoBehaviour {
		public Vector3 rotationCenter = Vector3.zero;
		public Vector3 rotationSpread = new Vector3(0, 0, 180);

		void Start () {
			Vector3 actualErrorAngles = new Vector3(rotationCenter.x + Random.Range(-rotationSpread.x, rotationSpread.x),
				rotationCenter.y + Random.Range(-rotationSpread.y, rotationSpread.y),
				rotationCenter.z + Random.Range(-rotationSpread.z, rotationSpread.z));
			transform.rotation = Quaternion.Euler (actualErrorAngles);
		}
	}
}
