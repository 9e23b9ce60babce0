/*
 * Holds achievement identifier strings as constants; callers use the constant names, so editing a
 * value changes the key every caller gets while renaming a constant does not.
 */
using UnityEngine;

namespace ELNOVO.Platform
{
    public class AchievementNames
    {
        public const string I_like_it = "ACHIEVEMENT_I_LIKE_IT_ID";
        public const string Late_rate = "ACHIEVEMENT_LATE_RATE_ID";
        public const string This_is_competition = "ACHIEVEMENT_THIS_IS_COMPETITION_ID";
        public const string Hole_of_fame = "ACHIEVEMENT_HOLE_OF_FAME_ID";
        public const string Sharing_is_caring = "ACHIEVEMENT_SHARING_IS_CARING_ID";
        public const string Video_miner = "ACHIEVEMENT_VIDEO_MINER_ID";
        public const string Video_alchemist = "ACHIEVEMENT_VIDEO_ALCHEMIST_ID";
    }
}
