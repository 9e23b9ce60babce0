/*
 * An immutable record of one finished play: level code, score, play time and whether the level was
 * cleared. recordLastGame replaces the static Last, so only the most recent game is kept.
 * SavedData.onGameOver takes such a result to update the best score.
 */
using UnityEngine;
using Global;

namespace Data
{
    public class GameResult
    {
        public string levelCode { get; private set; }
        public int score { get; private set; }
        public float playDuration { get; private set; }
        public bool isCleared { get; private set; }
        /// <summary>
        /// Null until recordLastGame is first called.
        /// </summary>
        public static GameResult Last;

        public GameResult(string _levelCode, int _score, float _time, bool _succeed)
        {
            score = _score;
            playDuration = _time;
            levelCode = _levelCode;
            isCleared = _succeed;
        }

        /// <summary>
        /// Time comes last here but third in the constructor, so the arguments are reordered when
        /// forwarded.
        /// </summary>
        public static void recordLastGame(string _levelCode, int _score, bool _succeed, float _playTime)
        {
            Last = new GameResult(_levelCode, _score, _playTime, _succeed);
        }

        public override string ToString()
        {
            return string.Format("[GameResult: levelCode={0}, score={1}, playDuration={2}, isCleared={3}]",
                                 levelCode,
                                 score,
                                 playDuration,
                                 isCleared
                                );
        }
    }
}
