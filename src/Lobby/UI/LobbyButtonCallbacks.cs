/*
 * Lobby button handlers for cycling through the three game modes, entering level selection, and
 * turning all sound on or off. Mode changes wrap around and refresh the display through the shared
 * LobbyControl. Entering selection hides the lobby and loads the select scene additively, on top
 * of it.
 */
namespace Lobby.UI
{
	using BO.Global;
	using ELNOVO.Manager;

	using UnityEngine;
	using UnityEngine.SceneManagement;


	public class LobbyButtonCallbacks : MonoBehaviour
	{
		public LobbyControl controller;
		
		public void moveToGame()
		{
			controller.playHideTween();
			Debug.Log("moveToGame");
			SoundMgr.CLICK ();
			
			// Only MODE3 sets bRevers to true; the other two modes clear it.
			if (GLOBAL.iMode == DEFINE.MODE.CLASSIC)
			{				
				GLOBAL.bRevers = false;
			}
			else if (GLOBAL.iMode == DEFINE.MODE.MOVE)
			{
				GLOBAL.bRevers = false;
			}
			else if (GLOBAL.iMode == DEFINE.MODE.MODE3)
			{
				GLOBAL.bRevers = true;
			}
			
			Global.SceneControl.load(Global.SceneControl.SELECT_SCENE, LoadSceneMode.Additive);
		}

		public void TouchLeft()
		{
			Debug.Log("TouchLeft");
			
			// Stepping below 0 wraps around to MODE3.
			--GLOBAL.iMode;
			if ((int)GLOBAL.iMode < 0)
				GLOBAL.iMode = DEFINE.MODE.MODE3;

			SoundMgr.CLICK ();
			controller.SetMode();
		}

		public void TouchRight()
		{
			Debug.Log("TouchRight");
			
			++GLOBAL.iMode;
			if ((int)GLOBAL.iMode > 2)
				GLOBAL.iMode = DEFINE.MODE.CLASSIC;

			SoundMgr.CLICK ();
			controller.SetMode();
		}

		public void setSoundActive()
		{
			SoundMgr.Inst.SetBGM_ON(true);
			SoundMgr.Inst.SetSFX_ON(true);
			SoundMgr.CLICK ();
			
			Data.GameDataStatus.Instance.saveSoundSettings();
		}
		
		public void setSoundInactive()
		{
			SoundMgr.Inst.SetBGM_ON(false);
			SoundMgr.Inst.SetSFX_ON(false);
			
			Data.GameDataStatus.Instance.saveSoundSettings();
		}
	}
}
