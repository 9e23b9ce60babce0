/*
 * Holds the game's fixed enums and tunable static values, which can be read without an instance.
 * Most enums start at NONE = -1 so that the first real member is 0, and end with NUM, which counts
 * the members and sizes the name arrays; each name sits at the index of its enum member.
 */
using UnityEngine;

namespace TELLAVEL.Global
{
    public class scDefine : MonoBehaviour
    {
        public enum CLEAR_CONDITION
        {
            NONE = -1,
            RED,
            GREEN,
            BLUE,
            YELLOW,
            VIOLET,
            JELLY,
            LIGHT,
            BRINGDOWN,
            NUM
        };

        public enum EXIT_TYPE
        {
            NONE = -1,
            CLEAR,
            EXIT,
            FAIL,
            NUM
        };

        public enum ITEM
        {
            NONE = -1,
            STARER,
            SHUFFLER,
            HAMMER,
            NUM
        };

        public enum NETWORK
        {
            NONE = -1,
            GAME_START,
            GAME_PLAY,
            GAME_END,
            USE_ITEM,
            BUY_JEWEL,
            BUY_JEWEL_NF,
            EXCHANGE_JEWEL,
            REWARD_JEWEL,
            RANK,
            INVITE,
            NUM
        };

        public enum POPUP
        {
            NONE = -1,
            POPUP_CONNECTED,
            POPUP_DAILYREWARD,
            POPUP_DISCONNECTED,
            POPUP_INVITE,
            POPUP_LEVEL,
            POPUP_LEVEL_COMP,
            POPUP_LEVEL_FAIL,
            POPUP_SHAREIMG,
            POPUP_SHOP_JEWEL,
            POPUP_SHOP_LIFE,
            POPUP_STARTERPACK,
            POPUP_AD,
            NUM
        };

        /// <summary>
        /// Unlike the other enums, NONE is 0 here, so HEART is 1 and NUM is 6, and each member's
        /// value is one higher than its position among the real members.
        /// </summary>
        public enum P_ITEM
        {
            NONE = 0,
            HEART,
            HAMMER,
            SHUFFLER,
            MOVES,
            STARTER,
            NUM
        };

        public enum SCENE
        {
            NONE = -1,
            FIRST,
            MAIN,
            LOBBY1,
            LOBBY2,
            GAME,
            NUM
        }

        public enum SLIDE
        {
            NONE = -1,
            SLIDE_5MOVESLEFT,
            SLIDE_EUREKA,
            SLIDE_EXIT,
            SLIDE_GOALS,
            SLIDE_HAMMER,
            SLIDE_OUTOFMOVES,
            SLIDE_SHUFFLE,
            SLIDE_SHUFFLER,
            SLIDE_GAMEOVER,
            NUM
        }

        public enum SLIDE_TYPE
        {
            NONE = -1,
            AUTO,
            MANUAL,
            NUM
        }

        public enum VERSION
        {
            NONE = -1,
            WEB,
            MOBILE,
            PAD,
            NUM
        };

        /// <summary>
        /// These and the other statics below that are not readonly can be changed at run time by
        /// any code, unlike true constants.
        /// </summary>
        public static int APP_VERSION_IOS = 112;
        public static int APP_VERSION_ANDROID = 112;
        public static int APP_VERSION_WEB = 112;

        public static VERSION PLATFORM = VERSION.MOBILE;

        /// <summary>
        /// The size comes from SCENE.NUM, so adding a scene member without a matching name in the
        /// same position fails to compile; for example, SCENE.LOBBY2 is 3 and maps to "lobby_ui".
        /// </summary>
        public static readonly string[] SCENE_NAME = new string[(int)SCENE.NUM]
            {
                "FirstScene",
                "title_ui",
                "lobbymain_ui",
                "lobby_ui",
                "GameScene"
            };

        /// <summary>
        /// The same rule applies with POPUP.NUM and twelve entries; readonly fixes only the array
        /// reference, and its entries can still be reassigned.
        /// </summary>
        public static readonly string[] POPUP_NAME = new string[(int)POPUP.NUM]
        {
            "popup_connected",
            "popup_dailyReward",     
            "popup_disconnected",        
            "popup_invite",
            "popup_level",
            "popup_level_comp",
            "popup_level_fail",
            "popup_shareImg",
            "popup_shop_jewel",
            "popup_shop_life",
            "popup_starterPack",
            "popup_AD"
        };

        public static float POPUP_SCALE_MIN = 0.01f;
        public static float POPUP_SCALE_MAX = 0.845f;
        public static float POPUP_PUNCH_SCALE = 0.15f;
        public static float POPUP_ANI_TIME = 0.1f;                                                                                                     
        public static float POPUP_ANI_TIME2 = 0.1f;

        /// <summary>
        /// Nine names, one per SLIDE member, sized by SLIDE.NUM.
        /// </summary>
        public static readonly string[] SLIDE_NAME = new string[(int)SLIDE.NUM]
        {
            "slide_5movesLeft",
            "slide_eureka",
            "slide_exit",
            "slide_goals",
            "slide_hammer",
            "slide_outOfMoves",
            "slide_shuffle",
            "slide_shuffler",
            "slide_gameOver"
        };

        public static float SLIDE_IN_TIME = 0.35f;
        public static float SLIDE_WAIT_TIME = 1.5f;
        public static float SLIDE_CLEAR_WAIT_TIME = 1.0f;
        public static float SLIDE_OUT_TIME = 0.15f;


        public static int STAGE_MAX = 5;
        public static int LEVEL_MAX = 25;
        /// <summary>
        /// Five entries, the same count as STAGE_MAX, rising from 0.
        /// </summary>
        public static int[] UNLOCK_STAGE = new int[]{0,30,100,160,210};

        public static int TIME_TICK = 1200;
        public static int LIFE_MAX = 5;
        public static int LIFE_PRICE = 10;

		/// <summary>
		/// JEWEL_PRICE, JEWEL_AMOUNT and JEWEL_TYPE are parallel arrays of five, where one index
		/// selects one pack: index 2 is 9.99M, 110 and "jewel110". Change all three together.
		/// Prices are decimal, so adding them involves no float rounding.
		/// </summary>
		public static decimal[] JEWEL_PRICE = {0.99M,4.99M,9.99M,14.99M,19.99M};
        public static int[] JEWEL_AMOUNT = {10,50,110,170,235};
        public static string[] JEWEL_TYPE = { "jewel10", "jewel50", "jewel110", "jewel170", "jewel235" };

        /// <summary>
        /// Three entries, the same count as ITEM's members before NUM.
        /// </summary>
        public static int[] ITEM_PRICE = { 10, 10, 10 };
        public static int MOVES_PLUS_PRICE = 7;
        public static int[] INGAME_ITEM_UNLOCK_LEVEL = {5,6};
        public static int[] INGAME_TUTORIAL_LEVEL = {1,3,5,6};

        public static int AD_COOLTIME = 300;
    }
}
