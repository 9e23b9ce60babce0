using UnityEngine;

namespace BO.Global
{
    /// <summary>
    /// Fixed game data: enums, scene names and the tables the lobby, housing, achievements and
    /// shop read. Table sizes follow the code that indexes them.
    /// </summary>
    public class DEFINE
    {
        public enum SCENE
        {
            NONE = -1,
            FIRST,
            LOBBY,
            GAME1,      // RTM
            GAME2,      // KGO
            GAME3       // TA
        }

        /// <summary>
        /// Indexed by (int)SCENE.
        /// </summary>
        public static readonly string[] SCENE_NAME = new string[]
        {
            "FirstScene",
            "LobbyScene",
            "RTMScene",
            "KGOScene",
            "TAScene"
        };

        /// <summary>
        /// PopupMgr shows the child of "Popup" named after the value, e.g. "POPUP_CONFIG".
        /// </summary>
        public enum POPUP
        {
            NONE = -1,
            POPUP_QUIT,
            POPUP_CONFIG,
            POPUP_SHOP,
            POPUP_ACHIEVEMENT,
            POPUP_HOUSING,
            POPUP_GETITEM,
            POPUP_GAME,
            POPUP_LEVEL,
            SLIDE_LEVEL,
            SLIDE_LEVEL_CLEAR,
            SLIDE_LEVEL_FAIL,
            SLIDE_OUTOFMOVES,
            SLIDE_QUITTHEGAME,
            SLIDE_RETRY
        }

        public enum GAMETYPE
        {
            RTM,
            KGO,
            TA
        }

        public enum MODE
        {
            CLASSIC,
            MOVE,
            MODE3
        }

        public enum HOUSING_TYPE
        {
            HOUSING_ROOM,
            HOUSING_PET,
            HOUSING_FURNITURE
        }

        /// <summary>
        /// Also the panel index of PopupHousingSlot.
        /// </summary>
        public enum SLOT_TYPE
        {
            SLOT_UNLOCK,
            SLOT_NORMAL,
            SLOT_LOCK
        }

        public enum ACHIEVEMENT
        {
            PLAY,
            DUCK_CLEAR,
            KGO_CLEAR,
            TA_CLEAR,
            GOT_STAR,
            EARN_MONEY,
            SPEND_MONEY,
            ROOM,
            PET,
            FURNITURE,
            SHARE,
            ADS,
            KILL_ENEMY,
            GO_SECRET_PASSAGE,
            TRAP,
            MADE_TA,
            CLEAR_ROCK,
            GOT_DUCK,
            DUCK_GRINDER,
            NUM
        }

        public static int APP_VERSION_ANDROID = 100;

        // Levels per game (by GAMETYPE, and by MODE in the duck flow); 25 buttons a page.
        public static int[] MAX_LEVEL = { 50, 50, 50 };
        // Last zero-based page of the level popup.
        public static int[] MAX_LEVEL_PAGE = { 1, 1, 1 };
        // KGO zones of 25 levels.
        public static int MAX_LEVEL_ZONE = 2;

        /// <summary>
        /// Highest prefab index of rooms, pets and furniture (indices run 0..MAX inclusive). The
        /// owned lists hold MAX_HOUSING_CNT + 1 entries, so at most 10 rooms.
        /// </summary>
        public static int MAX_HOUSING_CNT = 9;
        public static int MAX_PET_CNT = 11;
        public static int MAX_FURNITYRE_CNT = 9;

        /// <summary>
        /// Stars needed for the next room, by iHousingLevel (1..10); the last entry closes the
        /// list once every room is owned.
        /// </summary>
        public static int[] ROOM_UNLOCK_LEVEL = { 0, 1, 3, 6, 10, 15, 21, 28, 36, 45, 9999 };
        // Coins for the next pet / furniture piece, by iPetLevel / iFurnutureLevel (1..9).
        public static long[] PET_PRICE = { 0, 5, 50, 100, 150, 200, 300, 400, 500, 700 };
        public static long[] FURNITURE_PRICE = { 0, 10, 60, 120, 180, 250, 350, 450, 600, 800 };

