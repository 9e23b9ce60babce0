/*
 * A popup with no content logic: it runs the shared BasePopup lifecycle, starts hidden at
 * DEFINE.STARTPOS, returns there after each hide, and offers a single close button.
 */
using UnityEngine;
using MEC;

using BO.Global;
using ELNOVO.Manager;


namespace Common.Popup
{
    public class PopupNeedcoin : BasePopup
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

        public override void OnSetPopupData()
        {
            base.OnSetPopupData();

            // OnHideCallBack resets the position and deactivates the popup, matching the initial
            // state set below.
            ShowDelegate = new OnDelegateShowCallBack(OnShowCallBack);
            HideDelegate = new OnDelegateShowCallBack(OnHideCallBack);

            //초기화
            m_Trans.localPosition = DEFINE.STARTPOS;
            this.gameObject.SetActive(false);
        }
        public override void OnSetPopupButton()
        {
            base.OnSetPopupButton();

        }
        private void OnShowCallBack()
        {

        }
        private void OnHideCallBack()
        {
            m_Trans.localPosition = DEFINE.STARTPOS;
            this.gameObject.SetActive(false);
        }

        public void TouchClose()
        {
            Debug.Log("TouchClose");

            // The first tap clears GLOBAL.bTouch, so repeated taps do nothing until it is set true
            // again.
            if (!GLOBAL.bTouch)
                return;
            GLOBAL.bTouch = false;

            //버튼 사운드
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

            PopupMgr.Inst.HidePopup(false);

        }
    }
}
