/*
 * Schedules destruction lifeTime seconds after Start; a zero or negative value keeps the object.
 */
using UnityEngine;

namespace EVROVEL.Util {
	public class SelfDestructiveComponent : MonoBehaviour {

		public float lifeTime;

		void Start () {
			if (lifeTime > 0f) {
				Destroy (gameObject, lifeTime);
			}
		}
	}
}