        // Local position of room i under the housing root: two rooms a floor.
        public static Vector3[] ROOM_POSITION =
        {
            new Vector3(-21f, 0f, 0f), new Vector3(21f, 0f, 0f),
            new Vector3(-21f, 25f, 0f), new Vector3(21f, 25f, 0f),
            new Vector3(-21f, 50f, 0f), new Vector3(21f, 50f, 0f),
            new Vector3(-21f, 75f, 0f), new Vector3(21f, 75f, 0f),
            new Vector3(-21f, 100f, 0f), new Vector3(21f, 100f, 0f)
        };
        // Housing root position that brings room i to the centre.
        public static Vector3[] ROOM_EFF_POSITION =
        {
            new Vector3(21f, 0f, 0f), new Vector3(-21f, 0f, 0f),
            new Vector3(21f, -25f, 0f), new Vector3(-21f, -25f, 0f),
            new Vector3(21f, -50f, 0f), new Vector3(-21f, -50f, 0f),
            new Vector3(21f, -75f, 0f), new Vector3(-21f, -75f, 0f),
            new Vector3(21f, -100f, 0f), new Vector3(-21f, -100f, 0f)
        };

        // Coins per shop pack, in IapManager's item order.
        public static int[] SHOP_COIN = { 100, 550, 1200, 2500, 6500, 14000 };

        /// <summary>
        /// Goal of each achievement step, by ACHIEVEMENT and step. Steps 0..4 are played; step 5
        /// is the finished state, which PopupAchievement still reads.
        /// </summary>
        public static int[,] ACHIEVEMENT_MAX = new int[,]
        {
            { 10, 30, 100, 300, 1000, 1000 },       // PLAY
            { 5, 10, 20, 35, 50, 50 },              // DUCK_CLEAR
            { 5, 10, 20, 35, 50, 50 },              // KGO_CLEAR
            { 5, 10, 20, 35, 50, 50 },              // TA_CLEAR
            { 10, 30, 60, 100, 150, 150 },          // GOT_STAR
            { 100, 500, 2000, 5000, 10000, 10000 }, // EARN_MONEY
            { 100, 500, 1500, 3000, 5000, 5000 },   // SPEND_MONEY
            { 1, 3, 5, 7, 9, 9 },                   // ROOM
            { 1, 3, 5, 7, 9, 9 },                   // PET
            { 1, 3, 5, 7, 9, 9 },                   // FURNITURE
            { 1, 3, 5, 10, 20, 20 },                // SHARE
            { 1, 5, 10, 20, 50, 50 },               // ADS
            { 5, 20, 50, 100, 200, 200 },           // KILL_ENEMY
            { 1, 5, 10, 20, 50, 50 },               // GO_SECRET_PASSAGE
            { 1, 5, 10, 20, 50, 50 },               // TRAP
            { 5, 20, 50, 100, 200, 200 },           // MADE_TA
            { 5, 20, 50, 100, 200, 200 },           // CLEAR_ROCK
            { 10, 50, 100, 300, 1000, 1000 },       // GOT_DUCK
            { 5, 20, 50, 100, 200, 200 }            // DUCK_GRINDER
        };
        // Coins paid for clearing each step; the last entry is the finished state.
        public static int[] ACHIEVEMENT_COIN = { 10, 20, 50, 100, 200, 0 };

        // Percent chance of an interstitial after a level, once 10 games were played.
        public static int INTERSTITIAL_SHOW_PROBABILITY = 30;

        // Where hidden popups are parked, and the scale they grow from.
        public static Vector3 STARTPOS = new Vector3(0f, 3000f, 0f);
        public static float POPUP_SCALE_MIN = 0.01f;
        public static float POPUP_ANI_TIME = 0.15f;

        // Level buttons: 1 = playable, 0 = locked.
        public static Color BTN_COLOR_FRONT_0 = new Color(0.6f, 0.6f, 0.6f, 1f);
        public static Color BTN_COLOR_SHADOW_0 = new Color(0.35f, 0.35f, 0.35f, 1f);
        public static Color BTN_COLOR_FRONT_1 = new Color(1f, 0.8f, 0.2f, 1f);
        public static Color BTN_COLOR_SHADOW_1 = new Color(0.75f, 0.5f, 0.1f, 1f);
    }
}
