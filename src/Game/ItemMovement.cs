/*
 * Sends an item straight down at a random speed chosen at start. The item is destroyed once it
 * leaves the play area: more than 7 units to either side or below y -10.
 */
using UnityEngine;

namespace Game
{
    public class ItemMovement : MonoBehaviour
    {
        public const float SPAWN_POSITION = 6f;
        public const float OUT_OF_BOUND_POSITION = 7f;
        public const float OUT_OF_BOUND_Y_POSITION = -10f;

        // Inspector variables
        public float minSpeed = 3f;
        public float maxSpeed = 8f;

        private void Start()
        {
            // Set the velocity of the item movement
            Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();

            // Without a Rigidbody2D the item gets no velocity, but it is still removed when out of
            // bounds.
            if (body != null)
            {
                float speed = Random.Range(minSpeed, maxSpeed);
                body.velocity = new Vector2(0f, -speed);
            }
        }

        private void Update()
        {
            if (Mathf.Abs(transform.position.x) > OUT_OF_BOUND_POSITION)
            {
                Destroy(gameObject);
            }
            else if (transform.position.y < OUT_OF_BOUND_Y_POSITION)
            {
                Destroy(gameObject);
            }
        }
    }
}
