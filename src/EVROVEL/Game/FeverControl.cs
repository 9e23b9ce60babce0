/*
 * Keeps a fever value that grows by feverIncrement times a multiplier on each increaseFever call,
 * and shrinks by feverDecrement on each onFixedUpdate call, never going below zero.
 */
using UnityEngine;

namespace EVROVEL.Game
{
	public class FeverControl : MonoBehaviour
	{
		private int _currentFever;

		public int feverLevelOne = 1000;
		public int feverLevelTwo = 2000;
		public int feverLevelThree = 3000;

		public int feverDecrement = 2;
		public int feverIncrement = 150;

		public FeverControl ()
		{

		}

		public void onFixedUpdate ()
		{
			_currentFever -= feverDecrement;

			if (_currentFever < 0) {
				_currentFever = 0;
			}
		}

		public void increaseFever (int _multiplier)
		{
			// No upper cap here: with the defaults, a multiplier of 3 adds 450.
			_currentFever += (_multiplier * feverIncrement);
		}

	}

}
