// The house start: each of its jobs typed through the host, then the rules they rest on.
using System;
using System.Text;
using BO.Global;
using Common.Lobby;
using ELNOVO.Manager;
using SmartLocalization;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts the house scene and reads the shell's Screen dump as "path = value" lines;
	/// the log collects engine messages for the notification, URL, analytics and share checks.
	/// </summary>
	public class HouseTests : Fresh
	{
		readonly StringBuilder log = new StringBuilder ();

		public HouseTests () { Engine.Log = s => log.AppendLine (s); }

		void Start () { GLOBAL.bTouch = true; shell.Start ("house"); shell.Command ("wait 1"); }

		string Run (params string[] _cmds)
		{
			// A 0.3 s wait after each command lets a popup finish opening before the next one; the
			// screen dump is taken after the last.
			foreach (string c in _cmds) { shell.Command (c); shell.Command ("wait 0.3"); }
			return Host.Shell.Screen ();
		}

		// A saved game with stars and coins, as after some levels.
		void StartWith (int _star, long _coin, bool _bTuto = false)
		{
			Start ();
			GLOBAL.iStar = _star;
			GLOBAL.iCoin = _coin;
			GLOBAL.bTuto = _bTuto;
			GLOBAL.iTutoIdx = _bTuto ? 5 : 12;
			DataMgr.Inst.SaveData ();
			Start ();
		}

		[Fact]
		public void StartLoadsTheSaveFollowsLangAndShowsBadges ()
		{
			string lang = Environment.GetEnvironmentVariable ("LANG");
			// LANG ru_RU selects Russian; the finally block puts the old value back even if the
			// start throws, so later tests keep their language.
			Environment.SetEnvironmentVariable ("LANG", "ru_RU.UTF-8");
			try { StartWith (3, 40); }
			finally { Environment.SetEnvironmentVariable ("LANG", lang); }
			string screen = Host.Shell.Screen ();
			Assert.Contains ("Canvas/Star = 3", screen);
			Assert.Contains ("Canvas/Coin = 40", screen);
			// With 40 coins the housing badge shows and the achievement badge does not.
			Assert.Contains ("Canvas/Housing/Noti", screen);
			Assert.DoesNotContain ("Canvas/Achieve/Noti", screen);
			Assert.Equal ("Рыцарь, вперёд", LanguageManager.Instance.GetTextValue ("Popup_Game_KnightGo"));
			// A notification one day ahead (86400 s) is scheduled with the Russian title.
			Assert.Contains ("[Notification] in 86400 s: Дом животных", log.ToString ());
		}

		[Fact]
		public void ConfigTogglesAndSavesSoundAndOpensAddresses ()
		{
			Start ();
			string screen = Run ("tap Config", "tap Bgm", "tap Sfx", "tap Rate", "tap More");
			Assert.Contains ("POPUP_CONFIG/Bgm/Off", screen);
			Assert.Contains ("OpenURL: " + URLs.RATE_AND, log.ToString ());
			Assert.Contains ("OpenURL: " + URLs.MORE_GAME_AND, log.ToString ());
			// After a restart both sound switches read off from the save, and the config shows it.
			Start ();
			Assert.False (GLOBAL.bBGM);
			Assert.False (GLOBAL.bSFX);
			Assert.Contains ("POPUP_CONFIG/Sfx/Off", Run ("tap Config"));
		}

		[Fact]
		public void AReachedAchievementIsClaimedForItsCoins ()
		{
			Start ();
			// One ADS report reaches its first step, 1/1 with a 10-coin reward; claiming moves it
			// to 1/5 and pays the 10 coins.
			AchievementMgr.Inst.ReportAchievement (DEFINE.ACHIEVEMENT.ADS, 1);
			string screen = Run ("tap Achieve");
			Assert.Contains ("ADS/Info = 1/1", screen);
			Assert.Contains ("ADS/Get/Reward = 10", screen);
			screen = Run ("tap ADS/Get");
			Assert.Contains ("ADS/Info = 1/5", screen);
			Assert.Contains ("Canvas/Coin = 10", screen);
			Assert.DoesNotContain ("Canvas/Achieve/Noti", screen);
		}

		[Fact]
		public void AShopPurchaseAnswersUnpaidAndTapsWorkAgain ()
		{
			Start ();
			// The purchase fails and is logged with product index 2, coins stay 0, and Config
			// still opens after Close, so taps were handed back.
			string screen = Run ("tap Shop", "tap Coin2", "tap Close", "tap Config");
			Assert.Contains ("Canvas/Coin = 0", screen);
			Assert.Contains ("[Analytics] PURCHASE_FAILED {PRODUCT_IDX=2", log.ToString ());
			Assert.Contains ("POPUP_CONFIG/Close", screen);
		}

		[Fact]
		public void HousingBuysARoomAndAPetRetriesPansAndZooms ()
		{
			StartWith (1, 100);
			Assert.Contains ("POPUP_GETITEM/Room", Run ("tap Housing", "tap RoomView/Slot/Unlock/Buy"));
			string screen = Run ("tap Close", "tap Housing", "tap TabPet", "tap PetView/Slot/Unlock/Buy");
			Assert.Contains ("POPUP_GETITEM/Pet", screen);
			// The pet cost 5 of the 100 coins, which the SPEND_MONEY achievement counts as 5.
			Assert.Contains ("Canvas/Coin = 95", screen);
			Assert.Equal (5, AchievementMgr.Inst.AchievementList[(int)DEFINE.ACHIEVEMENT.SPEND_MONEY]);
			// Retry leaves two characters, coins at 95 and one ADS report.
			Run ("tap Retry");
			Assert.Equal (2, HousingMgr.Inst.ChaList.Count);
			Assert.Equal (95, GLOBAL.iCoin);
			Assert.Equal (1, AchievementMgr.Inst.AchievementList[(int)DEFINE.ACHIEVEMENT.ADS]);
			Run ("tap Close");
			Transform room = HousingMgr.Inst.gRoom.transform;
			float x = room.position.x;
			Run ("down 360 640", "move 400 640", "move 472 640", "up");
			// The drag covers 472 - 360 = 112 px, which moves the room by 112 × 50 / 1280 = 4.375
			// units, compared to one decimal.
			Assert.Equal (x + 112 * 50f / 1280, room.position.x, 1);
			x = room.position.x;
			// Two pinch-ins end at scale 0.2 with x scaled by the same 0.2, and two pinch-outs
			// bring back scale 1 and the old x.
			Run ("pinch in 5000", "pinch in 5000");
			Assert.Equal (0.2f, room.localScale.x, 3);
			Assert.Equal (x * 0.2f, room.position.x, 3);		// zoomed about the centre
			Run ("pinch out 5000", "pinch out 5000");
			Assert.Equal (1f, room.localScale.x, 3);
			Assert.Equal (x, room.position.x, 3);
			Assert.Contains ("Canvas/Housing/Noti", Host.Shell.Screen ());		// furniture is affordable
			Start ();
			Assert.Equal (95, GLOBAL.iCoin);		// the coins spent stay spent
		}

		[Fact]
		public void HousingDrawsLeaveTheRandomSeedTheGamesShare ()
		{
			StartWith (1, 100);
			// The shared seed is set before the buy and the retry, and the draws must leave it as
			// it was.
			UnityEngine.Random.seed = 2024;
			Assert.Contains ("POPUP_GETITEM/Room", Run ("tap Housing", "tap RoomView/Slot/Unlock/Buy", "tap Retry"));
			Assert.Equal (2024, UnityEngine.Random.seed);
		}

		[Fact]
		public void ARoomBoughtWithTheHousingPopupOpenShowsWhenItReopens ()
		{
			StartWith (1, 100);
			Run ("tap Housing", "tap RoomView/Slot/Unlock/Buy", "tap Close", "tap Housing");
			// The bought room's index is read from iRoomIdx[1] and printed with two digits, so
			// index 3 gives "RoomView/r03 "; the trailing space stops a match on a longer name.
			Assert.Contains ("RoomView/r" + GLOBAL.iRoomIdx[1].ToString ("00") + " ", Host.Shell.Screen ());
		}

		[Fact]
		public void ShareHandsTheViewToTheShareStandInAndLikeOpensThePage ()
		{
			Start ();
			// The first tap shows the tooltip, the second hides it, the third shows it again, and
			// tapping the tooltip opens the share view.
			Assert.Contains ("Canvas/ShareTooltip/Text", Run ("tap Share"));
			Assert.DoesNotContain ("ShareTooltip", Run ("tap Share"));
			Run ("tap Share");
			shell.Command ("tap ShareTooltip");
			Assert.Contains ("Social/Title0 = Animal house", Host.Shell.Screen ());
			Assert.DoesNotContain ("ShareTooltip", Host.Shell.Screen ());
			Run ("wait 1", "tap Like");
			// Exactly one [Share] line is logged, carrying the titles and a 671x671 picture.
			Assert.Single (log.ToString ().Split ('\n'), l => l.StartsWith ("[Share]"));
			Assert.Contains ("[Share] Animal house : with puzzles / Animals are waiting in the mansion! / 671x671", log.ToString ());
			Assert.Contains ("OpenURL: " + URLs.FACEBOOK, log.ToString ());
			Assert.Equal (1, AchievementMgr.Inst.AchievementList[(int)DEFINE.ACHIEVEMENT.SHARE]);
			Assert.Contains ("Canvas/Achieve/Noti", Host.Shell.Screen ());
		}

		[Fact]
		public void TheTutorialWalksItsStepsAndEnds ()
		{
			Start ();
			// A fresh start shows step 1, and Game then Game0 lead to step 3.
			Assert.Contains ("Tuto/Tuto1", Host.Shell.Screen ());
			Assert.Contains ("Tuto/Tuto3", Run ("tap Game", "tap Game0"));
			StartWith (1, 10, true);
			string[] taps = { "Housing", "RoomView/Slot/Unlock/Buy", "Close", "Housing", "TabPet", "PetView/Slot/Unlock/Buy", "Close" };
			// Before each tap the screen shows step 5 + i: Tuto5 before Housing, Tuto11 before the
			// last Close. The trailing space keeps Tuto1 from matching Tuto10 or Tuto11.
			for (int i = 0; i < taps.Length; i++)
			{
				Assert.Contains ("Tuto/Tuto" + (5 + i) + " ", Host.Shell.Screen ());
				Run ("tap " + taps[i]);
			}
			Assert.False (GLOBAL.bTuto);
			Assert.DoesNotContain ("Tuto/", Host.Shell.Screen ());
			DataMgr.Inst.LoadData ();
			Assert.Equal (12, GLOBAL.iTutoIdx);
		}

		[Fact]
		public void GameAndLevelPopupsPageAndStartAGame ()
		{
			Start ();
			// An empty GAME2 scene is registered so the game start can switch scenes without
			// loading the knight game.
			Engine.RegisterScene (DEFINE.SCENE_NAME[(int)DEFINE.SCENE.GAME2], () => { });
			string screen = Run ("tap Game");
			Assert.Contains ("Game2/Level = 0/50", screen);
			screen = Run ("tap Game1", "tap Btn2");
			Assert.Contains ("POPUP_LEVEL/Title = " + LanguageManager.Instance.GetTextValue ("Popup_Game_KnightGo"), screen);
			// The first page has no Left button; Right shows the page whose first button reads 26
			// and which has no Right.
			Assert.DoesNotContain ("POPUP_LEVEL/Left", screen);
			screen = Run ("tap Right");
			Assert.Contains ("Btn1/Text = 26", screen);
			Assert.DoesNotContain ("POPUP_LEVEL/Right", screen);
			Run ("tap Left", "tap Btn1", "wait 1");
			// Going back a page and tapping Btn1 starts the first level: flat index 0, level 1
			// within its zone.
			Assert.Equal (0, GLOBAL.iSelectLevel);
			Assert.Equal (1, GLOBAL.iSelectLevel2);
			Assert.Null (UnityEngine.Object.FindObjectOfType<LobbyMgr> ());		// the lobby gave way to the game
		}

		[Fact]
		public void BackKeyOpensAndClosesQuitAndConfigAndQuitEnds ()
		{
			Start ();
			// Escape opens and then closes the quit popup and closes config, but leaves the shop
			// open.
			Assert.Contains ("POPUP_QUIT/Quit", Run ("key Escape"));
			Assert.DoesNotContain ("POPUP_QUIT", Run ("key Escape"));
			Assert.DoesNotContain ("POPUP_CONFIG", Run ("tap Config", "key Escape"));
			Assert.Contains ("POPUP_SHOP", Run ("tap Shop", "key Escape"));
			// Close the shop, Escape opens quit, and Quit asks the engine to stop.
			Run ("tap Close", "key Escape", "tap Quit");
			Assert.True (Engine.QuitRequested);
		}

		[Fact]
		public void AchievementStepsPayTheirCoinsAndMoveOn ()
		{
			Start ();
			AchievementMgr a = AchievementMgr.Inst;
			int play = (int)DEFINE.ACHIEVEMENT.PLAY;
			// A count of 35 pays only two steps over three clears: the third clear pays nothing,
			// the step stays 2 and no badge is left.
			a.ReportAchievement (DEFINE.ACHIEVEMENT.PLAY, 35);
			a.ClearAchievement (DEFINE.ACHIEVEMENT.PLAY);
			a.ClearAchievement (DEFINE.ACHIEVEMENT.PLAY);
			a.ClearAchievement (DEFINE.ACHIEVEMENT.PLAY);
			Assert.Equal (DEFINE.ACHIEVEMENT_COIN[0] + DEFINE.ACHIEVEMENT_COIN[1], GLOBAL.iCoin);
			Assert.Equal (2, a.AchievementStep[play]);
			Assert.False (a.bNoti);
			// After 2000 and five more clears the step stops at 5 and cannot be cleared again; the
			// coins total 10 + 20 + 50 + 100 + 200 = 380 and survive a restart.
			a.ReportAchievement (DEFINE.ACHIEVEMENT.PLAY, 2000);
			for (int i = 0; i < 5; i++) a.ClearAchievement (DEFINE.ACHIEVEMENT.PLAY);
			Start ();
			Assert.Equal (5, AchievementMgr.Inst.AchievementStep[play]);
			Assert.False (AchievementMgr.Inst.AchievementClear[play]);
			Assert.Equal (10 + 20 + 50 + 100 + 200, GLOBAL.iCoin);
		}

		[Fact]
		public void HousingSlotsFollowStarsLevelsAndPrices ()
		{
			// With 0 stars and 4 coins the room slot shows its star requirement and the pet slot
			// is locked.
			StartWith (0, 4);
			string screen = Run ("tap Housing");
			Assert.Contains ("RoomView/Slot/Lock/Stars = " + DEFINE.ROOM_UNLOCK_LEVEL[1], screen);
			Assert.Contains ("PetView/Slot/Lock", Run ("tap TabPet"));
			GLOBAL.iHousingLevel = 3;
			GLOBAL.iPetLevel = 2;
			// Switching tabs redraws the slots: the pet now shows its price but no Buy until both
			// coins and stars reach the required amounts.
			screen = Run ("tap TabRoom", "tap TabPet");
			Assert.Contains ("PetView/Slot/Unlock/Price = " + DEFINE.PET_PRICE[2], screen);
			Assert.DoesNotContain ("PetView/Slot/Unlock/Buy", screen);
			GLOBAL.iCoin = DEFINE.PET_PRICE[2];
			GLOBAL.iStar = DEFINE.ROOM_UNLOCK_LEVEL[3];
			Assert.Contains ("PetView/Slot/Unlock/Buy", Run ("tap TabFurniture", "tap TabPet"));
			Assert.Contains ("RoomView/Slot/Unlock/Buy", Run ("tap TabRoom"));
		}

		[Fact]
		public void TutorialStepsAdvanceOnlyOnTheirOwnAction ()
		{
			Start ();
			// At index 1 these unrelated taps leave the tutorial index where it is.
			Run ("tap Housing", "tap Close", "tap Config", "tap Close");
			Assert.Equal (1, GLOBAL.iTutoIdx);
			GLOBAL.iTutoIdx = (int)GLOBAL.TUTO.HOUSING_ROOM;
			// Set to HOUSING_ROOM, taps other than that step's own action do not advance it.
			Run ("tap Game", "tap Close", "tap Housing", "tap TabPet");
			Assert.Equal ((int)GLOBAL.TUTO.HOUSING_ROOM, GLOBAL.iTutoIdx);
		}

		[Fact]
		public void APopupLocksTouchWhileShowingAndHandsItBack ()
		{
			Start ();
			Run ("tap Game");
			// Tapped without Run's wait, so the state is read while the popup is opening: touch
			// locked and the popup flag set.
			shell.Command ("tap Game0");
			Assert.False (GLOBAL.bTouch);
			Assert.True (GLOBAL.bPopupShow);
			// A Close this soon is ignored and the level popup stays; after 0.2 s touch returns
			// and the next Close takes it down.
			shell.Command ("tap Close");
			Assert.Contains ("POPUP_LEVEL/Close", Host.Shell.Screen ());
			shell.Command ("wait 0.2");
			Assert.True (GLOBAL.bTouch);
			shell.Command ("tap Close");
			Assert.True (GLOBAL.bTouch);
			Assert.False (GLOBAL.bPopupShow);
			Assert.Contains ("POPUP_SHOP/Close", Run ("tap Shop"));
		}

		[Fact]
		public void FirstRunDefaultsAreSavedAndReadBack ()
		{
			Start ();
			// The loop checks the defaults twice, the second time after LoadData, so the saved
			// values read back the same; bFirst is cleared once the save has been loaded.
			Assert.True (GLOBAL.bFirst);
			for (int pass = 0; pass < 2; pass++)
			{
				Assert.Equal (new[] { 1, 1, 1 }, GLOBAL.iHousingHave);
				Assert.Equal (new[] { 0, -1 }, GLOBAL.iRoomIdx.GetRange (0, 2));
				Assert.Equal (new[] { 10, -1 }, GLOBAL.iPetIdx.GetRange (0, 2));
				Assert.Equal (DEFINE.MAX_HOUSING_CNT + 1, GLOBAL.iFurnitureIdx.Count);
				Assert.Equal (new[] { 1, 1, 1 }, new[] { GLOBAL.iHousingLevel, GLOBAL.iPetLevel, GLOBAL.iFurnutureLevel });
				Assert.True (GLOBAL.bBGM && GLOBAL.bSFX && GLOBAL.bTuto);
				Assert.Equal (0, GLOBAL.iStar + GLOBAL.iCoin);
				DataMgr.Inst.LoadData ();
			}
			Assert.False (GLOBAL.bFirst);
		}
	}
}
