/*
 * Confirmation popup that restarts the current level. Closing only hides it. Retrying hides it and
 * reloads the scene of GLOBAL.gameType, after turning GLOBAL.iSelectLevel into the form that game
 * reads.
 */
using UnityEngine;
using ELNOVO.Manager;
using BO.Global;

namespace Common.Popup
{
	/// <summary>
	/// Asks before starting the level again.
	/// </summary>
	public class PopupRetry : BasePopup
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

			GLOBAL.bTouch = false;

			SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
			PopupMgr.Inst.HidePopup(false);
		}

		/// <summary>
		/// Reloads the same level, as PopupLevelFail.TouchRetry does.
		/// </summary>
		public void TouchRetry()
		{
			Debug.Log ("TouchRetry");
			if(!GLOBAL.bTouch)
				return;

			GLOBAL.bTouch = false;

			SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
			PopupMgr.Inst.HidePopup(false);

			switch (GLOBAL.gameType)
			{
				case DEFINE.GAMETYPE.RTM:
					// RTM receives the zero-based level as a string.
					Game.GameSetupData.Instance.setResource(GLOBAL.iSelectLevel.ToString());
					SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME1);
					break;
				case DEFINE.GAMETYPE.KGO:
					// KGO counts in zones of 25 levels: zero-based level 30 gives level 6 of zone
					// 1.
					GLOBAL.iSelectLevel2 = (GLOBAL.iSelectLevel % 25) + 1;
					GLOBAL.iSelectLevelZone2 = GLOBAL.iSelectLevel / 25;
					SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME2);
					break;
				case DEFINE.GAMETYPE.TA:
					// TA takes a one-based level, so zero-based level 0 becomes 1.
					TELLAVEL.Global.scGlobal.iSelectLevel = GLOBAL.iSelectLevel + 1;
					SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME3);
					break;
			}
		}

		#endregion
	}
}
