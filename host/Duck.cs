// The scenes of the rubber duck game: its GAME1 scene in the house, and the older duck flow (loader, lobby, select,
// game, result), built in code as the Unity editor would have saved them.
using BO.Global;
using Common.Popup;
using Data;
using DG.Tweening;
using ELNOVO.Manager;
using Game;
using Game.FX;
using Lobby;
using Lobby.UI;
using Result.UI;
using Select;
using Select.UI;
using Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Util;

namespace Host
{
	public static class Duck
	{
		public const string LOADER = "DuckLoader", LOBBY = "DuckLobby", SELECT = "DuckSelect", GAME = "DuckGame", RESULT = "DuckResult";
		// Where a level puts its ducks and grinder: over the ball's raft within one hop, and down in the water.
		const float HOP_Y = 4.3f, DIVE_Y = -1.9f, GRINDER_Y = -4.5f;

		/// <summary>The GAME1 scene the house starts.</summary>
		public static void RegisterGame ()
		{
			Engine.RegisterScene (DEFINE.SCENE_NAME[(int)DEFINE.SCENE.GAME1], () => GameScene (false));
			Prefabs ();
		}

		/// <summary>The duck flow's scenes.</summary>
		public static void Register ()
		{
			Engine.RegisterScene (LOADER, LoaderScene);
			Engine.RegisterScene (LOBBY, LobbyScene);
			Engine.RegisterScene (SELECT, SelectScene);
			Engine.RegisterScene (GAME, () => GameScene (true));
			Engine.RegisterScene (RESULT, ResultScene);
			Build.Sounds ();
			Prefabs ();
		}

		public static void Load ()
		{
			SceneManager.LoadScene (LOADER);
		}

		/// <summary>A level for every one the level popup offers, and the pop a caught duck or broken grinder leaves.</summary>
		static void Prefabs ()
		{
			Build.Prefab ("RTM_FX/Pop", () =>
			{
				SelfDestructiveComponent fx = Build.Particle<SelfDestructiveComponent> (null, "Pop");
				fx.lifeTime = 1;
				return fx.gameObject;
			});
			for (int i = 0; i < DEFINE.MAX_LEVEL[(int)DEFINE.GAMETYPE.RTM]; i++)
			{
				int n = i;
				Build.Prefab ("RTM_MAP/r" + Utils.formatNumber5 (n), () => Level (n));
			}
			Build.Prefab ("RTM_FX/FallingDuck", () => Item ("Duck", null, 0, 0).gameObject.AddComponent<ItemMovement> ().gameObject);
			Build.Prefab ("RTM_FX/FallingGrinder", () => Obstacle (null, 0, 0).gameObject.AddComponent<ItemMovement> ().gameObject);
		}

		/// <summary>Level n: the ball's raft on the right pillar (odd levels the left), 3 ducks and 1 more each 10 levels,
		/// woken one by one: even ones over the raft (a hop), odd ones down in the water (a dive); the grinder under the
		/// dive wakes with the first duck, so a dive held too long ends on it.</summary>
		static GameObject Level (int _n)
		{
			float x = _n % 2 == 0 ? 1.3f : -1.3f;
			LevelData data = Build.Add<LevelData> ("r" + Utils.formatNumber5 (_n));
			data.maxWaterHeight = 2;
			data.minWaterHeight = -8;
			data.ballStartX = x;
			data.paddlIdx = _n % 2;
			for (int k = 0; k < 3 + _n / 10; k++)
				Item ("Duck" + k, data.transform, x, k % 2 == 0 ? HOP_Y : DIVE_Y).idx = k;
			Obstacle (data.transform, x, GRINDER_Y).idx = 1;
			return data.gameObject;
		}

		static ItemBehavior Item (string _name, Transform _parent, float _x, float _y)
		{
			GameObject go = Piece (_name, _parent, _x, _y);
			ItemBehavior duck = go.AddComponent<ItemBehavior> ();
			duck.rigid = go.GetComponent<Rigidbody2D> ();
			duck.spr = go.GetComponent<SpriteRenderer> ();
			duck.destroyFX = Resources.Load<GameObject> ("RTM_FX/Pop");
			duck.particlePart = Build.Particle<FusedParticle> (go.transform);
			duck.particlePart.gameObject.AddComponent<IgnoreParentScaleComponent> ();
			duck.obtainSoundKey = "duck";
			return duck;
		}

