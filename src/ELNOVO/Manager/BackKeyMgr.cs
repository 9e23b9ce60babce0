/*
 * Turns the Escape key (the Android back button) into popup control. With no popup showing it
 * opens the quit popup; while the quit or config popup is up, it plays a button sound and closes
 * that popup. GLOBAL.bTouch acts as a one-shot input latch: it is cleared here and set back by
 * SceneMgr.LoadNewScene, so another press before that does nothing.
 */
using BO.Global;
using Common.Popup;
using UnityEngine;

namespace ELNOVO.Manager
{
    public class BackKeyMgr : MonoBehaviour
    {
        public static BackKeyMgr Inst;
        private void Awake()
        {
            Inst = this;
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Other popup indices fall through the switch, so Escape is ignored while they
                // show.
                if (GLOBAL.bPopupShow)
                {
                    switch (PopupMgr.Inst.curIdx)
                    {
                        case DEFINE.POPUP.POPUP_QUIT:
                            {
                                if (!GLOBAL.bTouch) return;
                                GLOBAL.bTouch = false;

                                SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
                                PopupMgr.Inst.HidePopup(false);
                            }

                            break;
                        case DEFINE.POPUP.POPUP_CONFIG:
                            {
                                if (!GLOBAL.bTouch) return;
                                GLOBAL.bTouch = false;

                                SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
                                PopupMgr.Inst.HidePopup(false);
                            }
                            break;

                    }
                }
                else
                {
                    PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_QUIT);

                }
            }
        }
    }
}
