/*
 * Collects string constants in two classes: event names and property keys. Each value is exact
 * text, so changing a value changes the recorded name for every caller, while renaming a constant
 * does not.
 */
using UnityEngine;
namespace ELNOVO.Platform
{
    public class AnalyticsEventName
    {
        public const string GAME_INSTALL = "GAME_INSTALL";

        public const string F_TUTO = "F_TUTO";

        public const string GAME_START_F = "GAME_START_F";
        public const string MAKE_ROOM = "MAKE_ROOM";
        public const string GAME_START = "GAME_START";
        public const string GAME_CLEAR = "GAME_CLEAR";
        public const string GAME_OVER = "GAME_OVER";

        /// <summary>
        /// Unlike most values here, this and the Accessed_ and Attempted_ entries use mixed case,
        /// so matching must keep the exact text.
        /// </summary>
        public const string APP_LAUNCHED = "App_Launched";

        public const string AD_START = "AD_START";

        public const string ACTIVATED_AD = "ACTIVATED_AD";
        public const string AD_CANCEL = "AD_CANCEL";
        public const string AD_COMPLETED = "AD_COMPLETED";
        
        public const string ACCESSED_PAGE_LIKE = "Accessed_Page_Like";
        public const string ACCESSED_APP_RATING = "Accessed_App_Rating";
        public const string ACCESSED_LEADERBOARDS = "Accessed_Leaderboards";
        public const string ATTEMPTED_SHARE = "Attempted_Share";
        public const string ATTEMPTED_SOCIAL_AUTH = "Attempted_Social_Auth";
        
        public const string PURCHASE_COMPETED = "PURCHASE_COMPETED";
        public const string FIRST_PURCHASECOMPETED = "FIRST_PURCHASECOMPETED";
        public const string PURCHASE_FAILED = "PURCHASE_FAILED";
    }
    
    /// <summary>
    /// Keys are grouped by topic: game and room, ads, tutorial, product, and platform and sharing.
    /// </summary>
    public class AnalyticsPropName
    {
        public const string GAME_TYPE = "GAME_TYPE";
        public const string GAME_LEVEL = "GAME_LEVEL";
        public const string ROOM_TYPE = "ROOM_TYPE";
        public const string ROOM_CNT = "ROOM_CNT";

        public const string AD_CNT = "AD_CNT";
        public const string AD_TYPE = "AD_TYPE";

        public const string TUTO_IDX = "TUTO_IDX";
        public const string TUTO_END = "TUTO_END";

        public const string PRODUCT_IDX = "PRODUCT_IDX";
        
        public const string PLATFORM_NAME = "Platform_Name";
        public const string SOCIAL_AUTH_SUCCEED = "Social_Auth_Succeed";
        public const string SHARE_PLATFORM = "SharePlatform";
    }
    
}
