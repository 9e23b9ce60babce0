// The rubber duck game: its five jobs typed through the host (GAME1 from the house, and the duck flow), then its rules.
using System.Text;
using BO.Global;
using Data;
using ELNOVO.Manager;
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
	/// <summary>
	/// Each test reaches the duck game through shell commands and reads the outcome back from
	/// labels, saves and globals. The constructor puts the shared globals at a known start, and
	/// Fresh's constructor has already reset the engine and save folder by then, since a base
	/// constructor runs first.
	/// </summary>
	public class DuckTests : Fresh
	{
		// a hop catches the duck over the raft; the next duck is down in the water and the grinder below it
		const string HOP = "down 540 640;wait 0.1;up;wait 1.5", CLEAR = HOP + ";down 540 640;wait 1.1;up;wait 4", LOSE = HOP + ";down 540 640;wait 2;up;wait 2";
		/// <summary>
		/// Collects every line the engine logs, so the home test can look for the interstitial
		/// message.
		/// </summary>
		readonly StringBuilder log = new StringBuilder ();

		public DuckTests ()
		{
			// Routing Engine.Log into the builder is what lets a test assert on logged text.
			Engine.Log = s => log.AppendLine (s);
			GLOBAL.bTouch = true;
			GLOBAL.gameType = DEFINE.GAMETYPE.RTM;
			GLOBAL.bRevers = false;
			// A new three-entry array per test, so level progress reached in one test never
			// carries into the next.
			GLOBAL.iLevel = new int[3];
		}

		/// <summary>
		/// Splits on ';' and hands each piece to the shell in order, so CLEAR runs as the hop's
		/// four commands followed by its own four.
		/// </summary>
		void Type (string _commands) { foreach (string c in _commands.Split (';')) shell.Command (c); }
		/// <summary>
		/// A path counts as shown when the shell finds a Button there; used for popup buttons that
		/// must or must not be up.
		/// </summary>
		static bool Shown (string _name) { return Host.Shell.Find<Button> (_name) != null; }

		// the house lobby's way in: game button, rubber duck, level 1
		void HouseLevel1 () { shell.Start ("house"); Type ("wait 2;tap Game;wait 1;tap Game0;wait 1;tap Btn1;wait 0.5"); }

		// straight to a GAME1 level, as the level popup's button goes
		void HouseLevel (int _idx)
		{
			shell.Start ("house");
			// The first wait lets the house lobby finish starting before the scene is changed over
			// it.
			Type ("wait 2");
			// Set before ChangeScene so the GAME1 scene starts on this index; the same number as a
			// string names the setup resource, so index 10 loads "10".
			GLOBAL.iSelectLevel = _idx;
			GameSetupData.Instance.setResource (_idx.ToString ());
			SceneMgr.Inst.ChangeScene (DEFINE.SCENE.GAME1);
			Type ("wait 2");
		}

		[Fact]
		public void AHouseLevelStartsAndEachCaughtDuckCountsDown ()
		{
			HouseLevel1 ();
			// Right after the three taps the level slide is up with level 1 and three ducks; after
			// 1.1 s its label is gone.
			Assert.Equal ("Level 1", Label ("SLIDE_LEVEL/Level"));
			Assert.Equal ("3", Label ("SLIDE_LEVEL/RTM/Ducks"));
			Type ("wait 1.1");
			Assert.Null (Host.Shell.Find<Text> ("SLIDE_LEVEL/Level"));
			// The bars are fetched once and their positions read live after each wait.
			Transform right = GameObject.Find ("RightPillar/Bar").transform, left = GameObject.Find ("LeftPillar/Bar").transform;
			Type ("down 540 640;wait 0.3");
			// While the touch is held the right bar drops below 1 and the left bar stays at 2;
			// after release and 1.5 s the canvas count falls from 3 to 2.
			Assert.True (right.position.y < 1 && left.position.y == 2);
			Type ("up;wait 1.5");
			Assert.Equal ("2", Label ("Canvas/Ducks"));
		}

		[Fact]
		public void AClearPaysAndSavesAndHomeReturnsToTheLobbyWithItsMusicAndAnAd ()
		{
			HouseLevel1 ();
			Type (CLEAR);
			// Stars, coins and times joined into one string so a single assert checks all three
			// labels: 1, 5 and 6.
			Assert.Equal ("1 5 6", Label ("SLIDE_LEVEL_CLEAR/Stars") + " " + Label ("SLIDE_LEVEL_CLEAR/Coins") + " " + Label ("SLIDE_LEVEL_CLEAR/Times"));
			Assert.Equal (1, ES2.Load<int> ("iGameLevel0"));
			Assert.Equal (30, ES2.Load<long> ("iCoin"));
			// The PLAY count and the ad probability are set just before Home; the probability is a
			// static field, so it goes back to 30 right after the tap and later tests see the
			// usual value.
			AchievementMgr.Inst.AchievementList[(int)DEFINE.ACHIEVEMENT.PLAY] = 10;
			DEFINE.INTERSTITIAL_SHOW_PROBABILITY = 100;
			Type ("tap SLIDE_LEVEL_CLEAR/Home;wait 1");
			DEFINE.INTERSTITIAL_SHOW_PROBABILITY = 30;
			Assert.NotNull (Object.FindObjectOfType<Common.Lobby.LobbyMgr> ());
			Assert.True (SoundMgr.Inst.bgmObject != null);
			Assert.Contains ("Interstitial ad is about to shown", log.ToString ());
		}

		[Fact]
		public void TheGrinderLosesTheLevelAndRetryPlaysItAgain ()
		{
			HouseLevel1 ();
			// LOSE holds the second touch for 2 s instead of CLEAR's 1.1 s; the fail slide then
			// reports 2 points out of 3 ducks.
			Type (LOSE);
			Assert.False (GameControl.isPlaying ());
			Assert.Equal ("2 / 3", Label ("SLIDE_LEVEL_FAIL/RTM/Points") + " / " + Label ("SLIDE_LEVEL_FAIL/RTM/Ducks"));
			Type ("tap SLIDE_LEVEL_FAIL/Retry;wait 0.5");
			// Retry restarts the same level from its first duck: playing again, level 1, three
			// ducks.
			Assert.True (GameControl.isPlaying ());
			Assert.Equal ("Level 1", Label ("Canvas/Level"));
			Assert.Equal ("3", Label ("Canvas/Ducks"));
		}

		[Fact]
		public void TheInGameButtonsAskBeforeLeavingOrReplayingAndOpenTheConfig ()
		{
			// The index is zero-based, so index 1 shows as "Level 2".
			HouseLevel (1);
			GameControl game = GameControl.Instance;
			Type ("tap Canvas/Home;wait 0.5;tap SLIDE_QUITTHEGAME/Close;wait 0.5");
			Assert.False (Shown ("SLIDE_QUITTHEGAME/Quit"));
			// Closing the quit slide keeps the same controller, so nothing was restarted.
			Assert.Same (game, GameControl.Instance);
			Type ("tap Canvas/Retry;wait 0.5;tap SLIDE_RETRY/Retry;wait 2");
			// Confirming Retry gives a new controller, yet the level label stays on the same
			// index.
			Assert.NotSame (game, GameControl.Instance);
			Assert.Equal ("Level 2", Label ("Canvas/Level"));
			Type ("tap Canvas/Setup;wait 0.5");
			Assert.True (Shown ("POPUP_CONFIG/Bgm"));
			Type ("tap POPUP_CONFIG/Close;wait 0.5;tap Canvas/Home;wait 0.5;tap SLIDE_QUITTHEGAME/Quit;wait 1");
			Assert.NotNull (Object.FindObjectOfType<Common.Lobby.LobbyMgr> ());
		}

		[Fact]
		public void TheDuckFlowGoesFromTheLoaderThroughModesGridGameAndResults ()
		{
			shell.Start ("duck");
			Type ("wait 1;tap Right");
			Assert.Equal ("MOVE 0/50", Label ("Canvas/Mode") + " " + Label ("Canvas/Mode/Progress"));
			Type ("tap Left;tap SoundOn;tap Play;wait 1");
			Assert.False (ES2.Load<SoundSettings> (SoundSettings.SAVE_FILE_KEY).sfxActive);
			// Level balls: the first is current, the second locked.
			Assert.Equal ("1 2", Label ("LevelBall(Clone)/Current") + " " + Label ("LevelBall(Clone)/Locked"));
			// With 50 levels the list scrolls one step from the top: 1 - 1/50 = 0.98, compared to
			// 4 decimals.
			Assert.Equal (1 - 1 / 50f, Object.FindObjectOfType<ScrollRect> ().verticalNormalizedPosition, 4);

			// Taps the first ball, then four taps at (100, 600) 0.1 s apart walk the tutorial to
			// its end.
			Type ("tap LevelBall(Clone) 1;wait 2;down 100 600;up;wait 0.1;down 100 600;up;wait 0.1;down 100 600;up;wait 0.1;down 100 600;up;wait 1");
			Assert.Null (GameObject.Find ("Finger"));
			Assert.True (SavedData.Instance.seenTutorial);
			Type (LOSE);
			Assert.Equal ("LEVEL FAILED", Label ("Canvas/Title"));
			Assert.False (Shown ("SLIDE_LEVEL_FAIL/Retry"));		// the result scene ends the flow, not the house's slides
			Type ("tap Replay;wait 1.5");
			Assert.Null (GameObject.Find ("Finger"));		// the seen tutorial's finger stays hidden
			Type (CLEAR);
			Assert.Equal ("LEVEL CLEAR!", Label ("Canvas/Title"));
			Type ("tap Back;wait 1");
			Assert.Equal ("1/50", Label ("Canvas/Mode/Progress"));
		}

		[Fact]
		public void EachCaughtDuckWakesTheDucksAndGrinderOfTheNextIndex ()
		{
			HouseLevel (10);
			// Level index 10 holds four ducks and one grinder.
			ItemBehavior[] ducks = Object.FindObjectsOfType<ItemBehavior> ();
			Assert.Equal (4, ducks.Length);
			ObstacleBehavior grinder = Object.FindObjectOfType<ObstacleBehavior> ();
			// Count 0 checks the start; counts 1 and 2 call checkForGameClear as if that many
			// ducks were caught. At count 0 only idx 0 is simulated and opaque with the grinder
			// asleep; at count 2 ducks 0 to 2 are awake, the others stay frozen at alpha 0.5, and
			// the grinder has run since count 1.
			for (int count = 0; count <= 2; count++)
			{
				if (count > 0) GameControl.checkForGameClear (count);
				foreach (ItemBehavior duck in ducks)
				{
					Assert.Equal (duck.idx <= count, duck.rigid.simulated);
					Assert.Equal (duck.idx <= count ? 1 : 0.5f, duck.spr.color.a);
				}
				Assert.Equal (count >= 1, grinder.rigid.simulated);
			}
			Assert.Equal ("2", Label ("Canvas/Ducks"));
		}

		[Fact]
		public void AFirstClearPaysAStarAndProgressAReplayTheSmallerPay ()
		{
			HouseLevel (0);
			// Opens the clear slide directly, without playing the level.
			PopupLevelClear ();
			Assert.Equal (1, AchievementMgr.Inst.AchievementList[(int)DEFINE.ACHIEVEMENT.DUCK_CLEAR]);
			Type ("wait 0.5;tap SLIDE_LEVEL_CLEAR/Next;wait 2");
			Assert.Equal ("Level 2", Label ("Canvas/Level"));

			// Back to index 0, already cleared: the replay pays 0 stars and 2 coins, and the
			// furthest level stays 1.
			GLOBAL.iSelectLevel = 0;
			PopupLevelClear ();
			Assert.Equal ("0 2 3", Label ("SLIDE_LEVEL_CLEAR/Stars") + " " + Label ("SLIDE_LEVEL_CLEAR/Coins") + " " + Label ("SLIDE_LEVEL_CLEAR/Times"));
			Assert.Equal (36, GLOBAL.iCoin);
			Assert.Equal (1, GLOBAL.iGameLevel[0]);
		}

		static void PopupLevelClear () { Common.Popup.PopupMgr.Inst.ShowPopup (DEFINE.POPUP.SLIDE_LEVEL_CLEAR, false); }

		[Fact]
		public void ClearingTheFurthestLevelAdvancesItUpToTheLast ()
		{
			shell.Start ("duck");
			Type ("wait 1");
			// Reached and selected both set to the second-to-last index before a cleared result is
			// recorded and the result scene is loaded over the duck flow.
			GLOBAL.iLevel[0] = GLOBAL.iSelectLevel = DEFINE.MAX_LEVEL[0] - 2;
			GameResult.recordLastGame ("LV_CODE", 3, true, 1);
			SceneManager.LoadScene (Host.Duck.RESULT, LoadSceneMode.Additive);
			Type ("wait 0.1");
			// Clearing the furthest level advances it by one, with 50 levels 48 becomes 49, and
			// Next is offered.
			Assert.Equal (DEFINE.MAX_LEVEL[0] - 1, GLOBAL.iLevel[0]);
			Assert.True (Shown ("Canvas/Next"));

			SceneManager.UnloadSceneAsync (Host.Duck.RESULT);
			// Clearing the last index leaves progress there and hides Next, since no level
			// follows.
			GLOBAL.iSelectLevel = DEFINE.MAX_LEVEL[0] - 1;
			SceneManager.LoadScene (Host.Duck.RESULT, LoadSceneMode.Additive);
			Type ("wait 0.1");
			Assert.Equal (DEFINE.MAX_LEVEL[0] - 1, GLOBAL.iLevel[0]);
			Assert.False (Shown ("Canvas/Next"));
		}

		[Fact]
		public void TheReversedModeStartsLowAndATouchRaisesThePillar ()
		{
			shell.Start ("duck");
			Type ("wait 1;tap Left;tap Play;wait 1;tap LevelBall(Clone) 1;wait 1");
			Assert.True (GLOBAL.bRevers);
			Rigidbody2D right = GameControl.Instance.rightPillar.pillarRigidbody;
			// Reversed mode starts the right pillar at y = -8 and the ball near -6.7; a held touch
			// raises the pillar above -4, and 2 s after release it is back at -8.
			Assert.Equal (-8, right.position.y, 3);
			Assert.Equal (-6.7f, GameControl.Instance.ball.transform.position.y, 1);
			Type ("down 540 640;wait 1");
			Assert.True (right.position.y > -4);
			Type ("up;wait 2");
			Assert.Equal (-8, right.position.y, 3);
		}
	}
}
