// Knight go through the host's GAME2 scene: the four jobs, then the rules.
using BO.Global;
using Data;
using ELNOVO.Manager;
using Game.Chaser;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts the house and waits 3 s; Play then sets the level globals as the level
	/// popup would and changes to GAME2.
	/// </summary>
	public class KnightTests : Fresh
	{

		public KnightTests ()
		{
			shell.Start ("house");
			shell.Command ("wait 3");
		}

		// the level at that flat index, as the level popup starts it
		ChaserGameControl Play (int _index)
		{
			GLOBAL.gameType = DEFINE.GAMETYPE.KGO;
			GLOBAL.iSelectLevel = _index;
			// 25 levels to a zone: index 24 is level 25 of zone 0, and index 26 would be level 2
			// of zone 1.
			GLOBAL.iSelectLevel2 = _index % 25 + 1;
			GLOBAL.iSelectLevelZone2 = _index / 25;
			SceneMgr.Inst.ChangeScene (DEFINE.SCENE.GAME2);
			shell.Command ("wait 3");
			return ChaserGameControl.Inst;
		}

		// taps the nth move selector (neighbours up, right, down, left) and lets both sides move
		void Move (int _n) { shell.Command ("tap Move(Clone) " + _n); shell.Command ("wait 1.5"); }

		/// <summary>
		/// Name of the cell the knight is standing on.
		/// </summary>
		static string KnightCell () { return Shell.Find<ChaserPlayerEntity> ("Knight").livingCellData.name; }

		[Fact]
		public void ALevelStartsFromTheHouseAndEachMoveStepsBothSides ()
		{
			foreach (string tap in new[] { "Game", "Game1", "Btn1" }) { shell.Command ("tap " + tap); shell.Command ("wait 1"); }
			Assert.Equal ("1", Label ("SLIDE_LEVEL/KGO/Enemies"));
			shell.Command ("wait 2");
			// After the 2 s wait three move selectors are up.
			Assert.Equal (3, Object.FindObjectsOfType<ChaserPlayerMoveSelection> ().Length);
			Move (1);
			// One move puts the knight on Cell23 and the enemy on Cell22, leaving 3 moves; the
			// first selector's image now shows the Busy sprite.
			Assert.Equal ("Cell23", KnightCell ());
			Assert.Equal ("Cell22", ChaserGameControl.Inst._enemyEntities[0].livingCellData.name);
			Assert.Equal ("3", Label ("Canvas/MovesLeft"));
			Assert.Equal ("Busy", Shell.Find<ChaserPlayerMoveSelection> ("Move(Clone)").GetComponent<Image> ().sprite.name);
		}

		[Fact]
		public void CatchingAnEnemyAddsItsPowerAsMovesThisTurn ()
		{
			ChaserGameControl game = Play (1);
			Move (1);
			// Catching the enemy leaves 2 moves this turn and shows the gain as 2 over the knight.
			Assert.Equal (2, game.remainingPlayerMoves);
			Assert.Equal ("2", Label ("Knight/MoveGain/Gain"));
			Move (1);
			Assert.Equal ("Cell21", game._enemyEntities[0].livingCellData.name);
		}

		[Fact]
		public void ClearingPaysSavesProgressAndOpensTheNextZone ()
		{
			// Index 24 set as the furthest level reached, so clearing it moves the save to 25 and
			// pays 10 coins.
			GLOBAL.iGameLevel[1] = 24;
			Play (24);
			Move (1);
			Move (1);
			shell.Command ("wait 2");
			Assert.Equal ("2", Label ("SLIDE_LEVEL_CLEAR/Times"));
			Assert.Equal (10, GLOBAL.iCoin);
			Assert.Equal (25, ES2.Load<int> ("iGameLevel1"));
			shell.Command ("tap SLIDE_LEVEL_CLEAR/Next");
			shell.Command ("wait 3");
			// Next from the last level of zone 0 opens zone 1: level 26 and the second background.
			Assert.Equal (1, GLOBAL.iSelectLevelZone2);
			Assert.NotNull (GameObject.Find ("Level26(Clone)"));
			Assert.NotNull (GameObject.Find ("Background2"));
		}

		[Fact]
		public void AnEnemyReachingTheKnightLosesWithTheFailCounts ()
		{
			// On this level one move lets the enemy reach the knight; the fail slide counts 0
			// caught of 1 enemy and the result is not cleared.
			Play (5);
			Move (1);
			shell.Command ("wait 2");
			Assert.Equal ("0", Label ("SLIDE_LEVEL_FAIL/KGO/Caught"));
			Assert.Equal ("1", Label ("SLIDE_LEVEL_FAIL/KGO/Enemies"));
			Assert.False (ChaserGameResult.Last.isCleared);
		}

		// level 1 walked round the enemy until the four moves are spent
		void RunOutOfMoves ()
		{
			// Four moves that avoid the enemy spend all four and bring up the out-of-moves slide.
			foreach (int n in new[] { 3, 2, 3, 3 }) Move (n);
			Assert.Equal (DEFINE.POPUP.SLIDE_OUTOFMOVES, Common.Popup.PopupMgr.Inst.curIdx);
		}

		[Fact]
		public void OutOfMovesGivesUpToFailOrContinuesWithFiveAfterTheAd ()
		{
			Play (0);
			RunOutOfMoves ();
			shell.Command ("tap SLIDE_OUTOFMOVES/GiveUp");
			Assert.Equal (DEFINE.POPUP.SLIDE_LEVEL_FAIL, Common.Popup.PopupMgr.Inst.curIdx);
			shell.Command ("wait 1");
			shell.Command ("tap SLIDE_LEVEL_FAIL/Retry");
			shell.Command ("wait 3");
			RunOutOfMoves ();
			// After the ad the knight has 5 moves and the enemy is still on Cell14.
			shell.Command ("tap SLIDE_OUTOFMOVES/WatchAd");
			shell.Command ("wait 1.5");
			Assert.Equal ("5", Label ("Canvas/MovesLeft"));
			Assert.Equal ("Cell14", ChaserGameControl.Inst._enemyEntities[0].livingCellData.name);
		}

		[Fact]
		public void StarsFollowTheMovesUsed ()
		{
			Play (0);
			// The stars drop with the moves used: 2 moves give 3 stars, 3 moves give 2, and a game
			// continued after the ad gives 1.
			Move (1); Move (1);
			Assert.Equal (3, ChaserGameResult.Last.earnedStars);
			Play (0);
			Move (3); Move (2); Move (1);
			Assert.Equal (2, ChaserGameResult.Last.earnedStars);
			Play (0);
			RunOutOfMoves ();
			shell.Command ("tap SLIDE_OUTOFMOVES/WatchAd");
			shell.Command ("wait 1.5");
			Move (2);
			Assert.Equal (1, ChaserGameResult.Last.earnedStars);
		}

		[Fact]
		public void TwoEnemiesEndingOnOneCellMerge ()
		{
			ChaserGameControl game = Play (2);
			Move (1); Move (1);
			// Two enemies ending on one cell leave a single enemy whose power and label are both
			// 2.
			Assert.Single (game._enemyEntities);
			Assert.Equal (2, game._enemyEntities[0].movePower);
			Assert.Equal ("2", game._enemyEntities[0].moveCounterLabel.text);
		}

		[Fact]
		public void ALeftTrapDropsItsCellAndTheEnemyRoutesRound ()
		{
			ChaserGameControl game = Play (3);
			Move (2);
			Assert.Equal ("Cell01", game._enemyEntities[0].livingCellData.name);
			Move (1);
			// Stepping off the trap drops Cell24, and the enemy takes Cell00 instead.
			Assert.Null (GameObject.Find ("Cell24"));
			Assert.Equal ("Cell00", game._enemyEntities[0].livingCellData.name);
		}

		[Fact]
		public void AnEnemyLeavingATrapKeepsItsOtherMove ()
		{
			ChaserGameControl game = Play (6);
			foreach (int n in new[] { 1, 1, 1, 1 }) Move (n);
			Assert.Null (GameObject.Find ("Cell24"));
			// The enemy leaving the trap still makes its other move and ends on Cell44.
			Assert.Equal ("Cell44", game._enemyEntities[0].livingCellData.name);
		}

		[Fact]
		public void AnEnemyCutOffByADroppedTrapCellWaits ()
		{
			ChaserGameControl game = Play (6);
			Move (2); Move (1);
			Assert.Equal ("Cell02", game._enemyEntities[0].livingCellData.name);
			// The dropped cell cuts the enemy off, so it waits on Cell02; only one selector
			// remains for the knight.
			Assert.Single (Object.FindObjectsOfType<ChaserPlayerMoveSelection> ());
		}

		[Fact]
		public void AWarpCarriesTheKnightToItsPair ()
		{
			Play (4);
			Move (2);
			Assert.Equal ("Cell30", KnightCell ());
		}

		[Fact]
		public void SkipLetsTheEnemiesMoveUntilNoneAreLeft ()
		{
			ChaserGameControl game = Play (5);
			// Skip lets the enemy move once, to Cell23, and the button goes away; calling
			// onSkipClicked again with no skips left leaves the count at 0 and the enemy where it
			// was.
			shell.Command ("tap Skip");
			shell.Command ("wait 1.5");
			Assert.Equal ("Cell23", game._enemyEntities[0].livingCellData.name);
			Assert.Null (Shell.Find<Button> ("Skip"));
			game.onSkipClicked ();
			shell.Command ("wait 1.5");
			Assert.Equal (0, game.remainingSkipMoves);
			Assert.Equal ("Cell23", game._enemyEntities[0].livingCellData.name);
		}
	}
}
