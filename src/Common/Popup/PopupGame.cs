/*
 * Game-selection popup that shows progress for three games and hands the chosen game to the level
 * popup. On show it writes "current/max" for each game from GLOBAL.iGameLevel and DEFINE.MAX_LEVEL
 * into tLevel. TouchGoLevel stores the chosen game type, replaces this popup with POPUP_LEVEL and
 * advances the tutorial when it is waiting on game selection.
 */
using UnityEngine;
using UnityEngine.UI;
using BO.Global;

namespace Common.Popup
{
    public class PopupGame : BasePopup
	{
		public Text[] tLevel;
		public PopupGame ()
		{

		}

		public override void OnShowPopup ( bool callback )
		{
			base.OnShowPopup ( callback );

			// The count is fixed at three, so tLevel, iGameLevel and MAX_LEVEL each need at least
			// three entries; level 5 with a maximum of 30 shows "5/30".
			for(int i = 0; i < 3; i ++){
				Debug.Log ("GLOBAL.iGameLevel[" + i +"] : " + GLOBAL.iGameLevel[i]);
				tLevel[i].text = GLOBAL.iGameLevel[i].ToString() + "/" + DEFINE.MAX_LEVEL[i].ToString();
			}
		}

		public override void OnHidePopup ( bool callback )
		{
			base.OnHidePopup ( callback );
		}

		public override void OnHidePopupNow ( bool callback )
		{
			base.OnHidePopupNow ( callback );
		}

		public override void OnUpdatePopup ()
		{
			base.OnUpdatePopup ();
		}

		public override void OnSetPopupData ()
		{
			base.OnSetPopupData ();
			ShowDelegate = OnShowCallBack;
			HideDelegate = OnHideCallBack;
			m_Trans.localPosition = DEFINE.STARTPOS;
			gameObject.SetActive ( false );
		}

		public override void OnSetPopupButton ()
		{
			base.OnSetPopupButton ();
		}

		private void OnShowCallBack ()
		{
		}

		private void OnHideCallBack ()
		{
			m_Trans.localPosition = DEFINE.STARTPOS;
			gameObject.SetActive ( false );
		}

		public void TouchClose(){
			Debug.Log ("TouchClose");
			if(!GLOBAL.bTouch) return;
			GLOBAL.bTouch = false;

			ELNOVO.Manager.SoundMgr.Inst.PlaySFX ( SOUND.SFX_BTN0 );
			PopupMgr.Inst.HidePopup ( false );
		}

		public void TouchGoLevel(int _idx){
			Debug.Log ("TouchGoLevel");
			if(!GLOBAL.bTouch) return;
			GLOBAL.bTouch = false;

			// The button index is cast straight to GAMETYPE, so the buttons must be wired in the
			// enum's order.
			GLOBAL.gameType = (DEFINE.GAMETYPE)_idx;

			ELNOVO.Manager.SoundMgr.Inst.PlaySFX ( SOUND.SFX_BTN0 );

			// Hiding first and then showing POPUP_LEVEL swaps one popup for the other.
			PopupMgr.Inst.HidePopup ( false );
			PopupMgr.Inst.ShowPopup( DEFINE.POPUP.POPUP_LEVEL, false );

			if(GLOBAL.bTuto && GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.GAME_SELECT){
				Tuto.TutoMgr.Inst.NextTuto ( );
			}
		}
	}
}
