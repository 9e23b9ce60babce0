/*
 * Picks a per-step rotation once at Start and applies it on every physics step, so the spin speed
 * follows the fixed timestep.
 */
using UnityEngine;

namespace EVROVEL.Util {
	public class SpinRandomizer : MonoBehaviour {

		public Vector3 spinAngleCenter = Vector3.zero;
		public Vector3 spinAngleMinSpread = new Vector3(0, 0, 5); //the angles you set in the editor are symetrical, just like the upper line
		public Vector3 spinAngleMaxSpread = new Vector3(0, 0, 10);
		private Vector3 _actualSpinAngle;

		void Start () {
			// Each axis takes a magnitude between its min and max spread with a random sign, so
			// the defaults turn z by 5 to 10 degrees per step in either direction.
			_actualSpinAngle = new Vector3(spinAngleCenter.x + Random.Range(spinAngleMinSpread.x, spinAngleMaxSpread.x) * (Random.Range(0f, 1f) < 0.5f ? -1f : 1f),
				spinAngleCenter.y + Random.Range(spinAngleMinSpread.y, spinAngleMaxSpread.y) * (Random.Range(0f, 1f) < 0.5f ? -1f : 1f),
				spinAngleCenter.z + Random.Range(spinAngleMinSpread.z, spinAngleMaxSpread.z) * (Random.Range(0f, 1f) < 0.5f ? -1f : 1f));
		}

		void FixedUpdate () {
			transform.Rotate (_actualSpinAngle);
		}
	}
}
