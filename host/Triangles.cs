// The GAME3 scene of triangles and its prefabs (level maps, board pieces, goal icons, lines, pyramids, effects,
// tutorials, stage backgrounds), built in code as the Unity editor would have saved them. Placeholder art.
using System.Collections.Generic;
using BO.Global;
using Common.Popup;
using TELLAVEL.Global;
using TELLAVEL.UI.Btn;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Registers a builder under each resource path that the GAME3 scene loads, then builds the
	/// scene itself. Register has to run before Scene, because Scene loads, through Resources.Load,
	/// the board pieces that Register lists.
	/// </summary>
	public static class Triangles
	{
		/// <summary>
		/// Every prefab path under the in-game folder is built from this prefix, for example
		/// Prefabs/TA/ingame/line/line_ plus a chip type.
		/// </summary>
		const string TA = "Prefabs/TA/ingame/";
		/// <summary>
		/// Starts with seven board pieces. Content appends each chip and bomb name and CrushEffect
		/// during Register, and skips names already present, so no piece is listed twice. Scene
		/// then loads one ContentAssistant item per entry.
		/// </summary>
		static readonly List<string> s_Content = new List<string> { "Slot", "Stone", "SugarDrop", "Block", "Weed", "Jelly", "Light" };

		public static void Register ()
		{
			Engine.RegisterScene (DEFINE.SCENE_NAME[(int)DEFINE.SCENE.GAME3], Scene);
			for (int n = 1; n <= DEFINE.MAX_LEVEL[(int)DEFINE.GAMETYPE.TA]; n++)
			{
				// The loop variable is copied so that each lambda keeps its own level number
				// instead of the value n has after the loop.
				int level = n;
				Build.Prefab (TA + "Map/lv_" + level, () => Map (level));
			}
			// For each chip type, id is its index in chipTypes, so chip_, SimpleBomb_ and
			// ColorBomb_ of one colour share that id. For example, i = 0 gives all three the id 0.
			for (int i = 0; i < FieldAssistant.chipTypes.Length; i++)
			{
				string c = FieldAssistant.chipTypes[i];
				int id = i;
				// The pyramid gets the Mesh sorting type on the Effect layer through Sorted.
				Build.Prefab (TA + "block/block_" + c + "_pyramid", () => Sorted (Sprite ("block_" + c + "_pyramid"), SetSortingLayer.SortingLayerType.Mesh));
				Build.Prefab (TA + "line/line_" + c, () => Sprite ("line_" + c));
				Build.Prefab (TA + "goals/block_" + c, () => Build.Image ("block_" + c, null).gameObject);
				Content ("chip_" + c, () => Chip ("chip_" + c, id, "SimpleChip", Powerup.None));
				Content ("SimpleBomb_" + c, () => Chip ("SimpleBomb_" + c, id, "SimpleChip", Powerup.SimpleBomb));
				Content ("ColorBomb_" + c, () => Chip ("ColorBomb_" + c, id, "SimpleChip", Powerup.ColorBomb));
			}
			// Goal icons for the goals that are not chip colours, built as UI images like the
			// colour goal icons above.
			foreach (string g in new[] { "tile_pollution", "block_bringDown", "tile_light" })
				Build.Prefab (TA + "goals/" + g, () => Build.Image (g, null).gameObject);
			// Each effect object takes only the last part of its path as its name, so
			// test/eff_shuffle builds an object named eff_shuffle.
			foreach (string e in new[] { "hammer", "test/eff_shuffle", "test/star", "Optimization/Optimization_circle_stone" })
				Build.Prefab (TA + "Effect/" + e, () => Effect (e));
			for (int s = 0; s < scDefine.STAGE_MAX; s++)
			{
				string bg = "bg_stage00" + s;
				// Each stage background is a sprite at (360, 640) with z 10.
				Build.Prefab (TA + "UI/" + bg, () => { GameObject go = Sprite (bg); go.transform.position = new Vector3 (360, 640, 10); return go; });
			}
			string[] hints = { "Drag across chips of one colour", "Chains of two or more crush; one alone does nothing", "Close a triangle to clear the whole colour" };
			for (int t = 0; t < 3; t++)
			{
				// Each tutorial prefab is an image named Tutorial_TA00 plus t, with its hint text
				// 60 units below it.
				string name = "Tutorial_TA00" + t, hint = hints[t];
				Build.Prefab ("Prefabs/Tutorial/TA/" + name, () => { GameObject go = Build.Image (name, null).gameObject; Build.Text ("hint", go.transform, 0, -60, hint); return go; });
			}
			// A slot carries both Slot and SlotForChip on one object.
			Content ("Slot", () => { GameObject go = Build.Go ("Slot"); go.AddComponent<Slot> (); go.AddComponent<SlotForChip> (); return go; });
			// The id -1 keeps SimpleChip off the stone, since Chip adds SimpleChip only for ids of
			// 0 or more.
			Content ("Stone", () => { GameObject go = Chip ("Stone", -1, "Stone", Powerup.None); go.AddComponent<StoneChip> (); return go; });
			Content ("SugarDrop", () => Chip ("SugarDrop", -1, "SugarDrop", Powerup.None));
			Content ("Block", () =>
			{
				GameObject go = Sprite ("block");
				// RandomSprite picks between the intact and the cracked look.
				go.AddComponent<RandomSprite> ().sprites = new[] { Build.Blank ("block"), Build.Blank ("block_cracked") };
				go.AddComponent<Block> ();
				Collider (go.transform);
				return go;
			});
			// The weed's collider sits on the weed itself, not on a child as Collider places it,
			// at the same 56 by 56 size.
			Content ("Weed", () => { GameObject go = Sprite ("weed"); go.AddComponent<Weed> (); go.AddComponent<BoxCollider2D> ().size = new Vector2 (56, 56); return go; });
			Content ("Jelly", () => { GameObject go = Sprite ("jelly"); go.AddComponent<Jelly> (); return go; });
			Content ("Light", () => { GameObject go = Sprite ("light"); go.AddComponent<scLight> (); return go; });
			Content ("CrushEffect", () =>
			{
				GameObject go = Build.Go ("CrushEffect");
				go.AddComponent<ParticleSystem> ().startLifetime = 0.3f;
				go.AddComponent<Renderer> ();
				go.AddComponent<ParticleEffect> ().sortingLayer = "Effect";
				// The crush particles live 0.3 seconds and sort on the Particle type of the Effect
				// layer.
				return Sorted (go, SetSortingLayer.SortingLayerType.Particle);
			});
		}

		// ---------- the scene ----------

		static void Scene ()
		{
			Camera cam = Build.Camera (640, 360, 640);		// one world unit is one screen pixel
			// First, so the TA progress that the item buttons read on waking is loaded.
			Build.Add<SessionAssistant> ("SessionAssistant");
			// FieldAssistant is placed at (360, 560) in world units, which are screen pixels under
			// this camera.
			Build.Add<FieldAssistant> ("FieldAssistant", null, 360, 560);
			ContentAssistant content = Build.Add<ContentAssistant> ("ContentAssistant");
			content.cItems = new List<ContentAssistant.ContentAssistantItem> ();
			// Each name in s_Content loads the prefab that Content registered under TA/Content/,
			// all in the board category. A name with no registered prefab would load null.
			foreach (string c in s_Content)
				content.cItems.Add (new ContentAssistant.ContentAssistantItem { item = Resources.Load<GameObject> ("TA/Content/" + c), category = "board" });
			// LevelTest is kept so that ControlAssistant and TestMap can both refer to it.
			LevelTest test = Build.Add<LevelTest> ("LevelTest");
			Build.Add<scBgStage> ("bg").gameObject.AddComponent<BackgroundScaler> ().targetCamera = cam;
			Build.Add<scTutorial> ("scTutorial");
			Build.Add<UIServer> ("UIServer");
			Build.Add<scGameData> ("GameData");
			Build.Add<TELLAVEL.InGame.scGame> ("Game");

			Transform ui = Build.Canvas ("UI");
			Transform top = Build.Go ("Top", ui, 360, 1180).transform;
			ControlAssistant control = Build.Add<ControlAssistant> ("ControlAssistant");
			control.controlCamera = cam;
			control.goGoals = Goals (top);
			control.gTutoParent = Build.Go ("Tutorial", ui, 360, 960);
			control.scLevelTest = test;
			Score (top);
			Build.Text ("Moves", top, 280, -90).gameObject.AddComponent<MoveCounter> ();
			Build.Text ("Score", top, -280, -90).gameObject.AddComponent<ScoreCounter> ();
			top.gameObject.AddComponent<GamePauseObject> ();		// the game runs while its board's top bar is shown

			scTutorialLevel tuto = Build.Add<scTutorialLevel> ("ui_Tutorial", ui, 360, 900);
			// The empty strings keep each hint at the index the tutorial steps use. Twelve entries
			// give twelve goTutorial objects, some with no text.
			string[] hints = { "Drag chips of one colour", "", "", "Close a triangle", "", "", "", "Tap the shuffler", "Tap the board", "Shuffling", "Tap the hammer", "Tap a chip" };
			tuto.goTutorial = new GameObject[hints.Length];
			for (int i = 0; i < hints.Length; i++) tuto.goTutorial[i] = Build.Text ("hint" + i, tuto.transform, 0, 0, hints[i]).gameObject;
			// No tutorial maps: an empty array, not null.
			tuto.goTutorialMap = new GameObject[0];
			tuto.goLevel = Build.Go ("level", tuto.transform);
			// Both boosters get their parts through Item, which fills fields by name.
			Item (Build.Add<scItemShuffle> ("boost_shuffler", ui, 240, 110));
			Item (Build.Add<scItemHammer> ("boost_hammer", ui, 480, 110));

			GameUIMgr game = Build.Add<GameUIMgr> ("GameUIMgr", ui);
			game.gBtn = Build.Button ("btn_retry", ui, 620, 1240, game.TouchRetry).gameObject;
			// The home button is also an scExitBtn whose up and down looks are child images.
			scExitBtn exit = Build.Button ("btn_home", ui, 60, 1240, game.TouchHome).gameObject.AddComponent<scExitBtn> ();
			exit._gBtnUp = Build.Image ("up", exit.transform).gameObject;
			exit._gBtnDown = Build.Image ("down", exit.transform).gameObject;
			// TestMap is built before the setup button and the popups, but stays hidden.
			TestMap (test);
			Build.Button ("btn_setup", ui, 680, 1240, game.TouchSetup);
			Transform popups = GamePopups.Make (Build.Canvas ("PopupCanvas"));
			// SLIDE_LEVEL and POPUP_CONFIG are looked up by name among the children that
			// GamePopups.Make created.
			Transform start = popups.Find ("SLIDE_LEVEL");
			Build.Text ("Stage", start, 0, 250).gameObject.AddComponent<LevelCounter> ();
			Build.Text ("Target", start, -150, -120).gameObject.AddComponent<TargetScoreCounter> ();
			Build.Text ("Best", start, 150, -120).gameObject.AddComponent<BestScoreCounter> ();
			Pause (popups.Find ("POPUP_CONFIG"));
		}

		/// <summary>"Top/Objective": four goal slots, each with an icon place, a check and a count.</summary>
		static scGoals Goals (Transform _top)
		{
			scGoals goals = Build.Add<scGoals> ("Objective", _top);
			// Four goal slots with spacing 100. The start offsets below step by -50, half of that
			// spacing, from 0 to -150.
			goals._gGoals = GamePopups.Gos ("goal", goals.transform, 4, 100);
			goals._gCheck = new GameObject[4];
			goals._gText = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				// In each slot the check sits at (20, -20) and the count at (0, -40).
				goals._gCheck[i] = Build.Image ("check", goals._gGoals[i].transform, 20, -20).gameObject;
				goals._gText[i] = Build.Text ("count", goals._gGoals[i].transform, 0, -40).gameObject;
			}
			goals.vStartPosition = new[] { Vector3.zero, new Vector3 (-50, 0, 0), new Vector3 (-100, 0, 0), new Vector3 (-150, 0, 0) };
			goals.vSpace = new float[] { 100, 100, 100, 100 };
			return goals;
		}

		static void Score (Transform _top)
		{
			scScore score = Build.Add<scScore> ("Gauge", _top, 0, -90);
			score.goGauge = Build.Image ("gauge", score.transform).gameObject;
			score.goScore = Build.Go ("score", score.transform);
			// Three stars, each with a lit image as its child.
			score.goStar = new List<GameObject> (GamePopups.Gos ("star", score.transform, 3, 60));
			foreach (GameObject s in score.goStar) Build.Image ("lit", s.transform);
		}

		/// <summary>A booster: up and down looks, a lock, and a count group with the count or a plus.</summary>
		static void Item (MonoBehaviour _item)
		{
			Transform t = _item.transform;
			GameObject group = Build.Go ("countGroup", t, 30, 30);
			// Parts and names are paired by index, so both arrays must keep the same order and
			// length.
			object[] parts = { Build.Image ("up", t).gameObject, Build.Image ("down", t).gameObject, Build.Image ("plus", group.transform).gameObject,
				Build.Text ("count", group.transform, 0, 0).gameObject, Build.Image ("lock", t).gameObject, group };
			string[] names = { "_gBtnUp", "_gBtnDown", "_gPlus", "_gCount", "_gLock", "_gCountGroup" };
			// GetField with no binding flags finds only public fields. A name the booster type
			// lacks returns null, and SetValue on that null throws. This lets one helper fill both
			// booster types.
			for (int i = 0; i < names.Length; i++) _item.GetType ().GetField (names[i]).SetValue (_item, parts[i]);
		}

		// ---------- the popups under "Popup" ----------

		/// <summary>The config popup is the game's pause panel: the level's score bar, colours left, jelly, moves and items.</summary>
		static void Pause (Transform _panel)
		{
			_panel.gameObject.AddComponent<Animation> ();
			_panel.gameObject.AddComponent<CPanel> ();
			GameObject bar = Build.Go ("ScoreBar", _panel, 0, 350);
			// The score bar gets a RectTransform 400 wide and 20 high.
			bar.AddComponent<RectTransform> ().sizeDelta = new Vector2 (400, 20);
			bar.AddComponent<ScoreBar> ();
			for (int i = 0; i < 3; i++)
			{
				ScoreBarNotch notch = Build.Add<ScoreBarNotch> ("notch" + i, bar.transform);
				// The notches take star types 0, 1 and 2 in order.
				notch.star = (StarType)i;
				notch.gameObject.AddComponent<Image> ().sprite = Build.Blank ("notch");
			}
			ModeMask colours = Build.Add<ModeMask> ("Colours", _panel, 0, 300);
			// The colour bar is tied to the targets None, Jelly, SugarDrop and Light.
			colours.visibleMask = new[] { FieldTarget.None, FieldTarget.Jelly, FieldTarget.SugarDrop, FieldTarget.Light };
			ColorTargetBar target = colours.gameObject.AddComponent<ColorTargetBar> ();
			target.items = new Transform[6];
			target.counters = new Text[6];
			for (int i = 0; i < 6; i++)
			{
				// Six colour items at x = -250 + 100 i, so from -250 for i = 0 to 250 for i = 5.
				// This reads chipTypes[0] to chipTypes[5], so chipTypes needs at least six
				// entries.
				target.items[i] = Build.Image (FieldAssistant.chipTypes[i], colours.transform, -250 + 100 * i, 0).transform;
				target.counters[i] = Build.Text ("left", target.items[i], 0, -30);
			}
			ModeMask jelly = Build.Add<ModeMask> ("Jelly", _panel, -200, -300);
			jelly.visibleMask = new[] { FieldTarget.Jelly };
			Build.Text ("left", jelly.transform, 0, 0).gameObject.AddComponent<JellyCounter> ();
			LimitationMask moves = Build.Add<LimitationMask> ("Limit", _panel, 0, -300);
			moves.visibleMask = new[] { Limitation.Moves };
			Build.Text ("moves", moves.transform, 0, 0).gameObject.AddComponent<MoveCounter> ();
			string[] items = { "Hammer", "Shuffler" };
			for (int i = 0; i < 2; i++)
			{
				ItemMask mask = Build.Add<ItemMask> (items[i], _panel, 200, -250 - 50 * i);
				mask.itemID = items[i];
				Build.Image ("icon", mask.transform);
				// The count text is parented to the panel, not to the mask, at x 250 beside the
				// icon at x 200. The rows are at y -250 and -300.
				Build.Text ("count", _panel, 250, -250 - 50 * i).gameObject.AddComponent<ItemCounter> ().itemID = items[i];
			}
			MuteIcon mute = Build.Image ("Mute", _panel, 0, -350).gameObject.AddComponent<MuteIcon> ();
			// The mute icon swaps between these two placeholder sprites.
			mute.on = Build.Blank ("sound_on");
			mute.off = Build.Blank ("sound_off");
		}

		/// <summary>LevelTest's test map (used with its bTest flag, off here): a level button and the star button that starts it.</summary>
		static void TestMap (LevelTest _test)
		{
			_test.TestMap = Build.Go ("TestMap");
			GameObject map = Map (1);
			// Passing false keeps the map's local position under TestMap rather than its world
			// position.
			map.transform.SetParent (_test.TestMap.transform, false);
			Button play = Build.Button ("Play", _test.TestMap.transform, 0, -100);
			// The Play button calls StarLevelButton.OnClick, which is added to the same object.
			play.onClick.AddListener (play.gameObject.AddComponent<StarLevelButton> ().OnClick);
			_test.TestMap.SetActive (false);
		}

		static GameObject Sorted (GameObject _go, SetSortingLayer.SortingLayerType _type)
		{
			SetSortingLayer s = _go.AddComponent<SetSortingLayer> ();
			s.type = _type;
			// Every caller gets the Effect layer name; only the sorting type differs.
			s.sortingLayerName = "Effect";
			return _go;
		}

		// ---------- parts ----------

		static GameObject Sprite (string _name, Transform _parent = null)
		{
			GameObject go = Build.Go (_name, _parent);
			// The name serves both as the object's name and as its placeholder sprite's name.
			go.AddComponent<SpriteRenderer> ().sprite = Build.Blank (_name);
			return go;
		}

		/// <summary>
		/// The collider is a child named col, 56 by 56.
		/// </summary>
		static void Collider (Transform _parent) { Build.Add<BoxCollider2D> ("col", _parent).size = new Vector2 (56, 56); }

		static GameObject Effect (string _path)
		{
			// With no slash, LastIndexOf gives -1 and the whole string is kept. For example,
			// hammer stays hammer.
			GameObject go = Build.Go (_path.Substring (_path.LastIndexOf ('/') + 1));
			Build.Add<ParticleSystem> ("particle", go.transform);
			return go;
		}

		/// <summary>A board piece for ContentAssistant (which knows it by its name), a template outside the scene.</summary>
		static void Content (string _name, System.Func<GameObject> _builder)
		{
			// The built root is renamed to the content name, so Sprite("block") comes out named
			// Block, the name ContentAssistant looks up.
			Build.Prefab ("TA/Content/" + _name, () => { GameObject go = _builder (); go.name = _name; return go; });
			if (!s_Content.Contains (_name)) s_Content.Add (_name);
		}

		/// <summary>A chip: the "up" look, the "down" (pressed) look hidden, and its collider on a child, as ControlAssistant finds them.</summary>
		static GameObject Chip (string _name, int _id, string _type, Powerup _powerup)
		{
			GameObject go = Build.Go (_name);
			Chip chip = go.AddComponent<Chip> ();
			chip.id = _id;
			chip.chipType = _type;
			chip.powerup = _powerup;
			// Only colour chips, with an id of 0 or more, get SimpleChip. Stones and sugar drops
			// pass -1.
			if (_id >= 0) go.AddComponent<SimpleChip> ();
			if (_powerup != Powerup.None)
			{
				// Powered chips get a mix clip of 0.5 seconds and the animation event handler.
				go.AddComponent<Animation> ().clip = new AnimationClip { name = "mix", length = 0.5f };
				go.AddComponent<ChipAnimationEvent> ();
			}
			// The up sprite is renamed to the chip's own name, so its name on screen says which
			// chip it is.
			Sprite ("up", go.transform).GetComponent<SpriteRenderer> ().sprite.name = _name;
			// the pressed look: no art of its own here, so "show" lists each chip once
			Build.Add<SpriteRenderer> ("down", go.transform).color = new Color (1, 1, 1, 0);
			Collider (go.transform);
			return go;
		}

		// ---------- level maps ----------

		static GameObject Map (int _n)
		{
			GameObject go = Build.Go ("lv_" + _n);
			Build.Text ("label", go.transform, 0, 0);
			// The level button carries the generated profile for level n, and a locker is added
			// next to it.
			go.AddComponent<LevelButton> ().profile = Level (_n);
			go.AddComponent<LevelButtonLocker> ();
			return go;
		}

		/// <summary>
		/// Level n: 1 to 3 colour goals that grow with n; from level 4 on, the last digit brings a special board:
		/// 4 jelly, 5 blocks, 6 weeds, 7 sugar drops, 8 stones, 9 light, 0 bombs and their mixes.
		/// </summary>
		static LevelProfile Level (int _n)
		{
			// The goal count cycles 1, 2, 3: n = 1 gives 1, n = 3 gives 3, and n = 4 gives 1
			// again. Moves are 16 + 2 × goals, so 18, 20 or 22. Levels up to 10 use four colours
			// and later levels five.
			int goals = 1 + (_n - 1) % 3;
			LevelProfile p = new LevelProfile { level = _n, colorCount = _n <= 10 ? 4 : 5, moveCount = 16 + 2 * goals, targetColorCount = goals };
			// Each goal asks for 8 + n/2 + 2i chips, capped at 40. For example, n = 5 and i = 1
			// gives 8 + 2 + 2 = 12, and goal 0 reaches the cap at n = 64. This writes up to three
			// entries.
			for (int i = 0; i < goals; i++) p.countOfEachTargetCount[i] = Mathf.Min (40, 8 + _n / 2 + 2 * i);
			// The star scores are multiples of the first: n = 1 gives 160, 320 and 480.
			p.firstStarScore = 150 + 10 * _n;
			p.secondStarScore = 2 * p.firstStarScore;
			p.thirdStarScore = 3 * p.firstStarScore;
			if (_n <= 3) return p;
			// Only the last digit matters, so levels 4, 14 and 24 all get jelly, and level 10
			// takes case 0. Endings 1, 2 and 3 match no case and keep the plain board.
			switch (_n % 10)
			{
			case 4:
				p.target = FieldTarget.Jelly;
				p.cells = new[] { ".......", ".......", "..JJJ..", ".JJJJJ.", ".JJJJJ.", "..JJJ..", ".......", "......." };
				break;
			case 5: p.cells = new[] { ".......", ".......", ".......", "B..B..B", ".......", ".......", ".......", "......." }; break;
			case 6: p.cells = new[] { ".......", ".......", "W.....W", ".......", ".......", "W.....W", ".......", "......." }; break;
			case 7:
				p.target = FieldTarget.SugarDrop;
				p.targetSugarDropsCount = 4;
				// Unlike the other cases, the sugar drop map has a single row.
				p.cells = new[] { "..D.D.." };
				break;
			case 8: p.cells = new[] { ".......", ".......", "..S.S..", ".......", "...S...", ".......", ".......", "......." }; break;
			case 9:
				p.target = FieldTarget.Light;
				// The light level replaces the goal-based move count with 30.
				p.moveCount = 30;
				p.cells = new[] { "LLLLLLL", "LLLLLLL", "LLLLLLL", "LL...LL", "LL...LL", "LLLLLLL", "LLLLLLL", "LLLLLLL" };
				break;
			case 0: p.cells = new[] { ".......", ".......", "....cb.", ".......", ".......", "..bb...", ".......", "......." }; break;
			}
			return p;
		}
	}
}
