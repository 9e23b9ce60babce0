/*
 * Inspector-set settings for one chaser level: a starting skip count, a level code, starting
 * moves, and the move limits for two and three stars.
 */
using UnityEngine;

namespace Data{
	public class ChaserLevelData : MonoBehaviour {
		[Header("Starting skip count")]
		public int skips;

		[Header("Level code to identify this level")]
		public string levelCode = "Level 1";

		[Header("Initial player moves, must be greater than 0")]
		public int startingMoves = 1;

		[Header("Moves Star 2 must be greater than Moves Star 3")]
		public int movesStar2 = 10;

		public int movesStar3 = 8;
	}
}
