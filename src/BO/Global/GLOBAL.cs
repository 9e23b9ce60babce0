using System;
using System.Collections.Generic;

namespace BO.Global
{
    /// <summary>
    /// Game-wide state shared by the lobby, the popups, the three puzzle games and the managers.
    /// DataMgr loads and saves the progress fields.
    /// </summary>
    public class GLOBAL
    {
        /// <summary>
        /// Tutorial steps; iTutoIdx holds the current one and each handler compares against it.
        /// </summary>
        public enum TUTO
        {
            NONE = 0,
            GAME_BTN,           // 1 game button in the lobby
            GAME_SELECT,        // 2 game chosen
            ROOM_LEVEL,         // 3 level button
            LEVEL_CLEAR,        // 4 level cleared
            HOUSING_BTN,        // 5 housing button
            HOUSING_ROOM,       // 6 room bought
            ROOM_SHOW,          // 7 room shown
            HOUSING_BTN2,       // 8 housing button again
            HOUSING_PET,        // 9 pet tab
            ROOM_PET,           // 10 pet bought
            PET_SHOW,           // 11 pet shown
            END                 // 12 tutorial over
        }

        // Input lock: every Touch handler clears it, SceneMgr and PopupMgr hand it back.
        public static bool bTouch = true;
        public static bool bPopupShow = false;

        public static bool bBGM = true;
        public static bool bSFX = true;

        public static bool bFirst = true;
        public static bool bTuto = true;
        public static int iTutoIdx = 0;

        public static int iPlayCnt = 0;

        public static int iHousingLevel = 1;
        public static int iPetLevel = 1;
        public static int iFurnutureLevel = 1;

        public static int iStar = 0;
        public static long iCoin = 0;

        // Cleared level count per DEFINE.GAMETYPE.
        public static int[] iGameLevel = new int[3];
        // Owned count per DEFINE.HOUSING_TYPE.
        public static int[] iHousingHave = new int[3];
        // Prefab index of each owned room, pet and furniture piece; -1 is an empty entry.
        public static List<int> iRoomIdx = new List<int>();
        public static List<int> iPetIdx = new List<int>();
        public static List<int> iFurnitureIdx = new List<int>();

        // The item the get-item popup shows.
        public static DEFINE.HOUSING_TYPE showHousingType = DEFINE.HOUSING_TYPE.HOUSING_ROOM;
        public static int iShowHousingIdx = 0;

        public static DEFINE.GAMETYPE gameType = DEFINE.GAMETYPE.RTM;
        // Zero-based level index of the chosen game.
        public static int iSelectLevel = 0;
        // KGO: level inside its zone (1-based) and the zone.
        public static int iSelectLevel2 = 1;
        public static int iSelectLevelZone2 = 0;
        public static int iLevel2 = 0;
        public static int iLevelZone2 = 0;

        // Duck flow: chosen mode and the furthest level per mode.
        public static DEFINE.MODE iMode = DEFINE.MODE.CLASSIC;
        public static int[] iLevel = new int[3];
        public static bool bRevers = false;

        public static DEFINE.SCENE CurrentSceneIdx = DEFINE.SCENE.NONE;
        public static DEFINE.SCENE PreviousSceneIdx = DEFINE.SCENE.NONE;

        public static string sLocale = "English";
        // Store prices per coin pack, filled by IapManager.
        public static string[] sPrice;

        public static bool bNoti = true;
        public static bool bNotiSet = false;

        // Play time in minutes, for analytics.
        public static DateTime StartTime = DateTime.Now;
        public static double SesseionPlayTime = 0;
        public static double SesseionPlayTimepre = 0;
        public static double TotalPlayTime = 0;
    }
}
