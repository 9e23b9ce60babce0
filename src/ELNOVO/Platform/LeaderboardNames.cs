/*
 * Holds the high-score leaderboard key as a static field rather than a constant.
 */
using UnityEngine;

namespace ELNOVO.Platform
{
    public class LeaderboardNames
    {
        public static string HIGH_SCORE = "LEADERBOARD_HIGH_SCORE_ID";
    }
}
