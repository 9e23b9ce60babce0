/*
 * Gives a falling object a random downward speed once on start, and destroys it when it leaves the
 * side bounds or drops below the floor line.
 */
using UnityEngine;

namespace EVROVEL.Game
{
	public class ItemMovement : MonoBehaviour
	{
		public const float SPAWN_POSITION = 6.0f;
		public const float OUT_OF_BOUND_POSITION = 7.0f;
		public const float OUT_OF_BOUND_Y_POSITION = -10.0f;

		public float minSpeed = 3.0f;
		public float maxSpeed = 8.0f;

		public ItemMovement ()
		{

		}

		private void Start ()
		{
			Rigidbody2D _rigidbody = gameObject.GetComponent<Rigidbody2D> ();

			if (_rigidbody != null) {
				// Read only once here, so speed changes made right after instantiation, before
				// Start runs, still take effect.
				float _speed = Random.Range (minSpeed, maxSpeed);

				_rigidbody.velocity = new Vector2 (0.0f, -_speed);
			}
		}

		private void Update ()
		{
			// Anything beyond |x| = 7 is removed; there is no upper y limit, since objects spawn
			// above and fall.
			if (Mathf.Abs (transform.position.x) > OUT_OF_BOUND_POSITION) {
				Object.Destroy (gameObject);
			}	
			//has it reached the ground?
			else if (transform.position.y < OUT_OF_BOUND_Y_POSITION) {
				Object.Destroy (gameObject);
			}
		}
	}
}
