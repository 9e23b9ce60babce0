/*
 * Holds a snapshot of one finished chaser level: its level code, moves used, stars earned, whether
 * it was cleared, and play time. Values are set only through the constructor. recordLastGame
 * replaces the shared static Last with a new snapshot, so each call overwrites the previous result
 * for every reader of Last.
 */
using UnityEngine;

namespace Data
{
	public class ChaserGameResult {
		/// <summary>
		/// Null until recordLastGame is first called.
		/// </summary>
		public static ChaserGameResult Last;

		public ChaserGameResult (string _levelCode, int _usedMoves, int _earnedStars, bool _isCleared, float _playDuration)
		{
			this.levelCode = _levelCode;
			this.usedMoves = _usedMoves;
			this.earnedStars = _earnedStars;
			this.isCleared = _isCleared;
			this.playDuration = _playDuration;
		}

		public float playDuration{ get; private set;}

		public int usedMoves { get; private set;}

		public int earnedStars { get; private set; }

		public bool isCleared { get; private set; }

		public string levelCode { get; private set; }
		
		public static void recordLastGame(
			string _levelCode,
			int _usedMoves,
			int _earnedStars,
			bool _isCleared,
			float _playDuration)
		{
			Last = new ChaserGameResult(_levelCode, _usedMoves, _earnedStars, _isCleared, _playDuration);
		}

		public override string ToString ()
		{
			return string.Format ("[ChaserGameResult: playDuration={0}, usedMoves={1}, earnedStars={2}, isCleared={3}, levelCode={4}]", playDuration, usedMoves, earnedStars, isCleared, levelCode);
		}
		
		
	}
}
