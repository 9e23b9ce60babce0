// The knight go scene (GAME2) and its prefabs (move selectors, default grid, levels), built in code as the Unity
// editor would have saved them.
using BO.Global;
using Common.Popup;
using Data;
using Game.Chaser;
using Game.Obstacle;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	public static class Knight
	{
		// A level: moves for 3 stars, for 2 stars (the budget), skips, then 5 rows from the top: K knight, 1-9 enemy of
		// that power, T trap, W warp (a pair), '.' an empty cell, '#' no cell. A map with '#' brings its own cells, the
		// others take the default grid. Later levels repeat these, every other round mirrored.
		static readonly string[] Levels =
		{
			"2 4 1 ..... ..1.. ..... ..... ..K..",	// catch in two; the tutorial hand
			"3 5 1 ..... ..1.. ..... ..2.. ..K..",	// a catch of power 2 gives two more moves
			"4 6 1 1...1 ##.## ##.## ##.## ##K##",	// both enemies meet and merge
			"7 10 1 1.... .###. .###. .###. ..TK.",	// the trap drops its cell, the enemy turns round
			"2 4 1 ...W. ....1 ..... ..... KW...",	// the warp pair carries the knight across
			"2 4 1 ..... ..... ..1.. ..... ..K..",	// skip once, then catch
			"8 12 1 2...# .###. .###. .###. ..TK.",	// a power 2 enemy crosses the trap; the dropped trap cell cuts the line
			"2 4 1 1W... #.... ..... ..... KW...",	// skip: the enemy steps onto a warp, and the knight warps onto it
		};
		const float STEP = 1.1f;

		public static void Register ()
		{
			Engine.RegisterScene (DEFINE.SCENE_NAME[(int)DEFINE.SCENE.GAME2], Scene);
			Build.Prefab ("KG_Prefabs/MoveBusy", () => Selector ("Busy"));
			Build.Prefab ("KG_Prefabs/MoveFree", () => Selector ("Free"));
			Build.Prefab ("KG_Prefabs/Grid", () => Cells ("Grid", new string ('.', 25), null));
			for (int i = 0; i < DEFINE.MAX_LEVEL[(int)DEFINE.GAMETYPE.KGO]; i++)
			{
				int n = i;
				Build.Prefab ("KG_Levels/Stage" + Util.Utils.formatNumber5 (n / 25 + 1) + "/" + (n % 25 + 1), () => Level (n));
			}
		}

		static void Scene ()
		{
			Camera cam = Build.Camera (5);
			ChaserGameControl game = Build.Add<ChaserGameControl> ("ChaserGameControl");
			ChaserTouchControl touch = cam.gameObject.AddComponent<ChaserTouchControl> ();
			touch.screenCamera = cam;
			touch.gameControl = game;
			game.gBG = new GameObject[DEFINE.MAX_LEVEL_ZONE];
			for (int i = 0; i < game.gBG.Length; i++)
			{
				game.gBG[i] = Build.Go ("Background" + (i + 1));
				game.gBG[i].AddComponent<SpriteRenderer> ().sprite = Build.Blank ("Zone" + (i + 1));
				game.gBG[i].SetActive (false);
			}
			game.setupObjectParent = Build.Go ("Level").transform;
			game.moveSelectionButtonParent = Build.Go ("Moves").transform;
			game.playerMoveSelectorPrefab1 = Resources.Load<GameObject> ("KG_Prefabs/MoveBusy");
			game.playerMoveSelectorPrefab2 = Resources.Load<GameObject> ("KG_Prefabs/MoveFree");
			game.defaultGridPrefab = Resources.Load<GameObject> ("KG_Prefabs/Grid");

			Transform canvas = Build.Canvas ();
			game.tLevel = Build.Text ("Level", canvas, 360, 1220);
			game.tMoveCnt = Build.Text ("MovesLeft", canvas, 120, 1120);
			game.t3Star = Build.Text ("MovesFor2Stars", canvas, 280, 1120);
			game.tEnemy = Build.Text ("Enemies", canvas, 600, 1120);
			Button skip = Build.Button ("Skip", canvas, 600, 160, game.onSkipClicked);
			game.gSkip = new[] { skip.gameObject };
			game.tSkipCnt = Build.Text ("SkipsLeft", skip.transform, 0, 0);
			game.gSkipGuide = Build.Go ("SkipGuide", skip.transform, 0, 80);
			GameUIMgr ui = Build.Add<GameUIMgr> ("GameUIMgr");
			Build.Button ("Home", canvas, 60, 1220, ui.TouchHome);
			ui.gBtn = Build.Button ("Retry", canvas, 560, 1220, ui.TouchRetry).gameObject;
			Build.Button ("Setup", canvas, 660, 1220, ui.TouchSetup);
			// the old flow's end screens, which nothing here shows
			game.gameOverScreen = Build.Go ("GameOver", canvas, 360, 640);
			GameUICallbacks calls = game.gameOverScreen.AddComponent<GameUICallbacks> ();
			Build.Button ("Title", game.gameOverScreen.transform, -100, 0, calls.backToTitle);
			Build.Button ("Replay", game.gameOverScreen.transform, 100, 0, game.TouchRetry);
			game.gameOverScreen.SetActive (false);
			game.gameClearScreen = Build.Go ("GameClear", canvas, 360, 640);
			Build.Button ("Replay", game.gameClearScreen.transform, 0, 0, calls.replayGame);
			game.gameClearScreen.SetActive (false);
			GamePopups.Make (canvas);
		}

		static GameObject Selector (string _name)
		{
			Button b = Build.Button ("Move", null, 0, 0);
			b.GetComponent<Image> ().sprite = Build.Blank (_name);
			b.onClick.AddListener (b.gameObject.AddComponent<ChaserPlayerMoveSelection> ().processClick);
			return b.gameObject;
		}

		static Vector3 Place (int _i) { return new Vector3 ((_i % 5 - 2) * STEP, (2 - _i / 5) * STEP, 0); }

		// cells where the map has no '#', each with its neighbours up, right, down, left (null at an edge or a gap)
		static GameObject Cells (string _name, string _map, Transform _parent)
		{
			GameObject grid = Build.Go (_name, _parent);
			ChaserCellData[] cells = new ChaserCellData[25];
			for (int i = 0; i < 25; i++)
			{
				if (_map[i] == '#') continue;
				Vector3 p = Place (i);
				cells[i] = Build.Add<ChaserCellData> ("Cell" + i % 5 + i / 5, grid.transform, p.x, p.y);
				cells[i].gameObject.AddComponent<SpriteRenderer> ().sprite = Build.Blank ("Cell");
			}
			for (int i = 0; i < 25; i++)
				if (cells[i] != null)
					cells[i].neighbors = new[] { i >= 5 ? cells[i - 5] : null, i % 5 < 4 ? cells[i + 1] : null, i < 20 ? cells[i + 5] : null, i % 5 > 0 ? cells[i - 1] : null };
			return grid;
		}

		static GameObject Level (int _n)
		{
			string[] w = Levels[_n % Levels.Length].Split (' ');
			string map = "";
			for (int r = 3; r < 8; r++)
			{
				char[] row = w[r].ToCharArray ();
				if (_n / Levels.Length % 2 == 1) System.Array.Reverse (row);
				map += new string (row);
			}
			GameObject level = Build.Go ("Level" + (_n + 1));
			ChaserLevelData data = level.AddComponent<ChaserLevelData> ();
			data.levelCode = "KG" + (_n + 1);
			data.movesStar3 = int.Parse (w[0]);
			data.movesStar2 = int.Parse (w[1]);
			data.skips = int.Parse (w[2]);
			if (map.Contains ("#")) Cells ("Cells", map, level.transform);
			for (int i = 0; i < 25; i++)
			{
				char c = map[i];
				if (c == 'K')
				{
					ChaserPlayerEntity knight = Piece<ChaserPlayerEntity> ("Knight", "PlayerCharacter", level.transform, i, true);
					knight.gEffMoveGet = Build.Go ("MoveGain", knight.transform, 0, 0.5f);
					knight.gEffMoveGet.AddComponent<Animator> ();
					Build.Text ("Gain", knight.gEffMoveGet.transform, 0, 0);
					knight.gEffMoveGet.SetActive (false);
				}
				else if (c >= '1' && c <= '9') Piece<ChaserEntity> ("Enemy", "EnemyCharacter", level.transform, i, true).movePower = c - '0';
				else if (c == 'W') Piece<ObsWarp> ("Warp", "ObsWarp", level.transform, i, false);
				else if (c == 'T')
				{
					ObsTrap trap = Piece<ObsTrap> ("Trap", "ObsTrap", level.transform, i, false);
					trap.Trapani = trap.ani;
				}
			}
			if (_n == 0)
			{
				// the tutorial hand points at the first move, then (from the code) at local (72.5, 68): the catch
				Transform tuto = Build.Go ("Tutorial", level.transform, -0.725f, -0.68f).transform;
				tuto.localScale = Vector3.one * 0.01f;
				Build.Go ("Tutorial_hand", tuto, 72.5f, -42f).AddComponent<SpriteRenderer> ().sprite = Build.Blank ("Hand");
			}
			return level;
		}

		static T Piece<T> (string _name, string _tag, Transform _level, int _i, bool _bLabel) where T : ChaserEntity
		{
			Vector3 p = Place (_i);
			GameObject go = Build.Go (_name, _level, p.x, p.y);
			go.tag = _tag;
			go.AddComponent<SpriteRenderer> ().sprite = Build.Blank (_name);
			T e = go.AddComponent<T> ();
			e.ani = go.AddComponent<Animator> ();
			if (_bLabel) e.moveCounterLabel = Build.Text ("Power", go.transform, 0, -0.3f);
			return e;
		}
	}
}
