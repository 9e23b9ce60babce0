/*
 * Spawns obstacles after a countdown, and a difficulty multiplier makes the countdown drain faster
 * during play. setAsTutorialMode switches on tutorial rules. Under them, the first five spawns
 * come at 40% of the normal rate. The first three also spawn at fixed x positions, carry a
 * highlight child and fall at a third of their speed.
 */
using UnityEngine;

namespace EVROVEL.Game
{
	public class ObstacleGenerator : MonoBehaviour
	{
		public GameObject[] itemsToGenerate;
		public GameObject highlightObject;

		/// <summary>
		/// Counts only spawns that happened; the tutorial rules compare against it.
		/// </summary>
		private int _spawnedAmount;
		private bool _isTutorialMode;

		public float minDelayToGenerate = 0.2f;
		public float maxDelayToGenerate = 0.5f;

		public float difficultyIncrementFactor = 0.03f;

		public float minSpawnX = -4.0f;
		public float maxSpawnX = 4.0f;

		private float _generationDelay = 2.0f;
		private float _timeMultiplier = 1.0f;

		public ObstacleGenerator ()
		{

		}

		private void FixedUpdate ()
		{
			if (_isTutorialMode && _spawnedAmount < 5) 
			{
				// At 0.4 speed, the first spawn at multiplier 1 takes 5 seconds instead of 2.
				_generationDelay -= (Time.fixedDeltaTime * _timeMultiplier * 0.4f);
			} 
			else 
			{
				_generationDelay -= (Time.fixedDeltaTime * _timeMultiplier);
			}

			if (GameControl.isPlaying ()) {
				_timeMultiplier += (difficultyIncrementFactor * Time.fixedDeltaTime);
			}

			if (_generationDelay <= 0.0f) {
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

				if (_isTutorialMode && _spawnedAmount < 3) 
				{
					// Spawn counts 0, 1 and 2 give x = -2.5, 0 and 2.5, replacing the random x.
					_pos.x = 2.5f * (_spawnedAmount - 1);
				}

				GameObject _newObj = Object.Instantiate (_item, _pos, Quaternion.identity);

				if (_isTutorialMode && _spawnedAmount < 3) 
				{
					// Parented to the new obstacle, so the highlight moves with it and is
					// destroyed with it.
					Object.Instantiate (highlightObject, _newObj.transform);

					ItemMovement _mover = _newObj.GetComponent<ItemMovement> ();

					if (_mover != null) 
					{
						// Applied before the obstacle's ItemMovement Start picks its speed, so the
						// defaults become 1 to about 2.67.
						_mover.minSpeed /= 3.0f;
						_mover.maxSpeed /= 3.0f;
					}
				}

				_spawnedAmount++;
			}
		}

		public void setAsTutorialMode ()
		{
			_isTutorialMode = true;
		}

	}

}
