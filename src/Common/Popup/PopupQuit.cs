/*
 * A confirmation popup with two touch actions: closing it and quitting the application.
 * OnSetPopupData registers the show and hide callbacks, then parks the popup at STARTPOS and
 * deactivates it. Both touch handlers are gated by the shared GLOBAL.bTouch flag.
 */
using UnityEngine;
using ELNOVO.Manager;
using BO.Global;

using DG.Tweening;

namespace Common.Popup
{
	public class PopupQuit : BasePopup
	{
		public PopupQuit()
		{
		}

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
			// After each hide, the popup goes back to the same parked, inactive state that
			// OnSetPopupData sets up.
			HideDelegate = new OnDelegateShowCallBack (OnHideCallBack);

			m_Trans.localPosition = BO.Global.DEFINE.STARTPOS;
			this.gameObject.SetActive(false);
		}

		public override void OnSetPopupButton ()
		{
			base.OnSetPopupButton ();
		}


		#region ----- Callback

		/// <summary>
		/// Raises the show call back event.
		/// </summary>
		void OnShowCallBack()
		{
		}

		/// <summary>
		/// Raises the hide call back event.
		/// </summary>
		void OnHideCallBack()
		{
			m_Trans.localPosition = BO.Global.DEFINE.STARTPOS;
			this.gameObject.SetActive(false);
		}

		#endregion


		#region ------ Touch

		///////////////////////////////////////// Touch

		public void TouchClose()
		{
			Debug.Log ("TouchClose");
			// When the shared touch flag is false the tap is ignored. It is cleared before hiding,
			// so further taps are dropped while it stays off.
			if(!BO.Global.GLOBAL.bTouch)
				return;

			BO.Global.GLOBAL.bTouch = false;

			SoundMgr.Inst.PlaySFX(BO.Global.SOUND.SFX_BTN0);
			PopupMgr.Inst.HidePopup(false);
		}

		public void TouchQuit()
		{
			Debug.Log ("TouchMoreGame");
			if(!BO.Global.GLOBAL.bTouch)
				return;

			// The quit path leaves bTouch unchanged and only ends the application.
			Application.Quit ();
		}

		#endregion
	}
}