		// a spinning saw blade
		static ObstacleBehavior Obstacle (Transform _parent, float _x, float _y)
		{
			GameObject go = Piece ("Grinder", _parent, _x, _y);
			go.AddComponent<RotationRandomizer> ();
			go.AddComponent<SpinRandomizer> ();
			ObstacleBehavior grinder = go.AddComponent<ObstacleBehavior> ();
			grinder.rigid = go.GetComponent<Rigidbody2D> ();
			grinder.spr = go.GetComponent<SpriteRenderer> ();
			grinder.destroyFX = Resources.Load<GameObject> ("RTM_FX/Pop");
			grinder.particlePart = Build.Particle<FusedParticle> (go.transform);
			grinder.particlePart.gameObject.AddComponent<IgnoreRotationComponent> ();
			return grinder;
		}

		// a duck or grinder: a kinematic body with a trigger circle
		static GameObject Piece (string _name, Transform _parent, float _x, float _y)
		{
			GameObject go = Build.Go (_name, _parent, _x, _y);
			go.AddComponent<SpriteRenderer> ().sprite = Build.Blank (_name);
			go.AddComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Kinematic;
			CircleCollider2D c = go.AddComponent<CircleCollider2D> ();
			c.isTrigger = true;
			c.radius = 0.3f;
			return go;
		}

		// a water pillar: its kinematic body is moved by PillarControl; the water's top lies 0.7 above the body, where the
		// raft floats. The lobby's stay under the game loaded over them, so they have no collider.
		static PillarControl Pillar (string _name, float _x, bool _bSolid = true)
		{
			PillarControl pillar = Build.Add<PillarControl> (_name);
			pillar.pillarRigidbody = Build.Bar (pillar.transform, _x, 2, "Water", _bSolid ? 16 : 0, -7.3f);
			pillar.pillarObject = pillar.pillarRigidbody.transform;
			pillar.pillarMaxFluctuation = 0;
			return pillar;
		}

		/// <summary>The game: two pillars, a raft for each paddle index, the ball, the level under the item container,
		/// the level-start slide; in the house also the in-game buttons and slides, in the duck flow the touch tutorial.</summary>
		static void GameScene (bool _bDuckFlow)
		{
			Camera cam = Build.Camera (10);
			GameControl control = Build.Add<GameControl> ("GameControl");
			control.gameObject.AddComponent<FeverControl> ();
			control.leftPillar = Pillar ("LeftPillar", -1.3f);
			control.rightPillar = Pillar ("RightPillar", 1.3f);
			control.gItemContainer = Build.Go ("Items");
			control.levelContainer = Build.Go ("Level", control.gItemContainer.transform).transform;
			control.paddle = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject raft = control.paddle[i] = Build.Go ("Paddle" + i, null, i == 0 ? 1.3f : -1.3f, 0);
				raft.AddComponent<SpriteRenderer> ().sprite = Build.Blank ("Raft");
				raft.AddComponent<Rigidbody2D> ();
				raft.AddComponent<BoxCollider2D> ().size = new Vector2 (1.2f, 0.2f);
				raft.AddComponent<GamePaddle> ();
				raft.SetActive (false);
			}
			GameObject ball = Build.Go ("Ball");
			ball.AddComponent<SpriteRenderer> ().sprite = Build.Blank ("Ball");
			ball.AddComponent<Rigidbody2D> ();
			ball.AddComponent<CircleCollider2D> ().radius = 0.4f;
			control.ball = ball.AddComponent<PlayerBehavior> ();
			control.ball.selfFuse = ball.AddComponent<FusedObject> ();
			control.ball.particlePart = Build.Particle<FusedParticle> (ball.transform);
			ball.transform.DOScale (Vector3.zero, 0.5f).SetTarget (ball).SetId ("death_anim").SetAutoKill (false).Pause ();

