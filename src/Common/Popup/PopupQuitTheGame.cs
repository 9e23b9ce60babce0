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
		public override void OnShowPopup(bool callback)
		{
			base.OnShowPopup(callback);
		}

		public override void OnHidePopup(bool callback)
		{
			base.OnHidePopup(callback);
		}

		public override void OnHidePopupNow(bool callback)
		{
			base.OnHidePopupNow(callback);
		}

		public override void OnUpdatePopup()
		{
			base.OnUpdatePopup();
		}

		public override void OnSetPopupData ()
		{
			base.OnSetPopupData ();

			ShowDelegate = new OnDelegateShowCallBack (OnShowCallBack);
			HideDelegate = new OnDelegateShowCallBack (OnHideCallBack);

			m_Trans.localPosition = DEFINE.STARTPOS;
			this.gameObject.SetActive(false);
		}

		public override void OnSetPopupButton ()
		{
			base.OnSetPopupButton ();
		}

		#region ----- Callback

		void OnShowCallBack()
		{
		}

		void OnHideCallBack()
		{
			m_Trans.localPosition = DEFINE.STARTPOS;
			this.gameObject.SetActive(false);
		}

		#endregion

		#region ------ Touch

		public void TouchClose()
		{
			Debug.Log ("TouchClose");
			if(!GLOBAL.bTouch)
				return;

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
