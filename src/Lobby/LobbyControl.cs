/*
 * Drives the lobby screen. The first lobby load waits one frame before setting up, and later loads
 * set up at once. Setup forces classic mode, shows that mode's panel and progress, plays the show
 * tweens, syncs the sound toggle and starts the music. While no game is playing and only one scene
 * is loaded, both pillars are stepped on every physics tick.
 */
namespace Lobby
{
	using DG.Tweening;

	using System.Collections;
	
	using BO;
	using BO.Global;

	using Game;
	using Game.FX;

	using Data;

	using UnityEngine;

	using Lobby.UI;
	using Result;

	public class LobbyControl : MonoBehaviour
	{
		
		public bool inversedControl = false;

		public GameObject logoObject;
		public GameObject buttonObject;
		public ToggleButton soundButtonObject;

		public PillarControl leftPillar;
		public PillarControl rightPillar;

		public GameObject[] gMode;
		public UnityEngine.UI.Text[] tProgress;

		/// <summary>
		/// Because it is static, it survives lobby reloads, so only the first lobby Start takes the
		/// delayed path.
		/// </summary>
		private static bool _isInitiated = false;

		public string bgmKey;

		void Start()
		{
			if (!_isInitiated)
			{
				StartCoroutine(initGame());
			}
			else
			{
				loadGame();
			}
		}

		void loadGame()
		{
			GLOBAL.iMode = DEFINE.MODE.CLASSIC;
			SetMode();
			playShowTween();
			setupSoundButton();
			ELNOVO.Manager.SoundMgr.BGM (bgmKey);
		}

		public void ToggleBtnSet(bool _bShow)
		{
			Debug.Log("ToggleBtnSet:" + _bShow);
			soundButtonObject.SetVisible(_bShow);
		}
		
		public void playHideTween()
		{
			DOTween.Restart(logoObject, "logo_hide");
			DOTween.Restart(buttonObject, "logo_hide");
		}
		
		public void playShowTween()
		{
			DOTween.Restart(logoObject, "logo_show");
			DOTween.Restart(buttonObject, "logo_show");
		}

		public void SetMode()
		{
			// Expects three modes at indices 0–2, matching gMode and tProgress; only the current
			// mode's panel is shown, with text such as unlocked level "/" level count.
			for (int i = 0; i < 3; ++i)
			{
				if (GLOBAL.iMode == (DEFINE.MODE)i)
				{
					gMode[i].SetActive(true);
					tProgress[i].text = GLOBAL.iLevel[i] + "/" + DEFINE.MAX_LEVEL[i];
				}
				else
				{
					gMode[i].SetActive(false);
				}
			}
		}

		private void setupSoundButton()
		{
			if (soundButtonObject != null && ELNOVO.Manager.SoundMgr.Inst != null)
			{
				soundButtonObject.changeTo(ELNOVO.Manager.SoundMgr.Inst.settings.sfxActive);
			}
		}

		private void FixedUpdate()
		{
			// When inversedControl is set, touch input is skipped, but the pillars still advance.
			if (!GameControl.isPlaying() && UnityEngine.SceneManagement.SceneManager.sceneCount <= 1)
			{
				if (!inversedControl)
				{
					leftPillar.onTouchInput();
					rightPillar.onTouchInput();
				}
				leftPillar.onFixedUpdate();
				rightPillar.onFixedUpdate();
			}
		}

		private IEnumerator initGame()
		{
			yield return new WaitForEndOfFrame();
			_isInitiated = true;
			loadGame();
		}
	}
}
