/*
 * A collectible that picks a random point value on start and scales itself to match. It gives
 * those points to a player that touches it by trigger or by collision. On pickup, or on contact
 * with a body tagged PaddleBar, it releases its particle child to fade out and destroys itself.
 */
using UnityEngine;

using EVROVEL.Game.FX;

namespace EVROVEL.Game
{
	public class ItemBehavior : MonoBehaviour
	{
		public FusedParticle particlePart;
		public GameObject destroyFX;

		public string obtainSoundKey;

		public int pointGain = 1;

		public int pointGainMin = 1;
		public int pointGainMax = 3;

		public float baseScale = 0.1f;
		public float scaleIncrement = 0.3f;

		public ItemBehavior ()
		{

		}

		private void Start ()
		{
			// Integer Random.Range excludes its maximum, so the +1 makes pointGainMax reachable:
			// the defaults give 1 to 3.
			pointGain = Random.Range (pointGainMin, pointGainMax + 1);

			// Larger values look bigger: 3 points gives 0.1 + 3 × 0.3 = 1.0.
			transform.localScale = Vector3.one * (baseScale + (pointGain * scaleIncrement));
		}

		private void OnTriggerEnter2D (Collider2D _other)
		{
			processCollision (_other);
		}

		private void OnCollisionEnter2D (Collision2D _other){
			processCollision (_other.collider);
		}
		
		private void processCollision (Collider2D _other)
		{
			if (GameControl.isPlaying ()) {
				PlayerBehavior _player = _other.gameObject.GetComponent<PlayerBehavior> ();

				if (_player != null) {
					_player.increaseScore (pointGain);

					if (destroyFX != null) {
						GameObject.Instantiate (destroyFX, transform.position, Quaternion.identity);
					}

					destroySelf ();
				}
			}

			// Checked whether or not a round is playing, so paddle contact removes items even
			// after game over.
			if (_other.attachedRigidbody != null && _other.attachedRigidbody.gameObject.tag == "PaddleBar") {
				destroySelf ();
			}
		}

		private void destroySelf ()
		{
			if (particlePart != null) {
				// Reparented first, so the particles outlive this object's destruction and fade
				// out over their fuse time.
				particlePart.transform.SetParent (transform.parent);
				particlePart.destroyIn (particlePart.fuseTime);
			}
			
			Object.Destroy (gameObject);
		}

	}

}
