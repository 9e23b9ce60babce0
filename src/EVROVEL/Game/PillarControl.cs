/*
 * Moves one pillar's rigidbody upward by default and downward while touched, keeping it between
 * limits that sway together on a sine wave. GameControl calls onFixedUpdate once per physics step.
 * A touch keeps the pillar moving down for touchFadeoutDuration steps, so holding it down needs
 * touches renewed at least that often.
 */
using UnityEngine;

namespace EVROVEL.Game
{
	public class PillarControl : MonoBehaviour
	{
		public Transform pillarObject;

		public Rigidbody2D pillarRigidbody;

		public Vector2 upperVelocity = new Vector2 (0.0f, 5.0f);
		public Vector2 lowerVelocity = new Vector2 (0.0f, -5.0f);

		public int touchFadeoutDuration = 2;

		public float upperPillarLimit = 4.0f;
		public float lowerPillarLimit = -4.0f;

		public float fluctuationTimeOffset = 0.0f;
		public float pillarMaxFluctuation = 0.2f;
		public float fluctuationPeriod = 2.0f;
		public float fluctuationValue = 0.0f;

		private bool _isTouching;
		/// <summary>
		/// Counts down each step and keeps dropping below zero while idle; only values above zero
		/// keep the touch alive.
		/// </summary>
		private int _touchSustain;

		private float _currentPillarFluctuation;

		public PillarControl ()
		{

		}

		private void Start ()
		{
			// The offset shifts the sine phase, so two pillars can sway out of step.
			fluctuationValue = fluctuationTimeOffset;
		}

		public void onTouchInput ()
		{
			_isTouching = true;
			_touchSustain = touchFadeoutDuration;
		}

		private void setFluctuation ()
		{
			fluctuationValue += Time.fixedDeltaTime;

			// With period 2 and amplitude 0.2: at 0.5 s, sin(π/2) = 1 shifts both limits up by
			// 0.2; at 1.5 s, they shift down by 0.2.
			_currentPillarFluctuation = Mathf.Sin ((fluctuationValue * Mathf.PI * 2) / fluctuationPeriod) * pillarMaxFluctuation;
		}

		private float getMaxPillarLimit ()
		{
			return (upperPillarLimit + _currentPillarFluctuation);
		}

		private float getMinPillarLimit ()
		{
			return (lowerPillarLimit + _currentPillarFluctuation);
		}

		public void onFixedUpdate ()
		{
			setFluctuation ();

			if (_isTouching) {
				pillarRigidbody.velocity = lowerVelocity;
			} else {
				pillarRigidbody.velocity = upperVelocity;
			}

			// Stops only when the pillar is at or past a limit and still heading outward, so it
			// can always move back inward.
			if ((pillarRigidbody.position.y <= getMinPillarLimit () && pillarRigidbody.velocity.y < 0.0f) ||
				(pillarRigidbody.position.y >= getMaxPillarLimit () && pillarRigidbody.velocity.y > 0.0f)) {
				// Snaps to the current limits, which may have moved past the pillar through
				// fluctuation.
				float _yPos = Mathf.Clamp (pillarRigidbody.position.y, getMinPillarLimit (), getMaxPillarLimit ());

				Vector2 _newPos = new Vector2 (pillarRigidbody.position.x, _yPos);

				pillarRigidbody.position = _newPos;
				pillarRigidbody.velocity = Vector2.zero;
			}

			// With the default of 2, a touch drives the pillar down for two physics steps: the
			// sustain goes 2 → 1 → 0.
			_touchSustain--;

			if (_touchSustain <= 0) {
				_isTouching = false;
			}
		}

	}

}
