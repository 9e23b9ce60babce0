/*
 * An obstacle with a random size level. It ends the round when a player enters its trigger, and it
 * is removed on that hit or on contact with a body tagged PaddleBar. On removal it leaves its
 * particle child to fade out and spawns a destroy effect.
 */
using UnityEngine;

using EVROVEL.Game.FX;

namespace EVROVEL.Game
{
	public class ObstacleBehavior : MonoBehaviour
	{
		public FusedParticle particlePart;
		public GameObject destroyFX;

		private int _scaleLevel = 1;

		public int minScaleLevel = 1;
		public int maxScaleLevel = 3;

		public float baseScale = 0.1f;
		public float scaleIncrement = 0.3f;

		public ObstacleBehavior ()
		{

		}

		private void Start ()
		{
			// The +1 makes maxScaleLevel reachable, since integer Random.Range excludes its
			// maximum.
			_scaleLevel = Random.Range (minScaleLevel, maxScaleLevel + 1);

			transform.localScale = Vector3.one * (baseScale + (_scaleLevel * scaleIncrement));
		}

		private void OnTriggerEnter2D (Collider2D _other)
		{
			if (GameControl.isPlaying ()) {
				PlayerBehavior _player = _other.gameObject.GetComponent<PlayerBehavior> ();

				if (_player != null) {
					// Called before destroySelf; gameOver ignores any call after the first in a
					// round.
					GameControl.gameOver (_player, true);

					destroySelf ();
				}
			}

			// Runs even when no round is playing, so paddles keep clearing obstacles.
			if (_other.attachedRigidbody != null && _other.attachedRigidbody.gameObject.tag == "PaddleBar") {
				destroySelf ();
			}
		}

		private void destroySelf ()
		{
			if (particlePart != null) {
				particlePart.transform.SetParent (transform.parent);
				particlePart.destroyIn (particlePart.fuseTime);
			}

			// Spawned on every removal, including paddle hits, unlike the item's effect, which
			// only appears on player pickup.
			if (destroyFX != null) {
				GameObject.Instantiate (destroyFX, transform.position, Quaternion.identity);
			}
			
			Object.Destroy (gameObject);
		}

	}

}
