/*
 * The chaser player piece: shows a move-gain effect with a count, and plays animator states for
 * warping down and up and for dying through the inherited ani.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Chaser
{
	public class ChaserPlayerEntity : ChaserEntity 
	{
		public GameObject gEffMoveGet;

		public ChaserPlayerEntity(){}

		public void AddMove(int _iCnt)
		{
			gEffMoveGet.SetActive(true);
			gEffMoveGet.GetComponentInChildren<Text>().text = _iCnt.ToString();
			// Layer -1 and normalized time 0 restart the effect clip from its start, even if it is
			// already playing.
			gEffMoveGet.GetComponent<Animator>().Play("Eff_Moves", -1, 0.0f);

		}
		public void WarpStart()
		{
			ani.Play("Player_Down");
		}

		public void WarpEnd()
		{
			ani.Play("Player_Up");			
		}

		public void GameOver()
		{
			Debug.Log("GameOver");

			ani.Play("Ani_Die");
		}
	}
}
