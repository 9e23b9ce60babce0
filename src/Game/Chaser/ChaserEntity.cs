/*
 * Scene entity with a move power and a per-turn move budget, shown on an optional label. Start
 * sets the budget equal to the power, and consumeRemainingMoves spends it one move at a time.
 * stackMovePower absorbs another entity's power and budget and leaves that entity with none. Die
 * plays a death animation and destroys the object shortly after.
 */
using UnityEngine;
using System.Collections;

using DG.Tweening;

using UnityEngine.UI;

namespace Game.Chaser
{
	public class ChaserEntity : MonoBehaviour {
		
		public int movePower = 1;
		public ChaserCellData livingCellData;
		
		public Text moveCounterLabel;
		
		public int remainingMoves { get; private set;}

		public Animator ani;
	
		public ChaseType chaseType;
		
		/// <summary>
		/// Keeps repeated merges within 0.5 s from starting overlapping punch tweens; EndAni clears
		/// it after the tween's length.
		/// </summary>
		private bool bAni = false;

		void Start() {
			bAni = false;
			resetRemainingMoves();
			updateMovePower();
		}

		public void moveTo(Vector3 _pos) {

			transform.position = _pos;
		}
	
		public void stackMovePower (ChaserEntity _target)
		{
			// For example, power 2 absorbing power 3 gives 5; the target is left at 0, so its
			// consumeRemainingMoves returns false.
			this.movePower += _target.movePower;
			remainingMoves += _target.remainingMoves;
			
			_target.movePower = 0;
			_target.remainingMoves = 0;

			updateMovePower();

			if(!bAni)
			{
				bAni = true;
				transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.5f, 10, 1); 
				StartCoroutine(EndAni());
			}
		}

		private IEnumerator EndAni()
		{
			yield return new WaitForSeconds (0.5f);
			
			bAni = false;

		}
		
		public void resetRemainingMoves ()
		{
			remainingMoves = movePower;
		}

		/// <summary>
		/// Once the budget is 0, this returns false and changes nothing.
		/// </summary>
		public bool consumeRemainingMoves ()
		{
			if (remainingMoves > 0) {
				remainingMoves--;
				return true;
			}
      
			return false;
		}
		
		public virtual void updateMovePower ()
		{
			if (moveCounterLabel != null) {
				moveCounterLabel.text = movePower.ToString();
			}
		}
		
		public virtual void updateRemainingMoves ()
		{
			if (moveCounterLabel != null) {
				moveCounterLabel.text = remainingMoves.ToString();
			}
		}

		public virtual void updateRemainingMoves (int _moves)
		{
			if (moveCounterLabel != null) {
				moveCounterLabel.text = _moves.ToString();
			}
		}

		public void Die()
		{
			ani.Play ("Enemy_Die");
			StartCoroutine( "EndDie" );
		}

		private IEnumerator EndDie()
		{
			yield return new WaitForSeconds (0.15f);

			DestroyObject(gameObject);
		}
		
		public enum ChaseType
		{
			CLOSEST,
			RANDOM
		}
	}
}
