using UnityEngine;
using ELNOVO.Manager;
using BO.Global;

namespace Common.Popup
{
	/// <summary>
	/// Shown when KGO or TA runs out of moves: a rewarded ad continues the level with 5 more
	/// moves, closing gives up to the fail popup.
	/// </summary>
	public class PopupOutofMoves : BasePopup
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

		/// <summary>
		/// Called by AdmobMgr once the rewarded ad has paid out.
		/// </summary>
		public void RetryForReward()
		{
			Debug.Log ("RetryForReward");
			PopupMgr.Inst.HidePopup(false);

			switch (GLOBAL.gameType)
			{
				case DEFINE.GAMETYPE.KGO:
					Game.Chaser.ChaserGameControl.Inst.ContinueGame();
					break;
				case DEFINE.GAMETYPE.TA:
					SessionAssistant.main.movesCount += 5;
					break;
			}
		}

		public void TouchRetry()
		{
			Debug.Log ("TouchRetry");
			if(!GLOBAL.bTouch)
				return;

			SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
			// 0 sends the reward to this popup.
			Platform.AdmobMgr.Inst.ShowRewardedVideoAd(0);
		}

		public void TouchClose()
		{
			Debug.Log ("TouchClose");
			if(!GLOBAL.bTouch)
				return;

			GLOBAL.bTouch = false;

			SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
			PopupMgr.Inst.HidePopup(false);
			PopupMgr.Inst.ShowPopup(DEFINE.POPUP.SLIDE_LEVEL_FAIL, false);
		}

		#endregion
	}
}