			Transform ui = Build.Canvas ();
			control.levelUIContainer = Build.Go ("LevelUI", ui).transform;
			control.tLv = Build.Text ("Level", ui, 360, 1220);
			control.tDuck = Build.Text ("Ducks", ui, 360, 1160);
			TouchControl touch = cam.gameObject.AddComponent<TouchControl> ();
			touch.screenCamera = cam;
			touch.gameControl = control;

			GamePopups.Make (ui, !_bDuckFlow);
			if (_bDuckFlow)
			{
				TutorialControl tuto = touch.tutorialControl = Build.Add<TutorialControl> ("Tutorial");
				tuto.gameControl = control;
				GameObject finger = tuto.tutorialFingerObject = Build.Go ("Finger", null, 0, -6);
				finger.AddComponent<SpriteRenderer> ().sprite = Build.Blank ("Finger");
				finger.AddComponent<FusedObject> ().fuseTime = 0.5f;
				finger.transform.DOScale (Vector3.zero, 0.5f).SetTarget (finger).SetId ("fade_anim").SetAutoKill (false).Pause ();
				// the old endless mode's generators, which the tutorial was to start (its enableGenerators is empty)
				tuto.itemGenerator = Build.Add<ItemGenerator> ("ItemGenerator");
				tuto.itemGenerator.itemsToGenerate = new[] { Resources.Load<GameObject> ("RTM_FX/FallingDuck") };
				tuto.itemGenerator.gameObject.SetActive (false);
				tuto.obstacleGenerator = Build.Add<ObstacleGenerator> ("ObstacleGenerator");
				tuto.obstacleGenerator.itemsToGenerate = new[] { Resources.Load<GameObject> ("RTM_FX/FallingGrinder") };
				tuto.obstacleGenerator.gameObject.SetActive (false);
				return;
			}

			GameUIMgr game = Build.Add<GameUIMgr> ("GameUIMgr", ui);
			game.gBtn = Build.Button ("Home", ui, 60, 1220, game.TouchHome).gameObject;
			Build.Button ("Retry", ui, 560, 1220, game.TouchRetry);
			Build.Button ("Setup", ui, 660, 1220, game.TouchSetup);
		}

		/// <summary>The duck flow's loader: the kept managers (SceneControl with the flow's scene names) and the loader.</summary>
		static void LoaderScene ()
		{
			GameObject mgr = Build.Go ("Managers");
			Global.SceneControl scenes = mgr.AddComponent<Global.SceneControl> ();
			scenes.lobbyScene = LOBBY;
			scenes.selectScene = SELECT;
			scenes.gameScene = GAME;
			scenes.resultScene = RESULT;
			scenes.sceneLoadBlocker = Build.Go ("Blocker", mgr.transform);
			scenes.sceneLoadBlocker.SetActive (false);
			mgr.AddComponent<SoundMgr> ();
			mgr.AddComponent<DataMgr> ();
			mgr.AddComponent<AchievementMgr> ();
			mgr.AddComponent<Platform.FirebaseMgr> ();
			mgr.AddComponent<ELNOVO.Platform.Analytics> ();
			Build.Add<Loader.LoaderSceneControl> ("Loader");
		}

