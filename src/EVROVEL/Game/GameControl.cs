/*
 * Runs one game round. Start stores this component as the static instance and finds the pillars if
 * they are unset. After that, each physics step drives both pillars, and each touch goes to the
 * pillar on the touched side. On game over, play stops once, the player dies and the result is
 * recorded and passed to saved data. Other components reach it only through the static gameOver
 * and isPlaying, which do nothing or return false until Start has run.
 */
using UnityEngine;

using Data;
using EVROVEL.Game.FX;

namespace EVROVEL.Game
{
	public class GameControl : MonoBehaviour
	{
		/// <summary>
		/// Set in Start; the static helpers check it for null.
		/// </summary>
		private static GameControl Instance;

		public PillarControl leftPillar;
		public PillarControl rightPillar;

		private float _startingTime;

		private bool _isPlaying = true;

		public GameControl(){

		}

		private void Start ()
		{
			Instance = this;

			// When the inspector field is empty, this falls back to objects named LeftPillar and
			// RightPillar; the field stays null if no such object exists.
			if (leftPillar == null) {
				GameObject _left = GameObject.Find("LeftPillar");

				if (_left != null)
				{
					leftPillar = _left.GetComponent<PillarControl>();
				}
			}

			if (rightPillar == null)
			{
				GameObject _right = GameObject.Find("RightPillar");

				if (_right != null)
				{
					rightPillar = _right.GetComponent<PillarControl>();
				}
			}

			SavedData.Instance.onGameStart ();

			_startingTime = Time.time;

			if (SavedData.Instance.playStartCount <= 1) {
			} else if (SavedData.Instance.executionCount <= 1 && SavedData.Instance.playStartCount <= 2) {
			}
		}

		private void FixedUpdate ()
		{
			// Both pillars must be set by now, because nothing here checks them for null.
			leftPillar.onFixedUpdate ();
			rightPillar.onFixedUpdate ();
		}

		public void resetStartTime ()
		{
			_startingTime = Time.time;
		}

		public void onTouchInput (Vector3 _worldPos)
		{
			if (_isPlaying)
				getPillarByPosition (_worldPos).onTouchInput ();
		}

		private PillarControl getPillarByPosition (Vector3 _worldPos)
		{
			// A positive world x picks the right pillar; x exactly 0 goes to the left one.
			return (_worldPos.x > 0.0f) ? (rightPillar) : (leftPillar);
		}

		private void doGameOver (PlayerBehavior _player, bool _killedByCollision)
		{
			if (_isPlaying)
			{
				// Cleared first, so a second call in the same round (for example a fall and a
				// collision together) skips the result path.
				_isPlaying = false;

				_player.processDeath ();
		
				// The duration is the number of seconds since Start or since the last
				// resetStartTime call.
				GameResult.recordLastGame ("LV_CODE", (int)_player.score, false, Time.time - _startingTime);
				SavedData.Instance.onGameOver (GameResult.Last);

				if (SavedData.Instance.playFinishCount <= 1) {
				}

				if (SavedData.Instance.playFinishCount > 1 && Random.Range (0.0f, 1.0f) < 0.3f) {
				}

				Debug.Log (GameResult.Last);
			}
		}

		public static void gameOver (PlayerBehavior _player, bool _killedByCollision)
		{
			if (Instance != null) {
				Instance.doGameOver (_player, _killedByCollision);
			}
		}

		public static bool isPlaying ()
		{
			if (Instance != null) {
				return Instance._isPlaying;
			}

			return false;
		}

	}

}
