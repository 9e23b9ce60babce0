/*
 * Popup that announces a newly obtained housing item (a room, pet or furniture) and reports it. On
 * show it activates only the image slot for GLOBAL.showHousingType and loads its sprite from a
 * Resources path. The path is built from a per-type folder and letter plus GLOBAL.iShowHousingIdx
 * passed through formatNumber4. Closing plays the item effect through HousingMgr and advances the
 * tutorial on matching steps. It also reports an achievement and an analytics event for the item
 * type. TouchRetry requests a rewarded video, and RetryForReward hides the popup and rebuilds the
 * item through HousingMgr.MakeObj.
 */
using UnityEngine;
using UnityEngine.UI;
using BO.Global;

namespace Common.Popup
{
    public class PopupGetItem : BasePopup
	{
		public GameObject[] gObjImg;
		public PopupGetItem ()
		{

		}

		public override void OnShowPopup ( bool callback )
		{
			base.OnShowPopup ( callback );
			string tempStr = string.Empty;
			// All three slots are turned off first so that only the slot for the current type
			// stays visible.
			for(int i = 0; i < 3; i ++){
				gObjImg[i].SetActive(false);
			}
			// The enum value is used as the array index, so gObjImg must follow HOUSING_TYPE
			// order: room, pet, furniture.
			gObjImg [(int)GLOBAL.showHousingType].SetActive (true);
			switch(GLOBAL.showHousingType){
			case DEFINE.HOUSING_TYPE.HOUSING_ROOM:
				// The path is the folder, the prefix letter ("r", "c" or "f") and the index
				// formatted by formatNumber4.
				tempStr = "Housing/Img/Img_Room/r" + Util.Utils.formatNumber4 ( GLOBAL.iShowHousingIdx );
				break;
			case DEFINE.HOUSING_TYPE.HOUSING_PET:
				tempStr = "Housing/Img/Img_Pet/c" + Util.Utils.formatNumber4 ( GLOBAL.iShowHousingIdx );
				break;
			case DEFINE.HOUSING_TYPE.HOUSING_FURNITURE:
				tempStr = "Housing/Img/Img_Furniture/f" + Util.Utils.formatNumber4 ( GLOBAL.iShowHousingIdx );
				break;
			}
			Debug.Log ("tempStr : " + tempStr);
			// Resources.Load with "as Sprite" yields null when nothing of type Sprite exists at
			// the path, and the image then has no sprite.
			gObjImg[(int)GLOBAL.showHousingType].GetComponent<Image>().sprite = Resources.Load ( tempStr, typeof ( Sprite ) ) as Sprite;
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

		/// <summary>
		/// Unlike the close handler, this path does not check or clear GLOBAL.bTouch; it passes
		/// true to MakeObj for the current housing type.
		/// </summary>
		public void RetryForReward(){
			Debug.Log ("RetryForReward");
			ELNOVO.Manager.SoundMgr.Inst.PlaySFX ( SOUND.SFX_BTN0 );			
			PopupMgr.Inst.HidePopup ( false );
            Lobby.HousingMgr.Inst.MakeObj ( GLOBAL.showHousingType, true );

		}

		public void TouchClose(){
			Debug.Log ("TouchClose");
			if(!GLOBAL.bTouch) return;
			GLOBAL.bTouch = false;

			ELNOVO.Manager.SoundMgr.Inst.PlaySFX ( SOUND.SFX_BTN0 );

            // The item effect is requested before the popup hides.
            Lobby.HousingMgr.Inst.GetEff ( GLOBAL.showHousingType );
            PopupMgr.Inst.HidePopup ( false );

            // Both step checks run, but each advances the tutorial only when the current step and
            // the item type match: ROOM_SHOW with a room, and PET_SHOW with a pet.
            if (BO.Global.GLOBAL.bTuto) {
                if (GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.ROOM_SHOW && GLOBAL.showHousingType == DEFINE.HOUSING_TYPE.HOUSING_ROOM) {
                    Tuto.TutoMgr.Inst.NextTuto();
                }
                if (GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.PET_SHOW && GLOBAL.showHousingType == DEFINE.HOUSING_TYPE.HOUSING_PET) {
                    Tuto.TutoMgr.Inst.NextTuto();
                }
            }


            switch(BO.Global.GLOBAL.showHousingType){
                case DEFINE.HOUSING_TYPE.HOUSING_ROOM:
                    ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.ROOM, 1);
                    // Each type sends its category number (0 room, 1 pet, 2 furniture) together
                    // with the iHousingHave count at that same index.
                    ELNOVO.Platform.Analytics.Inst.onMakeRoom(0, GLOBAL.iHousingHave[0]);
                    break;
                case DEFINE.HOUSING_TYPE.HOUSING_PET:
                    ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.PET, 1);
                    ELNOVO.Platform.Analytics.Inst.onMakeRoom(1, GLOBAL.iHousingHave[1]);
                    break;
                case DEFINE.HOUSING_TYPE.HOUSING_FURNITURE:
                    ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.FURNITURE, 1);
                    ELNOVO.Platform.Analytics.Inst.onMakeRoom(2, GLOBAL.iHousingHave[2]);
                    break;
            }
        }

        public void TouchRetry()
        {
            Debug.Log("TouchRoom");
            if (!GLOBAL.bTouch) return;

            // This only requests the ad with argument 1, and the popup stays open.
            Platform.AdmobMgr.Inst.ShowRewardedVideoAd(1);
        }
    }
}
