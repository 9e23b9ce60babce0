// The in-game popups under "Popup" that the three game scenes share, as one prefab would be: level start, clear and
// fail (with a panel per game type), out of moves, quit the game, retry and config, each button wired to its handler.
using System.Reflection;
using BO.Global;
using Common.Popup;
using UnityEngine;

namespace Host
{
	public static class GamePopups
	{
		/// <summary>Without _bHouse only the level start: the duck flow ends on its result scene.</summary>
		public static Transform Make (Transform _canvas, bool _bHouse = true)
		{
			// Every popup below is parented to this PopupMgr object at canvas pixel (360, 640),
			// and Build.Popup names each one from its DEFINE.POPUP value.
			Transform root = Build.Add<PopupMgr> ("Popup", _canvas, 360, 640).transform;

			PopupLevelStart start = Build.Popup<PopupLevelStart> (root, DEFINE.POPUP.SLIDE_LEVEL);
			// tLevel is non-public, so it is set through reflection. If the field name does not
			// match, GetField returns null and SetValue throws.
			typeof (PopupLevelStart).GetField ("tLevel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (start, Build.Text ("Level", start.transform, 0, 200));
			// Panel index follows DEFINE.GAMETYPE: 0 RTM, 1 KGO, 2 TA. The texts below are placed
			// under the panel of their own type.
			start.gType = Panels (start.transform);
			start.tRtm = Build.Text ("Ducks", start.gType[0].transform, 0, 0);
			start.tKg = Build.Text ("Enemies", start.gType[1].transform, 0, 0);
			// The four goal objects sit 120 pixels apart, at x 0, 120, 240 and 360 of the TA
			// panel.
			start._gGoals = Gos ("goal", start.gType[2].transform, 4, 120);
			// Counts makes one text per goal, so _gText always has the same length as _gGoals.
			start._gText = Counts (start._gGoals);
			// The duck flow keeps only the level-start popup; everything after this line is built
			// for the house alone.
			if (!_bHouse) return root;

			PopupLevelClear clear = Build.Popup<PopupLevelClear> (root, DEFINE.POPUP.SLIDE_LEVEL_CLEAR);
			clear.tStar = Build.Text ("Stars", clear.transform, 0, 200);
			clear.tCoin = Build.Text ("Coins", clear.transform, -100, 100);
			clear.tCnt = Build.Text ("Times", clear.transform, 100, 100);
			Build.Button ("Home", clear.transform, -200, -200, clear.TouchHome);
			// Next and Done share one position, and gBtns keeps them in that order, index 0 Next
			// and 1 Done.
			clear.gBtns = new[] { Build.Button ("Next", clear.transform, 200, -200, clear.TouchNext).gameObject, Build.Button ("Done", clear.transform, 200, -200, clear.TouchHome).gameObject };

			PopupLevelFail fail = Build.Popup<PopupLevelFail> (root, DEFINE.POPUP.SLIDE_LEVEL_FAIL);
			fail.gType = Panels (fail.transform);
			fail.tRtm = new[] { Build.Text ("Points", fail.gType[0].transform, -60, 0), Build.Text ("Ducks", fail.gType[0].transform, 60, 0) };
			fail.tKg = new[] { Build.Text ("Caught", fail.gType[1].transform, -60, 0), Build.Text ("Enemies", fail.gType[1].transform, 60, 0) };
			fail._gGoals = Gos ("goal", fail.gType[2].transform, 4, 120);
			fail._gText = Counts (fail._gGoals);
			// The four check marks match the four goals from Gos; the loop indexes _gGoals[i], so
			// changing one count means changing the other.
			fail._gChk = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				// Each check mark starts hidden, 20 pixels right of and 20 below its goal.
				fail._gChk[i] = Build.Image ("check", fail._gGoals[i].transform, 20, -20).gameObject;
				fail._gChk[i].SetActive (false);
			}
			Build.Button ("Home", fail.transform, -200, -200, fail.TouchHome);
			Build.Button ("Retry", fail.transform, 200, -200, fail.TouchRetry);

			PopupOutofMoves outOfMoves = Build.Popup<PopupOutofMoves> (root, DEFINE.POPUP.SLIDE_OUTOFMOVES);
			Build.Text ("Offer", outOfMoves.transform, 0, 100, "+5");
			Build.Button ("WatchAd", outOfMoves.transform, 0, 0, outOfMoves.TouchRetry);
			Build.Button ("GiveUp", outOfMoves.transform, 0, -200, outOfMoves.TouchClose);

			PopupQuitTheGame quit = Build.Popup<PopupQuitTheGame> (root, DEFINE.POPUP.SLIDE_QUITTHEGAME);
			Build.Button ("Quit", quit.transform, -150, -100, quit.TouchQuit);
			Build.Button ("Close", quit.transform, 150, -100, quit.TouchClose);

			PopupRetry retry = Build.Popup<PopupRetry> (root, DEFINE.POPUP.SLIDE_RETRY);
			Build.Button ("Retry", retry.transform, -150, -100, retry.TouchRetry);
			Build.Button ("Close", retry.transform, 150, -100, retry.TouchClose);

			PopupConfig config = Build.Popup<PopupConfig> (root, DEFINE.POPUP.POPUP_CONFIG);
			// In both arrays index 0 is the "off" text and index 1 the "on" text, and the two
			// texts of a pair overlap.
			config.gBgm = new[] { Build.Text ("BgmOff", config.transform, 0, 200, "off").gameObject, Build.Text ("BgmOn", config.transform, 0, 200, "on").gameObject };
			config.gSfx = new[] { Build.Text ("SfxOff", config.transform, 0, 100, "off").gameObject, Build.Text ("SfxOn", config.transform, 0, 100, "on").gameObject };
			Build.Button ("Bgm", config.transform, -150, 200, config.TouchBgm);
			Build.Button ("Sfx", config.transform, -150, 100, config.TouchSfx);
			Build.Button ("Rate", config.transform, -150, 0, config.TouchRate);
			Build.Button ("More", config.transform, 150, 0, config.TouchMoregame);
			Build.Button ("Close", config.transform, 0, -200, config.TouchClose);
			return root;
		}

		// one panel per game type, in DEFINE.GAMETYPE order
		static GameObject[] Panels (Transform _popup)
		{
			return new[] { Build.Go ("RTM", _popup), Build.Go ("KGO", _popup), Build.Go ("TA", _popup) };
		}

		/// <summary>
		/// Gos places _n objects named _name plus index along x at steps of _dx, starting at 0
		/// under _parent.
		/// </summary>
		public static GameObject[] Gos (string _name, Transform _parent, int _n, float _dx)
		{
			GameObject[] gos = new GameObject[_n];
			for (int i = 0; i < _n; i++) gos[i] = Build.Go (_name + i, _parent, _dx * i, 0);
			return gos;
		}

		/// <summary>
		/// Each count text sits 40 pixels below its goal.
		/// </summary>
		static GameObject[] Counts (GameObject[] _goals)
		{
			GameObject[] texts = new GameObject[_goals.Length];
			for (int i = 0; i < _goals.Length; i++) texts[i] = Build.Text ("count", _goals[i].transform, 0, -40).gameObject;
			return texts;
		}
	}
}
