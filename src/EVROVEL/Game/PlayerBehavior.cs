/*
 * Holds the player's score and shows it on a text. A second text shows the larger of the score and
 * the saved best. The player shrinks as points add up. The round ends through GameControl if the
 * player falls below y = -9 or drifts past |x| = 5.5. On death it plays the tweens on this object
 * with id death_anim, and destroys itself and its particle child after their fuse times.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

using Data;
using EVROVEL.Game.FX;

namespace EVROVEL.Game
{
	public class PlayerBehavior : MonoBehaviour
	{
		public UnityEngine.UI.Text scoreCounter;
		public UnityEngine.UI.Text bestScoreCounter;

		[HideInInspector]
		public long score;

		public FusedObject selfFuse;
		public FusedParticle particlePart;

		public float shrinkFactor = 0.2f;

		public PlayerBehavior ()
		{

		}

		private void Start ()
		{
			updateScore ();
		}

		public void updateScore ()
		{
			scoreCounter.text = score.ToString ();

			// Once the live score passes the saved best, the best display follows it, before
			// anything is saved.
			long _saveScore = SavedData.Instance.bestScore;

			if (score > _saveScore) {
				_saveScore = score;
			}

			bestScoreCounter.text = _saveScore.ToString ();
		}

		public void increaseScore (int _amount)
		{
			// Points that arrive after game over are ignored, and the display and size are left as
			// they are.
			if (GameControl.isPlaying ()) {
				score += _amount;

				updateScore ();
				shrinkSelf ();
			}
		}

		public void processDeath ()
		{
			DOTween.Play (gameObject, "death_anim");

			if (particlePart != null) {
				// Reparented so the particles are not destroyed along with the player object.
				particlePart.transform.SetParent (transform.parent);
				particlePart.destroyIn (particlePart.fuseTime);
			}
			
			selfFuse.destroyIn (selfFuse.fuseTime);
		}

		private void FixedUpdate ()
		{
			if (GameControl.isPlaying ()) {
				if (transform.position.y < -9.0f) {
					GameControl.gameOver (this, false);
				}
				else if (Mathf.Abs (transform.position.x) > 5.5f) {
					GameControl.gameOver (this, false);
				}
			}
		}

		private void shrinkSelf ()
		{
			// With factor 0.2: 100 points gives 0.8, and 250 points reaches the 0.5 floor.
			float _shrink = 1.0f - (score / 100.0f * shrinkFactor);

			if (_shrink < 0.5f) {
				_shrink = 0.5f;
			}

			transform.localScale = Vector3.one * _shrink;
		}

	}

}
