/*
 * Confirmation popup shown inside a level: closing it returns to the game, and quitting hides it
 * and loads the lobby scene. Like the other popups, it is parked at DEFINE.STARTPOS and turned off
 * when set up, and again each time PopupMgr hides it.
 */
using UnityEngine;
using ELNOVO.Manager;
using BO.Global;

namespace Common.Popup
{
	/// <summary>
	/// Asks before leaving the level for the lobby.
	/// </summary>
	public class PopupQuitTheGame : BasePopup
	{
		public override void OnSetPopupData ()
		{
			base.OnSetPopupData ();

			HideDelegate = new OnDelegateShowCallBack (OnHideCallBack);

			m_Trans.localPosition = DEFINE.STARTPOS;
			this.gameObject.SetActive(false);
		}

		void OnHideCallBack()
		{
			m_Trans.localPosition = DEFINE.STARTPOS;
			this.gameObject.SetActive(false);
		}

		#region ------ Touch

		public void TouchClose()
		{
			Debug.Log ("TouchClose");
			if(!GLOBAL.bTouch)
				return;

			// Clearing bTouch stops a second tap from getting through; HidePopup sets it back.
			GLOBAL.bTouch = false;

			SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
			PopupMgr.Inst.HidePopup(false);
		}

		public void TouchQuit()
		{
			Debug.Log ("TouchQuit");
			if(!GLOBAL.bTouch)
				return;

			GLOBAL.bTouch = false;

			SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
			PopupMgr.Inst.HidePopup(false);
			SceneMgr.Inst.ChangeScene(DEFINE.SCENE.LOBBY);
		}

		#endregion
	}
}
