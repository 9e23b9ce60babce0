/*
 * Holds the game's mutable shared state as static fields, so any script can read and write it
 * without an instance and the values outlive scene loads. Currency, item counts, level records and
 * scores use ObscuredInt from the anti-cheat library and are assigned like ints; flags and timers
 * use plain types. This class only gives starting values, so the order and meaning of updates
 * belong to the code that uses it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TELLAVEL.Global;
using CodeStage.AntiCheat.ObscuredTypes;

namespace TELLAVEL.Global
{
public class scGlobal : MonoBehaviour {

    public static string CurrentSceneName = null;

    public static scDefine.SCENE CurrentSceneIdx;
    public static scDefine.SCENE PreviousSceneIdx;

	#region cs
	/// <summary>
	/// Starts false, so code that gates on this flag treats input as blocked until something sets
	/// it true.
	/// </summary>
	public static bool bTouch = false;
    public static bool bBGM = true;
    public static bool bEFF = true;

    public static bool bShowFunction = false;
    public static bool bFunctionAni = false;
    public static bool bPopupShow = false;
    public static ObscuredInt iJewel = 0, iLife = 0;
    public static bool bChangedJewel = false;
    public static bool bIap = false;
    public static ObscuredInt iShuffler = 10, iHammer = 10;

    /// <summary>
    /// The array and jagged-array records have no initializer and stay null until they are
    /// allocated, so indexing them before that throws.
    /// </summary>
    public static bool[] STAGE_UNLOCK;          // 스테이지 - 해금/잠금
    public static ObscuredInt[][] iLevelData;   // 기록 - Level(step - starCnt)
    public static ObscuredInt[][] iLevelScore;   // Score - Level(step - Score)
    public static ObscuredInt[] iStageStar;     // 기록 - Stage(Star) - TotalStarCnt
    public static ObscuredInt iWholeStar;       // 기록 - Whole(Star)
    public static ObscuredInt iCurStage;        // 맵 - 현재 스테이지
    public static ObscuredInt[] iCurLevel;      // 맵 - 현재 스테이지의 현재 레벨들
    public static ObscuredInt iSelectStage;     // 맵 - 선택 스테이지
    public static ObscuredInt iSelectLevel;     // 맵 - 선택 레벨
    
    public static bool bStageUnlockEvt, bStageUnlockEvtGO;      // 스테이지 해금 이벤트
    /// <summary>
    /// Date parts start at 1, not 0, because 1 is the lowest valid year, month and day for a
    /// DateTime; the DateTime fields default to DateTime.MinValue and the TimeSpan fields to zero.
    /// </summary>
    public static int iLife_year = 1, iLife_month = 1, iLife_day = 1, iLife_hour = 1, iLife_min = 1, iLife_sec = 1;
    public static long lLife_time = 0;
    public static DateTime tSavetime, tCurtime, tNowtime;
    public static TimeSpan tRemaintime;
    public static bool bLifeCool = false;    // 생명 인터벌 체크

    public static bool bStarterPack;            // 스타터팩 구매
    public static int iP_itemidx;
    public static bool bGameEnd = false;
	public static scDefine.EXIT_TYPE eExitType;
    public static bool bGameStart = false;
    public static bool bGameBuyMoveEnd = false;

    public static bool bLoading;            // 로딩중
	public static bool bConnect;            // 네트워크 접속여부
    public static bool bNetConn = false;

    public static ObscuredInt iIGameStarPoint = 0, iIGameScore = 0;
    #endregion

	public static bool bCharacterMoveStart = false;		// 보스 이동 시작
	public static List<string> invitable_friend_list_popup;
	public static int Click_Send_Count = 0;
	/// <summary>
	/// Both dictionaries are explicitly null and must be created before use.
	/// </summary>
	public static Dictionary<string, int> iInGameGoals = null;					// 인게임 목표

    // Tutorial
	public static Dictionary<int, bool> bShow_Tutorial = null;					// 튜토리얼
    public static bool bInGameTutorial = false;

    public static bool bTutorialItem = false;
    public static bool bTutorialPlay = false;
    public static bool bTutorialNext = false;

    public static bool bTestMapTool = false;

    public static bool bFireEndCheck = false;

    // Ad
    public static float heartAdcool, jewelAdcool;
    public static bool bShowheartAd = false, bSHowjewelAd = false;

    /// <summary>
    /// Two ad timer groups mirror the life timer fields, one set for each suffix 1 and 2, with the
    /// same defaults.
    /// </summary>
    public static int ad_year1 = 1, ad_month1 = 1, ad_day1 = 1, ad_hour1 = 1, ad_min1 = 1, ad_sec1 = 1;
    public static long lad_time1 = 0;
    public static DateTime adSavetime1, adCurtime1, adNowtime1;
    public static TimeSpan adRemaintime1;

    public static int ad_year2 = 1, ad_month2 = 1, ad_day2 = 1, ad_hour2 = 1, ad_min2 = 1, ad_sec2 = 1;
    public static long lad_time2 = 0;
    public static DateTime adSavetime2, adCurtime2, adNowtime2;
    public static TimeSpan adRemaintime2;

    public static int adType = 0;
    public static int addJewelAd = 0;

}
}
