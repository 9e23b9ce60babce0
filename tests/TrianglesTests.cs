// Triangles (TA): the GAME3 scene played through the host, and the board's rules.
using System.Collections.Generic;
using System.Linq;
using BO.Global;
using Host;
using TELLAVEL.Global;
using TELLAVEL.Manager;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
	public class TrianglesTests : Fresh
	{

		/// <summary>
		/// Starts the host on "house" and steps the engine until a LobbyMgr exists, for at most 600
		/// frames. If it never appears the loop just ends, so a later assertion is what fails.
		/// </summary>
		void House ()
		{
			shell.Start ("house");
			for (int i = 0; i < 600 && Object.FindObjectOfType<Common.Lobby.LobbyMgr> () == null; i++) Engine.Step ();
		}

		/// <summary>TA level n (1-based) played from the house, its start slide gone and the board still; _edit changes the level first.</summary>
		void Play (int _level, System.Action<LevelProfile> _edit = null)
		{
			// The edit goes to the profile on the lv_n prefab before the scene change, so GAME3
			// already reads the changed values when it builds the level.
			House ();
			if (_edit != null) _edit (Resources.Load<GameObject> ("Prefabs/TA/ingame/Map/lv_" + _level).GetComponent<LevelButton> ().profile);
			GLOBAL.gameType = DEFINE.GAMETYPE.TA;
			// The two globals count levels differently. Level 41 sets GLOBAL.iSelectLevel to 40
			// and scGlobal.iSelectLevel to 41.
			GLOBAL.iSelectLevel = _level - 1;
			scGlobal.iSelectLevel = _level;
			ELNOVO.Manager.SceneMgr.Inst.ChangeScene (DEFINE.SCENE.GAME3);
			// Runs 2.5 seconds of game time before any test touches the board.
			Engine.Run (2.5f);
		}

		static Slot S (int _x, int _y) { return FieldAssistant.main.GetSlot (_x, _y); }
		static SessionAssistant Session { get { return SessionAssistant.main; } }

		void Touch (string _command, int _x, int _y)
		{
			// Turns the slot's world position into screen pixels with the main camera, so each
			// touch lands on the cell the way a finger would.
			Vector3 p = Camera.main.WorldToScreenPoint (S (_x, _y).transform.position);
			shell.Command (_command + " " + p.x + " " + p.y);
		}

		/// <summary>Presses the first cell, moves through the others, releases, and lets the board settle.</summary>
		void Drag (params int[] _xy)
		{
			// The arguments are x,y pairs. The first pair is pressed and every later pair is a
			// move. With one pair, as in Drag (3, 1), there are no moves and the chip is only
			// pressed and released.
			Touch ("down", _xy[0], _xy[1]);
			for (int i = 2; i < _xy.Length; i += 2) Touch ("move", _xy[i], _xy[i + 1]);
			shell.Command ("up");
			shell.Command ("wait 1.5");
		}

		/// <summary>Gives the chips at these cells colour _id and every other chip one of two other colours.</summary>
		static Chip[] Paint (int _id, params int[] _xy)
		{
			// Every chip with a non-negative id gets (_id + 1 + (x + y) % 2) % 4. For _id 0, cells
			// with even x+y get 1 and odd ones get 2, so no other chip shares colour _id. Chips
			// with negative ids keep theirs.
			foreach (Slot s in Object.FindObjectsOfType<Slot> ()) if (s.GetChip () && s.GetChip ().id >= 0) s.GetChip ().id = (_id + 1 + (s.x + s.y) % 2) % 4;
			Chip[] painted = new Chip[_xy.Length / 2];
			// Each listed cell must hold a chip. Its reference is stored before its id is set, so
			// a test can later see whether that very chip was destroyed.
			for (int i = 0; i < _xy.Length; i += 2) (painted[i / 2] = S (_xy[i], _xy[i + 1]).GetChip ()).id = _id;
			return painted;
		}

		/// <summary>
		/// Destroyed Unity objects compare equal to null, so this counts the painted chips still on
		/// the board.
		/// </summary>
		static int Left (Chip[] _chips) { return _chips.Count (c => c != null); }

		/// <summary>
		/// Steps at most 600 frames. It returns without failing if the condition never holds, which
		/// leaves the check to the next assertion.
		/// </summary>
		static void Until (System.Func<bool> _done) { for (int i = 0; i < 600 && !_done (); i++) Engine.Step (); }

		static void Unlock (int _reached)
		{
			// Loading first keeps the other saved fields, so only the reached level of index 0
			// changes when the data is saved again.
			scDataManager.LoadPlayData ();
			scGlobal.iCurLevel[0] = _reached;
			scDataManager.SavePlayData ();
		}

		// ---------- the jobs, through the host ----------

		[Fact]
		public void ALevelStartsFromTheHouseWithItsGoalsAndATutorialHint ()
		{
			House ();
			// Goes from the house through the menus to level 1, as a player would by tapping
			// buttons.
			shell.Command ("tap Game");
			shell.Command ("wait 0.5");
			shell.Command ("tap Game2");
			shell.Command ("wait 0.5");
			shell.Command ("tap Btn1");
			shell.Command ("wait 0.5");
			string slide = Shell.Screen ();
			Assert.Contains ("text   PopupCanvas/Popup/SLIDE_LEVEL/Level = Level 1", slide);
			Assert.Contains ("text   PopupCanvas/Popup/SLIDE_LEVEL/TA/goal0/count = 0 / 8", slide);
			shell.Command ("wait 1.5");
			Assert.Contains ("UI/Tutorial/Tutorial_TA000(Clone)/hint", Shell.Screen ());
			// The first real two-chip crush is what ends the tutorial, so the tutorial object is
			// gone afterwards.
			Paint (0, 0, 0, 0, 1);
			Drag (0, 0, 0, 1);
			Assert.DoesNotContain ("Tutorial_TA000", Shell.Screen ());
		}

		[Fact]
		public void AChainIsMarkedUndoneStepByStepAndCrushedOnRelease ()
		{
			Play (41);
			// Paints three chips: (1,0), (2,1) and (3,1).
			Chip[] red = Paint (0, 1, 0, 2, 1, 3, 1);
			Touch ("down", 1, 0);
			Touch ("move", 2, 1);
			Touch ("move", 3, 1);
			// After two moves a second line segment exists.
			Assert.NotNull (GameObject.Find ("Slots/SlotLine_2"));
			Touch ("move", 2, 1);		// back: the last step is undone
			Assert.Null (GameObject.Find ("Slots/SlotLine_2"));
			Assert.NotNull (GameObject.Find ("Slots/SlotLine_1"));
			shell.Command ("up");
			shell.Command ("wait 1.5");
			// Only the first two chips were in the chain at release, so (3,1) survives. Two chips
			// at 10 each give the score of 20, the goal shows 2 crushed and one move is spent.
			Assert.Equal (1, Left (red));
			Assert.Equal (20, Session.score);
			Assert.Equal (Session.movesCount, LevelProfile.main.moveCount - 1);
			Assert.Contains ("UI/Top/Objective/goal0/count = 2 / 28", Shell.Screen ());

			Drag (3, 1);		// one chip alone is only let go
			Assert.Equal (1, Left (red));
			Assert.Equal (LevelProfile.main.moveCount - 1, Session.movesCount);
		}

		[Fact]
		public void ClosingATriangleClearsTheWholeColour ()
		{
			Play (1);
			// Three red cells form a triangle. The other three red chips at (4,4), (5,5) and (6,6)
			// are far from it but have the same colour.
			Chip[] red = Paint (0, 0, 0, 0, 1, 1, 0, 4, 4, 5, 5, 6, 6);
			Touch ("down", 0, 0);
			Touch ("move", 0, 1);
			Touch ("move", 1, 0);
			Touch ("move", 0, 0);
			Assert.NotNull (GameObject.Find ("Slots/Pyramidred"));
			shell.Command ("up");
			shell.Command ("wait 1.5");
			Assert.Equal (0, Left (red));
			// All six red chips score 10 each plus 20 each for the triangle, 180 in all, which
			// passes the 160 needed for the first star.
			Assert.Equal (6 * 10 + 6 * 20, Session.score);
			Assert.Contains ("UI/Top/Gauge/star0/lit", Shell.Screen ());		// the first star at 160
			Assert.Equal (1, ELNOVO.Manager.AchievementMgr.Inst.AchievementList[(int)DEFINE.ACHIEVEMENT.MADE_TA]);
			// The triangle marker is gone once the crush is over.
			Assert.Null (GameObject.Find ("Slots/Pyramidred"));
		}

		[Fact]
		public void ATrianglesInnerChipIsCrushedAfterItsEffectButNotWhenTheLoopReopens ()
		{
			Play (41);
			// The loop lists nine distinct cells, and its tenth pair returns to the start (3,3) to
			// close it.
			int[] loop = { 3, 3, 3, 4, 3, 5, 3, 6, 2, 6, 1, 5, 0, 5, 1, 4, 2, 4, 3, 3 };		// nine chips round (2,5)
			Paint (0, loop);
			Chip inner = S (2, 5).GetChip ();
			Touch ("down", 3, 3);
			for (int i = 2; i < loop.Length; i += 2) Touch ("move", loop[i], loop[i + 1]);
			Assert.NotNull (GameObject.Find ("Slots/Pyramidred"));
			Touch ("move", 2, 4);		// stepping back reopens the loop
			// Reopening the loop leaves the inner chip in place and gives no score yet.
			Assert.True (inner != null);
			Assert.Equal (0, Session.score);
			shell.Command ("up");
			shell.Command ("wait 1.5");

			// The board is repainted because the earlier release changed the chips.
			Paint (0, loop);
			inner = S (2, 5).GetChip ();
			Drag (loop);
			Assert.True (inner == null);
			// After the closed loop crushes its inner chip, the refill brings the board back to 56
			// chips.
			Assert.Equal (56, Object.FindObjectsOfType<Chip> ().Length);
		}

		[Fact]
		public void MetGoalsTickAndClearTheLevelEvenOnTheLastMoveAndSaveTheProgress ()
		{
			Play (1);
			// Leaves two red chips to collect and a single move, so one two-chip crush both meets
			// the goal and uses the last move.
			Session.countOfEachTargetCount[0] = 2;
			Session.movesCount = 1;
			Paint (0, 0, 0, 0, 1);
			Drag (0, 0, 0, 1);
			string screen = Shell.Screen ();
			Assert.Contains ("UI/Top/Objective/goal0/check", screen);
			Assert.Contains ("text   PopupCanvas/Popup/SLIDE_LEVEL_CLEAR/Times = 0", screen);
			Assert.DoesNotContain ("SLIDE_OUTOFMOVES", screen);
			// Clearing saves level 1's result and moves the reached level on to 2.
			Assert.Equal (1, GLOBAL.iGameLevel[(int)DEFINE.GAMETYPE.TA]);
			scDataManager.LoadPlayData ();
			Assert.Equal (1, (int)scGlobal.iLevelData[0][0]);
			Assert.Equal (2, (int)scGlobal.iCurLevel[0]);
		}

		[Fact]
		public void RunningOutOfMovesOffersMovesForAnAdOrFails ()
		{
			Play (1);
			Session.movesCount = 1;
			// Two pairs of red chips, so that a second crush can be made after moves are added.
			Paint (0, 0, 0, 0, 1, 2, 0, 2, 1);
			Drag (0, 0, 0, 1);
			Assert.Contains ("PopupCanvas/Popup/SLIDE_OUTOFMOVES/WatchAd", Shell.Screen ());
			shell.Command ("tap WatchAd");
			// The move count had dropped to 0, and the ad adds five.
			Assert.Equal (5, Session.movesCount);
			Drag (2, 0, 2, 1);
			Assert.Equal (4, Session.movesCount);
			Session.movesCount = 1;
			Paint (0, 0, 0, 0, 1);
			Drag (0, 0, 0, 1);
			shell.Command ("tap GiveUp");
			shell.Command ("wait 0.5");
			// Three crushes of two red chips make 6 of the 8 red chips that level 1 asks for.
			Assert.Contains ("PopupCanvas/Popup/SLIDE_LEVEL_FAIL/TA/goal0/count = 6 / 8", Shell.Screen ());
		}

		[Fact]
		public void TheHammerCrushesATappedChipAndTheShuffleRearranges ()
		{
			// Unlocking up to level 7 is done before the level is played.
			Unlock (7);
			Play (7);
			Assert.Contains ("text   UI/boost_hammer/countGroup/count = 3", Shell.Screen ());
			Chip[] red = Paint (0, 3, 3);
			shell.Command ("press boost_hammer");
			Assert.True (Session.IsItemHammerClick);
			Touch ("down", 3, 3);
			shell.Command ("up");
			shell.Command ("wait 1");
			Assert.Equal (0, Left (red));
			Assert.Contains ("text   UI/boost_hammer/countGroup/count = 2", Shell.Screen ());
			scDataManager.LoadPlayData ();
			Assert.Equal (2, (int)scGlobal.iHammer);

			// Records each chip's slot, so the shuffle can be judged by how many chips moved.
			Dictionary<Chip, Slot> before = Object.FindObjectsOfType<Chip> ().ToDictionary (c => c, c => c.parentSlot.slot);
			shell.Command ("press boost_shuffler");
			Touch ("down", 0, 0);
			shell.Command ("up");
			shell.Command ("wait 1");
			// More than 40 chips must sit in a different slot after the shuffle.
			Assert.True (before.Count (p => p.Key.parentSlot.slot != p.Value) > 40);
			// Every one of the 56 chips must be settled at its slot's centre.
			Assert.Equal (56, Object.FindObjectsOfType<Slot> ().Count (s => s.GetChip () && s.GetChip ().transform.localPosition == Vector3.zero));
			Assert.Equal (2, (int)scGlobal.iShuffler);
			Assert.False (Session.IsItemUsing);
			shell.Command ("tap btn_setup");
			// The trailing newline makes this match a count of exactly 2.
			Assert.Contains ("POPUP_CONFIG/count = 2\n", Shell.Screen ());		// the pause panel counts the items left
		}

		// ---------- the rules ----------

		[Fact]
		public void NeighboursFollowTheOffsetOfOddAndEvenColumns ()
		{
			Play (41);
			Chip[] two = Paint (0, 1, 2, 2, 1);		// from odd column 1, row 2: column 2 rows 2 and 3 touch, not row 1
			Drag (1, 2, 2, 1);
			// Left 2 means the pair was not adjacent and nothing was crushed. Left 0 means the two
			// chips touched and were crushed.
			Assert.Equal (2, Left (two));
			two = Paint (0, 1, 2, 2, 3);
			Drag (1, 2, 2, 3);
			Assert.Equal (0, Left (two));
			two = Paint (0, 2, 2, 3, 3);		// from even column 2, row 2: column 3 rows 2 and 1 touch, not row 3
			Drag (2, 2, 3, 3);
			Assert.Equal (2, Left (two));
			two = Paint (0, 2, 2, 3, 1);
			Drag (2, 2, 3, 1);
			Assert.Equal (0, Left (two));
		}

		[Fact]
		public void ATriangleClosesOnThreeStraightSidesEvenFromMidSide ()
		{
			Play (41);
			// Six cells: the corners (0,0), (0,2) and (2,1), and the mid-side cells (0,1), (1,1)
			// and (1,0). The drag starts from (0,1), which is mid-side.
			Chip[] red = Paint (0, 0, 1, 0, 2, 1, 1, 2, 1, 1, 0, 0, 0);
			Touch ("down", 0, 1);
			foreach (int[] c in new[] { new[] { 0, 2 }, new[] { 1, 1 }, new[] { 2, 1 }, new[] { 1, 0 }, new[] { 0, 0 }, new[] { 0, 1 } }) Touch ("move", c[0], c[1]);
			Assert.NotNull (GameObject.Find ("Slots/Pyramidred"));		// four turns counted, the start mid-side
			shell.Command ("up");
			shell.Command ("wait 1.5");
			Assert.Equal (0, Left (red));

			// Four cells that return to the start close a loop, but they make no triangle marker.
			red = Paint (0, 0, 0, 0, 1, 1, 1, 1, 0);		// a rhombus closes a loop but is no triangle
			Touch ("down", 0, 0);
			Touch ("move", 0, 1);
			Touch ("move", 1, 1);
			Touch ("move", 1, 0);
			Touch ("move", 0, 0);
			Assert.Null (GameObject.Find ("Slots/Pyramidred"));
		}

		[Fact]
		public void TriangleScoresGoByLoopLengthAndGoalColour ()
		{
			Play (41);		// red is the only goal colour
			Paint (3, 0, 0, 0, 1, 1, 0);
			Drag (0, 0, 0, 1, 1, 0, 0, 0);
			// The first triangle is of colour 3, which is not a goal colour.
			Assert.Equal (3 * 10 + 3 * 10, Session.score);		// a 3-loop: 20% of 50 for another colour
			Paint (0, 0, 1, 0, 2, 1, 1, 2, 1, 1, 0, 0, 0);
			Drag (0, 1, 0, 2, 1, 1, 2, 1, 1, 0, 0, 0, 0, 1);
			// Score adds up. The earlier 60 stays, and the six goal-colour chips add 60 plus 120,
			// which gives 240.
			Assert.Equal (60 + 6 * 10 + 6 * 20, Session.score);		// a 6-loop: 20% of 100 for the goal colour
		}

		[Fact]
		public void AClosedLoopThatIsNoTriangleLetsTheNextChainBeDrawn ()
		{
			Play (41);
			Chip[] red = Paint (0, 0, 0, 0, 1, 1, 1, 1, 0);
			// Unlike a triangle, the rhombus clears only its own four chips.
			Drag (0, 0, 0, 1, 1, 1, 1, 0, 0, 0);		// a rhombus closes the loop and crushes as a chain
			Assert.Equal (0, Left (red));
			Chip[] two = Paint (0, 4, 4, 4, 5);
			// A new two-chip chain still crushes, so the closed-loop state does not block the next
			// drag.
			Drag (4, 4, 4, 5);
			Assert.Equal (0, Left (two));
		}

		[Fact]
		public void TheRefillKeepsEverySlotFilled ()
		{
			Play (41);
			// Nine red cells are painted, but only three form a triangle. Closing it clears all
			// nine, which is the most the refill has to replace at once.
			Paint (0, 0, 0, 0, 1, 1, 0, 3, 3, 3, 4, 3, 5, 6, 0, 6, 7);
			Drag (0, 0, 0, 1, 1, 0, 0, 0);
			Assert.Equal (56, Object.FindObjectsOfType<Chip> ().Length);
			Assert.All (Object.FindObjectsOfType<Slot> (), s => Assert.True (s.GetChip () && s.GetChip ().transform.localPosition == Vector3.zero));
			// The field reports itself still only once all falling has ended.
			Assert.True (FieldAssistant.main.still);
		}

		[Fact]
		public void AFieldTargetGoalFollowsTheColourGoalsWhenAColourAsksForNone ()
		{
			// With red's count at 0, the objective slots move up. Green takes goal0, and the
			// jelly, 0 of 16, takes goal1.
			Play (14, p => p.countOfEachTargetCount[0] = 0);		// green and the jelly, no red
			string screen = Shell.Screen ();
			Assert.Contains ("UI/Top/Objective/goal0/goals_green", screen);
			Assert.Contains ("UI/Top/Objective/goal1/count = 0 / 16", screen);
		}

		[Fact]
		public void EveryLevelButtonOfASceneKeepsItsLevel ()
		{
			Play (1);
			// Two more level buttons are loaded. PlayLevel (2) must still start level 2 and not
			// the level of the last button loaded.
			Util.Utils.LoadPrefabTA ("ingame/Map/lv_2");
			Util.Utils.LoadPrefabTA ("ingame/Map/lv_3");
			LevelButton.PlayLevel (2);
			Assert.Equal (2, LevelProfile.main.level);
		}

		[Fact]
		public void APanelPlaysItsShowClipEachTimeItIsShown ()
		{
			Play (1);
			shell.Command ("tap btn_setup");
			CPanel panel = Host.Shell.Find<CPanel> ("POPUP_CONFIG");
			// An empty hide name means hiding plays no clip, so only the show clip affects the
			// counter.
			panel.show = "show";
			panel.hide = string.Empty;
			panel.GetComponent<Animation> ().AddClip (new AnimationClip { length = 0.2f }, "show");
			// uiAnimation counts show clips still running. The clip lasts 0.2 seconds and the wait
			// is 0.5, so the first show finishes before the second show starts.
			int before = CPanel.uiAnimation;
			panel.SetActive (false);
			panel.SetActive (true);
			shell.Command ("wait 0.5");
			panel.SetActive (false);
			panel.SetActive (true);		// the first show ran to its end
			Assert.Equal (before + 1, CPanel.uiAnimation);
			panel.SetActive (false);		// hidden before the clip ends
			// Hiding before the clip ends takes the count back to its value before.
			Assert.Equal (before, CPanel.uiAnimation);
		}

		[Fact]
		public void GoalsCountOnlyChipsOfTheirColour ()
		{
			Play (42);		// goals: red 29, green 31, blue 33
			// Colour 3 is none of the three goals, so crushing it changes no count.
			Paint (3, 0, 0, 0, 1);
			Drag (0, 0, 0, 1);
			Paint (1, 4, 4, 4, 5);
			Drag (4, 4, 4, 5);
			// Only green, id 1, goes down: 31 minus 2 gives 29.
			Assert.Equal (new[] { 29, 29, 33 }, Session.countOfEachTargetCount.Take (3));
			Assert.Contains ("UI/Top/Objective/goal1/count = 2 / 31", Shell.Screen ());
		}

		// ---------- issue 8: special tiles, bombs, the board's UI ----------

		[Fact]
		public void CrushedChipsCleanTheJellyUnderThem ()
		{
			Play (14);		// 16 jelly tiles; goals red, green and the jelly
			// Two chips over jelly tiles are crushed, which cleans two of the 16 tiles.
			Paint (0, 2, 5, 3, 5);
			Drag (2, 5, 3, 5);
			Assert.Equal (14, Object.FindObjectsOfType<Jelly> ().Length);
			Assert.Contains ("UI/Top/Objective/goal2/count = 2 / 16", Shell.Screen ());
			shell.Command ("tap btn_setup");
			Assert.Contains ("POPUP_CONFIG/Jelly/left = 14", Shell.Screen ());
		}

		[Fact]
		public void SugarDropsLeaveAtTheBottomRow ()
		{
			Play (17);		// drops at (2,7) and (4,7), four to bring down
			Chip drop = S (2, 7).GetChip ();
			// Column 2, rows 0 through 6, are all crushed under the drop at (2,7).
			Paint (0, 2, 0, 2, 1, 2, 2, 2, 3, 2, 4, 2, 5, 2, 6);
			Drag (2, 0, 2, 1, 2, 2, 2, 3, 2, 4, 2, 5, 2, 6);
			Assert.True (drop == null);		// it fell to the bottom row and left
			// The number of drops that left is worked out from the count still due, so more than
			// one may leave while the board settles.
			int gone = 4 - Session.targetSugarDropsCount;
			Assert.True (gone >= 1);
			Assert.Contains ("UI/Top/Objective/goal2/count = " + gone + " / 4", Shell.Screen ());

			// Unlocking up to level 20 makes the hammer usable on level 17.
			Unlock (20);
			Play (17);
			drop = S (2, 7).GetChip ();
			shell.Command ("press boost_hammer");
			Touch ("down", 2, 7);
			shell.Command ("up");
			shell.Command ("wait 1");
			Assert.True (drop != null);		// only the bottom row takes a drop
			// The hammer on the drop itself leaves all four drops still due.
			Assert.Equal (4, Session.targetSugarDropsCount);
		}

		[Fact]
		public void ALitChainLightsTheSlotsItClears ()
		{
			Play (19);		// 50 of 56 slots lit, (2..4, 3..4) dark
			// Both cells lie on the dark part.
			Paint (0, 2, 3, 3, 3);
			Drag (2, 3, 3, 3);		// dark path: no light
			Assert.Equal (50, Object.FindObjectsOfType<scLight> ().Length);
			Paint (0, 1, 4, 2, 4, 3, 4);
			// The chain starts on lit (1,4) and runs into dark (2,4) and (3,4), so it lights those
			// two, and the count goes from 50 to 52.
			Drag (1, 4, 2, 4, 3, 4);
			Assert.Equal (52, Object.FindObjectsOfType<scLight> ().Length);
			Assert.Contains ("UI/Top/Objective/goal1/count = 52 / 56", Shell.Screen ());
		}

		[Fact]
		public void ObstaclesBreakBesideACrushOrUnderTheHammerAndStonesRollAway ()
		{
			Unlock (20);
			Play (16);		// weeds at (0,2), (0,5), (6,2), (6,5)
			shell.Command ("press boost_hammer");
			Touch ("down", 0, 5);
			shell.Command ("up");
			shell.Command ("wait 1");
			Assert.Null (S (0, 5).GetComponentInChildren<Weed> ());
			// The hammer breaks the weed and leaves a chip in the slot.
			Assert.True (S (0, 5).GetChip ());
			Paint (0, 1, 2, 1, 3);
			Drag (1, 2, 1, 3);		// (1,2) lies beside (0,2)
			Assert.Null (S (0, 2).GetComponentInChildren<Weed> ());
			// Two of the four weeds are gone.
			Assert.Equal (2, Object.FindObjectsOfType<Weed> ().Length);

			Play (18);		// stones at (2,5), (4,5), (3,3)
			Paint (0, 3, 1, 3, 2);
			// (3,2) lies beside the stone at (3,3), so one of the three stones goes.
			Drag (3, 1, 3, 2);
			Assert.Equal (2, Object.FindObjectsOfType<StoneChip> ().Length);
			// Two chips at 10 each, plus 50 for the stone.
			Assert.Equal (2 * 10 + 50, Session.score);
			Assert.Equal (1, ELNOVO.Manager.AchievementMgr.Inst.AchievementList[(int)DEFINE.ACHIEVEMENT.CLEAR_ROCK]);
		}

		[Fact]
		public void ABlockBreaksWhenAChipBesideItIsCrushed ()
		{
			Play (15);		// blocks at (0,4), (3,4), (6,4)
			Paint (0, 2, 3, 3, 3);
			// The block goes, the slot keeps a chip, and two of the three blocks remain.
			Drag (2, 3, 3, 3);		// (3,3) is below (3,4); (2,3) touches no block
			Assert.Null (S (3, 4).GetComponentInChildren<Block> ());
			Assert.True (S (3, 4).GetChip ());
			Assert.Equal (2, Object.FindObjectsOfType<Block> ().Length);
		}

		[Fact]
		public void TwoBombsSideBySideCrossTheBoardOnFourLines ()
		{
			Play (10);		// simple bombs at (2,2) and (3,2)
			Paint (0, 2, 1, 2, 2);
			Touch ("down", 2, 1);
			Touch ("move", 2, 2);
			shell.Command ("up");
			shell.Command ("wait 0.1");
			// The snapshot is taken only once the field is still and the mix is starting. It is
			// keyed by chip, with the cell each chip sat on.
			Until (() => FieldAssistant.main.still);		// the mix at (3,2) begins
			Dictionary<Chip, int[]> before = Object.FindObjectsOfType<Slot> ().ToDictionary (s => s.GetChip (), s => new[] { s.x, s.y });
			shell.Command ("wait 2");
			foreach (KeyValuePair<Chip, int[]> c in before)
			{
				int x = c.Value[0], y = c.Value[1];
				// Every line passes through (3,2): column x = 3, row y = 2, and the diagonals
				// where x - y = 1 and x + y = 5. Chips on them must be destroyed and all others
				// kept.
				Assert.Equal (x == 3 || y == 2 || x - y == 1 || x + y == 5, c.Key == null);
			}
			Assert.Empty (Object.FindObjectsOfType<BombMixEffect> ());
		}

		[Fact]
		public void AColourBombBesideABombTurnsOneChipOfEachColourIntoABomb ()
		{
			Play (10);		// a colour bomb at (4,5) beside a simple bomb at (5,5)
			Paint (0, 4, 4, 4, 5);
			// Bombs already on the board are recorded, so only newly made simple bombs count.
			List<Chip> old = Object.FindObjectsOfType<Chip> ().Where (c => c.powerup != Powerup.None).ToList ();
			Touch ("down", 4, 4);
			Touch ("move", 4, 5);
			shell.Command ("up");
			System.Func<Chip[]> made = () => Object.FindObjectsOfType<Chip> ().Where (c => c.powerup == Powerup.SimpleBomb && !old.Contains (c)).ToArray ();
			Until (() => made ().Length > 0);
			// Waits until the number of distinct colours among simple chips equals the number of
			// new bombs.
			Until (() => Object.FindObjectsOfType<SimpleChip> ().Select (c => c.chip.id).Distinct ().Count () == made ().Length);
			// Each new bomb has a different colour, and at least two are made.
			Assert.Equal (made ().Length, made ().Select (c => c.id).Distinct ().Count ());
			Assert.True (made ().Length >= 2);
			Until (() => FieldAssistant.main.still && Object.FindObjectsOfType<BombMixEffect> ().Length == 0);
			// Once every mix effect has ended, no match is still counted and all 56 slots hold a
			// chip.
			Assert.Equal (0, Session.matching);
			Assert.Equal (56, Object.FindObjectsOfType<Slot> ().Count (s => s.GetChip ()));
		}

		[Fact]
		public void TheStartSlideAndThePausePanelShowTheLevelsValues ()
		{
			Play (14);
			// A score of 500 out of 870 is about 0.57 of the gauge.
			Session.setScore (500);
			shell.Command ("tap btn_setup");
			shell.Command ("wait 1");
			string screen = Shell.Screen ();
			Assert.Contains ("POPUP_CONFIG/Colours/red/left = 15", screen);
			Assert.Contains ("POPUP_CONFIG/Limit/moves = 20", screen);
			Assert.InRange (Object.FindObjectOfType<UnityEngine.UI.Slider> ().value, 0.5f, 1f);		// 500 of 870
			shell.Command ("tap Close");
			// Clearing the colour goals and destroying the jelly meets every goal of level 14.
			Session.countOfEachTargetCount[0] = Session.countOfEachTargetCount[1] = 0;
			Object.FindObjectsOfType<Jelly> ().ToList ().ForEach (j => Object.Destroy (j.gameObject));
			// Destroy takes effect at the end of the frame, so one step is needed before the goals
			// are counted again.
			Engine.Step ();
			// Counting the goals again after the step triggers the clear.
			Session.EventCounter ();
			shell.Command ("wait 1.5");
			shell.Command ("tap Next");
			shell.Command ("wait 1");
			screen = Shell.Screen ();
			Assert.Contains ("SLIDE_LEVEL/Stage = Level 15", screen);
			// The slide now shows level 15: its target, and a best of 0 because it has not been
			// played.
			Assert.Contains ("SLIDE_LEVEL/Target = 300", screen);
			Assert.Contains ("SLIDE_LEVEL/Best = 0", screen);
			// Level 14's best score is stored under its own key.
			Assert.Equal (500, PlayerPrefs.GetInt ("Best_Score_14"));
		}

		[Fact]
		public void TheItemTutorialRunsOnTheUnlockLevels ()
		{
			Unlock (5);
			Play (5);
			// Level 5 opens on the shuffle hint, and the board ignores chains until the item is
			// used.
			Assert.Contains ("ui_Tutorial/hint7", Shell.Screen ());
			Paint (0, 1, 1, 1, 2);
			Drag (1, 1, 1, 2);		// the board waits for the item
			// The ignored drag spent no move.
			Assert.Equal (LevelProfile.main.moveCount, Session.movesCount);
			shell.Command ("press boost_shuffler");
			Assert.Contains ("ui_Tutorial/hint8", Shell.Screen ());
			Touch ("down", 1, 1);
			Assert.Contains ("ui_Tutorial/hint9", Shell.Screen ());
			shell.Command ("up");
			shell.Command ("wait 1");
			// Using the item ends every hint and clears the in-game tutorial flag.
			Assert.DoesNotContain ("ui_Tutorial/hint", Shell.Screen ());
			Assert.False (scGlobal.bInGameTutorial);

			Unlock (6);
			Play (6);
			// Level 6 runs the same steps for the hammer with its own hints.
			Assert.Contains ("ui_Tutorial/hint10", Shell.Screen ());
			shell.Command ("press boost_hammer");
			Assert.Contains ("ui_Tutorial/hint11", Shell.Screen ());
			Touch ("down", 3, 3);
			shell.Command ("up");
			shell.Command ("wait 1");
			Assert.DoesNotContain ("ui_Tutorial/hint", Shell.Screen ());
			Assert.False (scGlobal.bInGameTutorial);
		}
	}
}