		static void LobbyScene ()
		{
			Build.Camera (10);
			LobbyControl lobby = Build.Add<LobbyControl> ("LobbyControl");
			lobby.bgmKey = SOUND.BGM_LOBBY;
			lobby.leftPillar = Pillar ("LeftPillar", -1.3f, false);
			lobby.rightPillar = Pillar ("RightPillar", 1.3f, false);
			Transform ui = Build.Canvas ();
			lobby.logoObject = Build.Image ("Logo", ui, 360, 1050).gameObject;
			LobbyButtonCallbacks calls = Build.Add<LobbyButtonCallbacks> ("Buttons", ui);
			calls.controller = lobby;
			lobby.buttonObject = calls.gameObject;
			Build.Button ("Play", calls.transform, 360, 300, calls.moveToGame);
			Build.Button ("Left", calls.transform, 120, 600, calls.TouchLeft);
			Build.Button ("Right", calls.transform, 600, 600, calls.TouchRight);
			string[] modes = { "CLASSIC", "MOVE", "REVERSE" };
			lobby.gMode = new GameObject[3];
			lobby.tProgress = new Text[3];
			for (int i = 0; i < 3; i++)
			{
				lobby.gMode[i] = Build.Text ("Mode", ui, 360, 620, modes[i]).gameObject;
				lobby.tProgress[i] = Build.Text ("Progress", lobby.gMode[i].transform, 0, -60);
			}
			ToggleButton sound = lobby.soundButtonObject = Build.Add<ToggleButton> ("Sound", ui, 640, 1220);
			Button on = Build.Button ("SoundOn", sound.transform, 0, 0, sound.onToggleRequested);
			on.onClick.AddListener (calls.setSoundInactive);
			Button off = Build.Button ("SoundOff", sound.transform, 0, 0, sound.onToggleRequested);
			off.onClick.AddListener (calls.setSoundActive);
			sound.onStateButton = on.gameObject;
			sound.offStateButton = off.gameObject;
		}

		/// <summary>The level grid: a LevelBall template (cleared, current and locked faces) copied into a ScrollRect.</summary>
		static void SelectScene ()
		{
			Transform ui = Build.Canvas ();
			SelectControl select = Build.Add<SelectControl> ("SelectControl", ui);
			select.CLASSIC_MODE_MAX = DEFINE.MAX_LEVEL[(int)DEFINE.MODE.CLASSIC];
			select.MOVE_MODE_MAX = DEFINE.MAX_LEVEL[(int)DEFINE.MODE.MOVE];
			select.REVERS_MODE_MAX = DEFINE.MAX_LEVEL[(int)DEFINE.MODE.MODE3];
			select.gModeBG = new[] { Build.Image ("BgClassic", ui, 360, 640).gameObject, Build.Image ("BgMove", ui, 360, 640).gameObject, Build.Image ("BgReverse", ui, 360, 640).gameObject };
			select.scroll = Build.Add<ScrollRect> ("Scroll", ui, 360, 640);
			select.gLevelGrid = Build.Go ("Grid", select.scroll.transform);
			select.scroll.content = select.gLevelGrid.AddComponent<RectTransform> ();
			Button ball = Build.Button ("LevelBall", ui, 360, 640);
			LevelBall level = ball.gameObject.AddComponent<LevelBall> ();
			ball.onClick.AddListener (level.selectLevel);
			string[] faces = { "Cleared", "Current", "Locked" };
			level.gState = new GameObject[3];
			level.tLevel = new Text[3];
			for (int i = 0; i < 3; i++)
			{
				level.tLevel[i] = Build.Text (faces[i], ball.transform, 0, 0);
				level.gState[i] = level.tLevel[i].gameObject;
				level.gState[i].SetActive (false);
			}
			select.gLevelPrefab = ball.gameObject;
			ball.gameObject.SetActive (false);
			Build.Button ("Back", ui, 60, 1220, Build.Add<SelectScreenCallbacks> ("Callbacks", ui).moveToLobby);
		}

		static void ResultScene ()
		{
			Transform ui = Build.Canvas ();
			ResultScreenUI result = Build.Add<ResultScreenUI> ("Result", ui);
			ResultScreenCallbacks calls = result.gameObject.AddComponent<ResultScreenCallbacks> ();
			result.titleText = Build.Text ("Title", ui, 360, 900);
			result.scoreText = Build.Text ("Score", ui, 360, 800);
			result.gBtns = new[] { Build.Button ("Next", ui, 360, 500, calls.nextLevel).gameObject, Build.Button ("Replay", ui, 360, 400, calls.replay).gameObject };
			result.gBtns[0].SetActive (false);
			result.gBtns[1].SetActive (false);
			Build.Button ("Back", ui, 360, 300, calls.moveToSelect);
		}
	}
}
