using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BO.Global;

namespace Common.Popup
{
    /// <summary>
    /// Shows one popup at a time. The popups are the children of the object named "Popup", each
    /// named after its DEFINE.POPUP value (e.g. "POPUP_CONFIG"). GLOBAL.bPopupShow follows the
    /// open popup, and GLOBAL.bTouch, which every Touch handler clears, comes back once a popup
    /// has finished showing or hiding.
    /// </summary>
    public class PopupMgr : MonoBehaviour
    {
        public static PopupMgr Inst = null;

        public DEFINE.POPUP curIdx = DEFINE.POPUP.NONE;

        private Dictionary<string, BasePopup> popups;
        private BasePopup curPopup;

        void Awake()
        {
            Inst = this;
            GLOBAL.bPopupShow = TELLAVEL.Global.scGlobal.bPopupShow = false;

            popups = new Dictionary<string, BasePopup>();
            foreach (Transform child in GameObject.Find("Popup").transform)
            {
                BasePopup popup = child.GetComponent<BasePopup>();
                if (popup != null)
                {
                    popups[child.name] = popup;
                    popup.OnSetPopupData();
                    popup.OnSetPopupButton();
                }
            }
        }

        void Update()
        {
            if (curPopup != null)
                curPopup.OnUpdatePopup();
        }

        /// <summary>
        /// Closes the open popup, if another, and opens _idx; it grows from POPUP_SCALE_MIN unless
        /// _bNow. A scene without that popup ignores the call (and hands the touch back).
        /// </summary>
        public void ShowPopup(DEFINE.POPUP _idx, bool _bNow = false)
        {
            BasePopup popup;
            if (!popups.TryGetValue(_idx.ToString(), out popup))
            {
                GLOBAL.bTouch = true;
                return;
            }

            if (curPopup != null && curPopup != popup)
                curPopup.OnHidePopupNow(true);

            curIdx = _idx;
            curPopup = popup;
            GLOBAL.bPopupShow = TELLAVEL.Global.scGlobal.bPopupShow = true;

            popup.OnShowPopup(true);

            if (_bNow)
            {
                GLOBAL.bTouch = true;
            }
            else
            {
                // Taps wait until the popup has grown.
                GLOBAL.bTouch = false;
                popup.m_Trans.localScale = new Vector3(DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN);
                popup.m_Trans.DOScale(new Vector3(1f, 1f, 1f), DEFINE.POPUP_ANI_TIME);
                StartCoroutine(GiveTouchBack());
            }
        }

        /// <summary>
        /// Closes the open popup at once.
        /// </summary>
        public void HidePopup(bool _bNow = false)
        {
            if (curPopup != null)
            {
                BasePopup popup = curPopup;
                curPopup = null;
                curIdx = DEFINE.POPUP.NONE;
                GLOBAL.bPopupShow = TELLAVEL.Global.scGlobal.bPopupShow = false;

                if (_bNow)
                    popup.OnHidePopupNow(true);
                else
                    popup.OnHidePopup(true);
            }
            GLOBAL.bTouch = true;
        }

        IEnumerator GiveTouchBack()
        {
            yield return new WaitForSeconds(DEFINE.POPUP_ANI_TIME);
            GLOBAL.bTouch = true;
        }
    }
}
