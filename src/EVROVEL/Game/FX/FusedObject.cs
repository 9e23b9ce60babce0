/*
 * Destroys its own game object after a delay; subclasses override destroyIn to do their cleanup
 * before that delayed destruction.
 */
using UnityEngine;

namespace EVROVEL.Game.FX
{
	public class FusedObject : MonoBehaviour
	{
		public float fuseTime = 1.0f;

		public FusedObject ()
		{

		}

		public virtual void destroyIn (float _fuseTime)
		{
			Object.Destroy (gameObject, _fuseTime);
		}

	}

}
