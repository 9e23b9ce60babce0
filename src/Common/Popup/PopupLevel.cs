/*
 * Shows a paged grid of 25 level buttons for the game named in GLOBAL.gameType. On show, it sets
 * the game's localized title, returns to page 0 and calls SetBtns. SetBtns numbers each button 25
 * * page + slot + 1 and sorts it by the game's maximum level and the player's reached level. The
 * left and right buttons move between pages and rebuild the grid. Close hides the popup, while
 * Back hides it and reopens the game popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using CodeStage.AntiCheat.ObscuredTypes;
using BO.Global;
using ELNOVO.Manager;
using Game;
using SmartLocalization;
namespace Common.Popup
{
    public class PopupLevel : BasePopup
    {
        [SerializeField]
        Text        tTile;

        /// <summary>
        /// Index 0 moves back and index 1 moves forward. SetBtns hides each one at its end of the
        /// page range.
        /// </summary>
        [SerializeField]
        GameObject[]        gBottomBtns; // 0-Left, 1-Right
        [SerializeField]
        PopupLevelBtn[]  Btns;

        /// <summary>
        /// A zero-based page number, kept between 0 and MAX_LEVEL_PAGE for the current game. It is
        /// reset to 0 on every show.
        /// </summary>
        int iPage;

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);

            // A game type with no case here keeps whatever title text was already set.
            switch (GLOBAL.gameType)
            {
                case DEFINE.GAMETYPE.RTM:
                    tTile.text = LanguageManager.Instance.GetTextValue("Popup_Game_RubberDuck");
                    break;
                case DEFINE.GAMETYPE.KGO:
                    tTile.text = LanguageManager.Instance.GetTextValue("Popup_Game_KnightGo");
                    break;
                case DEFINE.GAMETYPE.TA:
                    tTile.text = LanguageManager.Instance.GetTextValue("Popup_Game_Triangles");
                    break;
            }
            Debug.Log("GLOBAL.iGameLevel["+GLOBAL.gameType+"] : " + GLOBAL.iGameLevel[(int)GLOBAL.gameType]);
            iPage = 0;
            SetBtns();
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

            ShowDelegate        = OnShowCallBack;
            HideDelegate        = OnHideCallBack;

            m_Trans.localPosition = DEFINE.STARTPOS;
            this.gameObject.SetActive(false);
        }

        public override void OnSetPopupButton()
        {
            base.OnSetPopupButton();
        }

        #region POPUP_CALLBACK ------------------------------------ 
        private void OnShowCallBack()
        {

        }

        private void OnHideCallBack()
        {
            m_Trans.localPosition = DEFINE.STARTPOS;
            this.gameObject.SetActive(false);
        }

        #endregion

        #region FUNCTION -------------------------------------------
        void SetBtns()
        {
            Debug.Log("SetBtns : " + iPage);
            Debug.Log("GLOBAL.iGameLevel[" + GLOBAL.gameType + "] : " + GLOBAL.iGameLevel[(int)GLOBAL.gameType]);


            // Btns needs at least 25 entries. Each button is turned back on first because SetBtn
            // deactivates hidden buttons, which would otherwise stay off after a page change.
            for (int i = 0; i < 25; i++)
            {
                Btns[i].gameObject.SetActive(true);

                // Example: on page 1, slot index 3 is level 29. If MAX_LEVEL is 40, levels 41 to
                // 50 on that page are hidden. If the reached level is 27, then 27 + 1 = 28, so
                // level 29 is shown but locked. Levels up to one past the reached level are
                // playable.
                if (25 * iPage + (i + 1) > DEFINE.MAX_LEVEL[(int)GLOBAL.gameType])
                {
                    Btns[i].SetBtn(false, 25 * iPage + (i + 1), false);
                }
                else if (25 * iPage + (i + 1) > GLOBAL.iGameLevel[(int)GLOBAL.gameType] + 1)
                {
                    Btns[i].SetBtn(true, 25 * iPage + (i + 1), false);
                }
                else
                {
                    Btns[i].SetBtn(true, 25 * iPage + (i + 1), true);
                }
            }

            if (iPage == 0)
            {
                gBottomBtns[0].SetActive(false);
            }
            else
            {
                gBottomBtns[0].SetActive(true);
            }
            // The right button hides when the page equals MAX_LEVEL_PAGE, so that value is the
            // last zero-based page index.
            if (iPage == DEFINE.MAX_LEVEL_PAGE[(int)GLOBAL.gameType])
            {
                gBottomBtns[1].SetActive(false);
            }
            else
            {
                gBottomBtns[1].SetActive(true);
            }
        }

        #endregion

        #region TOUCH
        public void TouchClose()
        {
            Debug.Log("TouchClose");
            if (!GLOBAL.bTouch)
                return;
            GLOBAL.bTouch = false;

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            PopupMgr.Inst.HidePopup();
        }

        public void TouchBack()
        {
            Debug.Log("TouchBack");
            if (!GLOBAL.bTouch)
                return;
            GLOBAL.bTouch = false;

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            // Hides this popup before asking for the game popup, which steps back one level in the
            // flow.
            PopupMgr.Inst.HidePopup();
            PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_GAME);
        }

        public void TouchLeft()
        {
            Debug.Log("TouchLeft");
            // Paging checks bTouch but does not clear it, so repeated page taps are accepted.
            if (!GLOBAL.bTouch)

                return;
            // At page 0, the page stays put and SetBtns just redraws the same page.
            if (iPage > 0)
            {
                iPage--;
            }

            SetBtns();

        }

        public void TouchRight()
        {
            Debug.Log("TouchRight");
            if (!GLOBAL.bTouch)

                return;

            // At the last page, the page stays put and the grid is redrawn unchanged.
            if (iPage < DEFINE.MAX_LEVEL_PAGE[(int)GLOBAL.gameType])
            {
                iPage++;
            }
            SetBtns();
        }
        #endregion
    }
}
