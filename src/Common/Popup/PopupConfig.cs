/*
 * Sound-settings popup that turns background music and sound effects on or off, keeps on/off
 * indicator objects in step with the global flags and opens external store links. Showing the
 * popup calls SetBgm and SetSfx, so the indicators match GLOBAL.bBGM and GLOBAL.bSFX. Each toggle
 * flips its flag, refreshes its indicator and saves the options through DataMgr. OnSetPopupData
 * parks the popup at DEFINE.STARTPOS and deactivates it, and the hide callback repeats both steps
 * so every show starts from the same state.
 */
using UnityEngine;
using UnityEngine.UI;
using BO.Global;

namespace Common.Popup
{
    public class PopupConfig : BasePopup
	{
		/// <summary>
		/// Indicator pair read by SetBgm: element 1 is shown when music is on, element 0 when it is
		/// off, so the array needs at least two entries.
		/// </summary>
		public GameObject[] gBgm;
		public GameObject[] gSfx;
		public PopupConfig ()
		{

		}

		public override void OnShowPopup ( bool callback )
		{
			base.OnShowPopup ( callback );

            SetBgm();
            SetSfx();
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
			// GLOBAL.bTouch is a shared touch latch: the first accepted tap clears it, and later
			// taps return here while it stays false.
			if(!GLOBAL.bTouch) return;
			GLOBAL.bTouch = false;

			ELNOVO.Manager.SoundMgr.Inst.PlaySFX ( SOUND.SFX_BTN0 );
			PopupMgr.Inst.HidePopup ( false );
		}

		public void TouchBgm(){
			Debug.Log ("TouchBgm");
			GLOBAL.bBGM = !GLOBAL.bBGM;
			ELNOVO.Manager.SoundMgr.Inst.PlaySFX ( SOUND.SFX_BTN0 );
			SetBgm();
			// Only a flip to on picks a track: GAME1, GAME2 and GAME3 each get their own track,
			// and any other scene gets the lobby track.
			if (GLOBAL.bBGM) {
				if (GLOBAL.CurrentSceneIdx == DEFINE.SCENE.GAME1) {
                    ELNOVO.Manager.SoundMgr.Inst.PlayBGM(SOUND.BGM_GAME1);
				} else if(GLOBAL.CurrentSceneIdx == DEFINE.SCENE.GAME2) {
                    ELNOVO.Manager.SoundMgr.Inst.PlayBGM(SOUND.BGM_GAME2);
                } else if(GLOBAL.CurrentSceneIdx == DEFINE.SCENE.GAME3) {
                    ELNOVO.Manager.SoundMgr.Inst.PlayBGM(SOUND.BGM_GAME3);
                } else {
					ELNOVO.Manager.SoundMgr.Inst.PlayBGM(SOUND.BGM_LOBBY);
				}
			}
			else{
				ELNOVO.Manager.SoundMgr.Inst.StopBGM ();
			}

            ELNOVO.Manager.DataMgr.Inst.SaveOption();
        }

		public void TouchSfx(){
			Debug.Log ("TouchSfx");
			GLOBAL.bSFX = !GLOBAL.bSFX;
			ELNOVO.Manager.SoundMgr.Inst.PlaySFX ( SOUND.SFX_BTN0 );
			SetSfx();

            ELNOVO.Manager.DataMgr.Inst.SaveOption();
        }
		public void TouchRate(){
			Debug.Log ("TouchRate");
			ELNOVO.Manager.SoundMgr.Inst.PlaySFX ( SOUND.SFX_BTN0 );

            ELNOVO.Platform.Analytics.Inst.onAppRatingAccessed();
			Application.OpenURL(URLs.RATE_AND);
		}
        public void TouchMoregame()
        {
            Debug.Log("TouchRate");
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            Application.OpenURL(URLs.MORE_GAME_AND);
        }

        void SetBgm(){
			// Exactly one of the pair is active: bBGM true activates element 1 and hides element
			// 0, and false does the reverse.
			gBgm [GLOBAL.bBGM ? 1 : 0].SetActive (true);
			gBgm [GLOBAL.bBGM ? 0 : 1].SetActive (false);
		}

		void SetSfx(){
			gSfx [GLOBAL.bSFX ? 1 : 0].SetActive (true);
			gSfx [GLOBAL.bSFX ? 0 : 1].SetActive (false);
		}
	}
}
