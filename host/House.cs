// The scenes of the house, built in code as the Unity editor would have saved them.
using System.Reflection;
using BO.Global;
using Common.Lobby;
using Common.Popup;
using Common.Tuto;
using ELNOVO.Manager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	public static class House
	{
		public static void Register ()
		{
			// Only the first and lobby scenes are registered here. GAME1 comes from
			// Duck.RegisterGame.
			Engine.RegisterScene (DEFINE.SCENE_NAME[(int)DEFINE.SCENE.FIRST], First);
			Engine.RegisterScene (DEFINE.SCENE_NAME[(int)DEFINE.SCENE.LOBBY], Lobby);
			Build.Sounds ();
			string[] kinds = { "Room/r", "Pet/c", "Furniture/f" };
			int[] counts = { DEFINE.MAX_HOUSING_CNT, DEFINE.MAX_PET_CNT, DEFINE.MAX_FURNITYRE_CNT };
			// The inner loop runs to counts[k] inclusive, so each kind has counts[k] + 1 prefabs,
			// indexes 0 through counts[k].
			for (int k = 0; k < 3; k++)
				for (int i = 0; i <= counts[k]; i++)
				{
					// The name is the last character of the kind's path plus a two-digit index;
					// for example, k 1 and i 3 give "c03" under "Prefabs/Housing/Pet/c03".
					string name = kinds[k].Substring (kinds[k].Length - 1) + i.ToString ("00");
					// The builder runs later, at first load, and a for-loop variable is shared
					// across iterations, so without this copy every lambda would see k as 3. name
					// is declared inside the loop and is already fresh each time.
					int kind = k;
					Build.Prefab ("Prefabs/Housing/" + kinds[k] + i.ToString ("00"), () =>
					{
						SpriteRenderer r = Build.Add<SpriteRenderer> (name);
						r.sprite = Build.Blank (name);
						// Kind 0 is a room and kind 2 a piece of furniture; kind 1, the pet, gets
						// HousingCha plus an Animator.
						if (kind == 0) r.gameObject.AddComponent<HousingRoom> ();
						else if (kind == 2) r.gameObject.AddComponent<HousingFurniture> ();
						else { r.gameObject.AddComponent<HousingCha> (); r.gameObject.AddComponent<Animator> (); }
						return r.gameObject;
					});
				}
			// A foreach variable is fresh per iteration in C#, so each lambda captures its own eff
			// without a copy.
			foreach (string eff in new[] { "eff_room", "eff_pet", "eff_furniture" })
				Build.Prefab ("Prefabs/Housing/Eff/" + eff, () => { SpriteRenderer r = Build.Add<SpriteRenderer> (eff); r.sprite = Build.Blank (eff); return r.gameObject; });
		}

		public static void Load ()
		{
			SceneManager.LoadScene (DEFINE.SCENE_NAME[(int)DEFINE.SCENE.FIRST]);
		}

		/// <summary>The first scene: the one kept manager object, and the loader that leads on to the lobby.</summary>
		static void First ()
		{
			// Every manager is a component on this one object, which also carries Dontdestroy.
			GameObject mgr = Build.Go ("Manager");
			mgr.AddComponent<ELNOVO.util.Dontdestroy> ();
			mgr.AddComponent<DataMgr> ();
			mgr.AddComponent<SoundMgr> ();
			mgr.AddComponent<SceneMgr> ();
			mgr.AddComponent<BackKeyMgr> ();
			mgr.AddComponent<CloudSaveMgr> ();
			mgr.AddComponent<LocalizationMgr> ();
			mgr.AddComponent<NotificationMgr> ();
			mgr.AddComponent<AchievementMgr> ();
			TutoMgr tuto = mgr.AddComponent<TutoMgr> ();
			// The tutorial canvas is parented under the manager object, so its texts belong to the
			// same object as TutoMgr.
			Transform hints = Build.Canvas ("Tuto");
			hints.SetParent (mgr.transform, false);
			// The array is sized to GLOBAL.TUTO.END and the loop starts at 1, so element 0 stays
			// null. Each other slot holds a hidden text showing its enum name.
			tuto.gTuto = new GameObject[(int)GLOBAL.TUTO.END];
			for (int i = 1; i < tuto.gTuto.Length; i++)
			{
				tuto.gTuto[i] = Build.Text ("Tuto" + i, hints, 360, 200, ((GLOBAL.TUTO)i).ToString ()).gameObject;
				tuto.gTuto[i].SetActive (false);
			}
			mgr.AddComponent<Platform.FirebaseMgr> ();
			mgr.AddComponent<ELNOVO.Platform.Analytics> ();
			// Only the Android ad fields are assigned here.
			Platform.AdmobMgr ads = mgr.AddComponent<Platform.AdmobMgr> ();
			ads.appidAndroid = "app-test";
			ads.bannerAdUnitAndroid = "banner-test";
			ads.interstitialAdUnitAndroid = "interstitial-test";
			ads.rewardAdUnitAndroid = "reward-test";
			mgr.AddComponent<ELNOVO.Platform.IapManager> ();
			// This SceneControl gets only lobbyScene; its other scene names keep whatever defaults
			// the component has.
			GameObject loader = Build.Go ("Loader");
			loader.AddComponent<Loader.LoaderSceneControl> ();
			Global.SceneControl sc = loader.AddComponent<Global.SceneControl> ();
			sc.lobbyScene = DEFINE.SCENE_NAME[(int)DEFINE.SCENE.LOBBY];
		}

		/// <summary>The lobby: the house seen by the main camera, the top bar and bottom buttons, and "Popup" with every lobby popup.</summary>
		static void Lobby ()
		{
			// The lobby camera uses orthographic size 25, and HousingMgr is given it directly.
			Camera cam = Build.Camera (25);
			HousingMgr housing = Build.Add<HousingMgr> ("Housing");
			// The room object sits 21 units right of the Housing object.
			housing.gRoom = Build.Go ("Room", housing.transform, 21, 0);
			housing.camera = cam;

			Transform ui = Build.Canvas ();
			LobbyMgr lobby = Build.Add<LobbyMgr> ("Lobby", ui);
			lobby.tStar = Build.Text ("Star", ui, 80, 1220);
			lobby.tCoin = Build.Text ("Coin", ui, 260, 1220);
			// The coin effect is an image with an Animator, placed just under the coin counter and
			// hidden at start.
			lobby.coinEff = Build.Image ("CoinEff", ui, 260, 1160).gameObject;
			lobby.coinEff.AddComponent<Animator> ();
			lobby.coinEff.SetActive (false);
			Build.Button ("Shop", ui, 440, 1220, lobby.TouchShop);
			Build.Button ("Config", ui, 640, 1220, lobby.TouchConfig);
			// The notification image is a child of the Achieve button, 30 pixels up and right, so
			// it moves with the button.
			lobby.gAchievementNoti = Build.Image ("Noti", Build.Button ("Achieve", ui, 640, 1100, lobby.TouchAchive).transform, 30, 30).gameObject;
			Build.Button ("Like", ui, 80, 80, lobby.TouchLike);
			Build.Button ("Share", ui, 200, 80, lobby.TouchShareOnOff);
			// The tooltip is itself a button calling TouchShare with 0, placed above Share and
			// hidden at start.
			lobby.gShareTooltip = Build.Button ("ShareTooltip", ui, 200, 150, () => lobby.TouchShare (0)).gameObject;
			Build.Text ("Text", lobby.gShareTooltip.transform, 0, 0, "Share your house!");
			lobby.gShareTooltip.SetActive (false);
			housing.gHousingNoti = Build.Image ("Noti", Build.Button ("Housing", ui, 400, 80, lobby.TouchHousing).transform, 30, 30).gameObject;
			Build.Button ("Game", ui, 600, 80, lobby.TouchGame);

			ELNOVO.Platform.SocialMgr social = Build.Add<ELNOVO.Platform.SocialMgr> ("Social", ui);
			social.captureTargetCamera = cam;
			// There are three titles, one per gTitle index, all at the same spot and all hidden.
			string[] titles = { "Animal house", "동물의 집", "Дом животных" };
			social.gTitle = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				social.gTitle[i] = Build.Text ("Title" + i, social.transform, 360, 1100, titles[i]).gameObject;
				social.gTitle[i].SetActive (false);
			}

			Transform popups = Build.Add<PopupMgr> ("Popup", ui, 360, 640).transform;

			// Build.Popup hands the new popup to the lambda, and the close handler it returns is
			// wired to a Close button at (300, 500).
			PopupGame game = Build.Popup<PopupGame> (popups, DEFINE.POPUP.POPUP_GAME, game => game.TouchClose);
			game.tLevel = new Text[3];
			for (int i = 0; i < 3; i++)
			{
				// idx copies i for the same closure reason as in Register. The three buttons sit
				// at x -200, 0 and 200.
				int idx = i;
				game.tLevel[i] = Build.Text ("Level", Build.Button ("Game" + i, game.transform, -200 + 200 * i, 0, () => game.TouchGoLevel (idx)).transform, 0, -60);
			}

			PopupLevel level = Build.Popup<PopupLevel> (popups, DEFINE.POPUP.POPUP_LEVEL, l => l.TouchClose);
			// These fields go through Set by name, so each string must match a field on the
			// popup's own type.
			Set (level, "tTile", Build.Text ("Title", level.transform, 0, 420));
			Build.Button ("Back", level.transform, -280, 420, level.TouchBack);
			Set (level, "gBottomBtns", new[] { Build.Button ("Left", level.transform, -200, -420, level.TouchLeft).gameObject, Build.Button ("Right", level.transform, 200, -420, level.TouchRight).gameObject });
			PopupLevelBtn[] btns = new PopupLevelBtn[25];
			for (int i = 0; i < 25; i++)
			{
				// There are 25 buttons in a 5 by 5 grid; for example, i 7 is column 2 and row 1,
				// giving x 0 and y 120.
				Button b = Build.Button ("Btn" + (i + 1), level.transform, -240 + 120 * (i % 5), 240 - 120 * (i / 5));
				btns[i] = b.gameObject.AddComponent<PopupLevelBtn> ();
				b.onClick.AddListener (btns[i].TouchGameStart);
				Set (btns[i], "tLevel", Build.Text ("Text", b.transform, 0, 0));
				// img holds the button's own image first, then a shadow 6 pixels below it.
				Set (btns[i], "img", new[] { b.GetComponent<Image> (), Build.Image ("Shadow", b.transform, 0, -6) });
			}
			Set (level, "Btns", btns);

			PopupHousing house = Build.Popup<PopupHousing> (popups, DEFINE.POPUP.POPUP_HOUSING, h => h.TouchClose);
			string[] tabs = { "Room", "Pet", "Furniture" };
			UnityEngine.Events.UnityAction[] tabTouch = { house.TouchRoom, house.TouchPet, house.TouchFuniture };
			int[] counts = { DEFINE.MAX_HOUSING_CNT, DEFINE.MAX_PET_CNT, DEFINE.MAX_FURNITYRE_CNT };
			house.gView = new GameObject[3];
			house.gBtns = new GameObject[3];
			GameObject[][] items = new GameObject[3][];
			PopupHousingSlot[] slots = new PopupHousingSlot[3];
			for (int k = 0; k < 3; k++)
			{
				// Each tab button shows an "On" image 40 pixels below it, and each tab has a view
				// holding its slot and item images.
				Transform tab = Build.Button ("Tab" + tabs[k], house.transform, -200 + 200 * k, 420, tabTouch[k]).transform;
				house.gBtns[k] = Build.Image ("On", tab, 0, -40).gameObject;
				Transform view = Build.Go (tabs[k] + "View", house.transform).transform;
				house.gView[k] = view.gameObject;
				PopupHousingSlot slot = slots[k] = Build.Add<PopupHousingSlot> ("Slot", view, 0, 240);
				slot.housingType = (DEFINE.HOUSING_TYPE)k;
				// slot.slots is ordered Unlock, Normal, Lock. Buy lives under the first and Lvup
				// under the second.
				slot.slots = new[] { Build.Go ("Unlock", slot.transform), Build.Go ("Normal", slot.transform), Build.Go ("Lock", slot.transform) };
				Button buy = Build.Button ("Buy", slot.slots[0].transform, 0, 0, slot.TouchActive);
				slot.gLvBtn = buy.gameObject;
				slot.tCoin = new[] { Build.Text ("Coin", buy.transform, 0, 0), Build.Text ("Price", slot.slots[0].transform, 0, 60) };
				Button lvup = Build.Button ("Lvup", slot.slots[1].transform, 0, 0, slot.TouchLevelup);
				slot.gLvupBtn = lvup.gameObject;
				slot.tLvupCoin = new[] { Build.Text ("Coin", lvup.transform, 0, 0), Build.Text ("Price", slot.slots[1].transform, 0, 60) };
				slot.tUnlockLv = Build.Text ("Stars", slot.slots[2].transform, 0, 0);
				items[k] = new GameObject[counts[k] + 1];
				for (int i = 0; i <= counts[k]; i++)
					items[k][i] = Build.Image (tabs[k].Substring (0, 1).ToLower () + i.ToString ("00"), view, -240 + 120 * (i % 5), 60 - 120 * (i / 5)).gameObject;
			}
			// Each slot array holds exactly one slot, the one built for its tab.
			house.gRoomSlot = new[] { slots[0] };
			house.gPetSlot = new[] { slots[1] };
			house.gFurnitureSlot = new[] { slots[2] };
			house.gRooms = items[0];
			house.gPets = items[1];
			house.gFurnitures = items[2];

			PopupGetItem get = Build.Popup<PopupGetItem> (popups, DEFINE.POPUP.POPUP_GETITEM, g => g.TouchClose);
			get.gObjImg = new GameObject[3];
			// The three item images, one per tab, share a single position.
			for (int k = 0; k < 3; k++) get.gObjImg[k] = Build.Image (tabs[k], get.transform, 0, 100).gameObject;
			Build.Button ("Retry", get.transform, 0, -300, get.TouchRetry);

			PopupAchievement ach = Build.Popup<PopupAchievement> (popups, DEFINE.POPUP.POPUP_ACHIEVEMENT, a => a.TouchClose);
			// There is one slot per DEFINE.ACHIEVEMENT value, stacked 44 pixels apart, so i 3 sits
			// at y 268.
			ach.slots = new PopupAchievementSlot[(int)DEFINE.ACHIEVEMENT.NUM];
			for (int i = 0; i < ach.slots.Length; i++)
			{
				PopupAchievementSlot s = ach.slots[i] = Build.Add<PopupAchievementSlot> (((DEFINE.ACHIEVEMENT)i).ToString (), ach.transform, 0, 400 - 44 * i);
				s.tInfo = Build.Text ("Info", s.transform, 0, 0);
				s.imgProgress = Build.Image ("Progress", s.transform, -100, 0);
				s.gStar = new GameObject[5];
				// The five stars run from x -300 to -180 in steps of 30.
				for (int j = 0; j < 5; j++) s.gStar[j] = Build.Image ("Star" + j, s.transform, -300 + 30 * j, 0).gameObject;
				Button reward = Build.Button ("Get", s.transform, 250, 0, s.TouchGetReward);
				s.tRewardText = Build.Text ("Reward", reward.transform, 0, 0);
				// Index 0 of gBtns is the Wait image and index 1 the Get button, both at x 250.
				s.gBtns = new[] { Build.Image ("Wait", s.transform, 250, 0).gameObject, reward.gameObject };
			}

			PopupConfig config = Build.Popup<PopupConfig> (popups, DEFINE.POPUP.POPUP_CONFIG, c => c.TouchClose);
			Transform bgm = Build.Button ("Bgm", config.transform, -150, 100, config.TouchBgm).transform;
			// Each toggle keeps its Off and On images as children of its button, with index 0 Off
			// and index 1 On.
			config.gBgm = new[] { Build.Image ("Off", bgm).gameObject, Build.Image ("On", bgm).gameObject };
			Transform sfx = Build.Button ("Sfx", config.transform, 150, 100, config.TouchSfx).transform;
			config.gSfx = new[] { Build.Image ("Off", sfx).gameObject, Build.Image ("On", sfx).gameObject };
			Build.Button ("Rate", config.transform, -150, -100, config.TouchRate);
			Build.Button ("More", config.transform, 150, -100, config.TouchMoregame);

			PopupShop shop = Build.Popup<PopupShop> (popups, DEFINE.POPUP.POPUP_SHOP, s => s.TouchClose);
			// There is one button per SHOP_COIN entry, in two columns; for example, i 3 gives x
			// 150 and y 40.
			shop.tPrice = new Text[DEFINE.SHOP_COIN.Length];
			for (int i = 0; i < shop.tPrice.Length; i++)
			{
				int idx = i;
				Button b = Build.Button ("Coin" + i, shop.transform, -150 + 300 * (i % 2), 200 - 160 * (i / 2), () => shop.TouchBuyCoin (idx));
				Build.Text ("Coins", b.transform, 0, 30, DEFINE.SHOP_COIN[i].ToString ());
				shop.tPrice[i] = Build.Text ("Price", b.transform, 0, -30);
			}

			PopupQuit quit = Build.Popup<PopupQuit> (popups, DEFINE.POPUP.POPUP_QUIT, q => q.TouchClose);
			Build.Button ("Quit", quit.transform, 0, -100, quit.TouchQuit);
			// With no DEFINE.POPUP value, Build.Popup names this one "POPUP_" plus the class name
			// with its first five characters dropped and the rest in upper case, "POPUP_NEEDCOIN".
			Build.Popup<PopupNeedcoin> (popups, null, n => n.TouchClose);
		}

		/// <summary>An inspector field the editor would set, public or [SerializeField].</summary>
		static void Set (object _o, string _field, object _value)
		{
			// GetField searches the object's runtime type. A private field declared on a base
			// class is not found, and a missing name makes SetValue throw on null.
			_o.GetType ().GetField (_field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (_o, _value);
		}
	}
}
