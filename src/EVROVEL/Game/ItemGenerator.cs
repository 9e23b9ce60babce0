/*
 * After a countdown, spawns a random prefab from itemsToGenerate at a random x above the play
 * area, then restarts the countdown with a random delay. A multiplier makes the countdown drain
 * faster the longer a round lasts.
 */
using UnityEngine;

namespace EVROVEL.Game
{
	public class ItemGenerator : MonoBehaviour
	{
		public GameObject[] itemsToGenerate;

		public float minDelayToGenerate = 0.2f;
		public float maxDelayToGenerate = 0.5f;

		public float generationIncrementFactor = 0.03f;

		public float minSpawnX = -4.0f;
		public float maxSpawnX = 4.0f;

		private float _generationDelay = 1.0f;
		private float _timeMultiplier = 1.0f;

		public ItemGenerator ()
		{

		}

		private void FixedUpdate ()
		{
			// The multiplier grows only while a round is playing, but the countdown and spawning
			// go on after the round ends.
			_generationDelay -= (Time.fixedDeltaTime * _timeMultiplier);

			if (GameControl.isPlaying ()) {
				_timeMultiplier += (generationIncrementFactor * Time.fixedDeltaTime);
			}

			if (_generationDelay <= 0.0f) {
				// Float Random.Range includes both ends, so each later delay is 0.2 to 0.5 seconds
				// before scaling; the first spawn waits 1 second at multiplier 1.
				_generationDelay = Random.Range (minDelayToGenerate, maxDelayToGenerate);

				generateItem ();
			}
		}

		private GameObject selectItem ()
		{
			if (itemsToGenerate.Length > 0) {
				return itemsToGenerate [Random.Range (0, itemsToGenerate.Length)];
			}

			return null;
		}

		private void generateItem ()
		{
			GameObject _item = selectItem ();

			if (_item != null) {
				Vector3 _pos = Vector3.zero;

				_pos.x = Random.Range (minSpawnX, maxSpawnX);
				_pos.y = 9.0f;

				Object.Instantiate (_item, _pos, Quaternion.identity);
			}
		}
	}
}
