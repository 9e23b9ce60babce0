/*
 * Shows the level-clear result after a win and pays its reward. OnShowPopup chooses star, coin and
 * multiplier values by game type and by whether the selected level is being cleared for the first
 * time. It writes those values to three labels, adds them to the GLOBAL totals, reports
 * achievements and analytics, and picks which of the two gBtns to show. TouchHome and TouchNext
 * then leave the popup; both are guarded by GLOBAL.bTouch and may show an interstitial ad once
 * enough plays have been counted. TouchNext also advances GLOBAL.iSelectLevel and loads the scene
 * for the current game type.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

using BO.Global;
using ELNOVO.Manager;

namespace Common.Popup
{
    public class PopupLevelClear : BasePopup
    {

        public Text tStar;
        public Text tCoin;
        public Text tCnt;
        /// <summary>
        /// Reward values set in OnShowPopup: stars are added as they are, coins are paid as iCoin ×
        /// iMulti.
        /// </summary>
        private int iStar;
        private int iCoin;
        private int iMulti;

        /// <summary>
        /// Index 0 is shown only while a later level exists; index 1 is shown only on the last
        /// level of the current game type.
        /// </summary>
        public GameObject[] gBtns;

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);

            Debug.Log("OnShowPopup : " + GLOBAL.gameType);
            Debug.Log("GLOBAL.iSelectLevel : " + GLOBAL.iSelectLevel);
            // Analytics receives the 1-based level number, because GLOBAL.iSelectLevel is 0-based.
            ELNOVO.Platform.Analytics.Inst.onGameClear((int)GLOBAL.gameType, GLOBAL.iSelectLevel + 1);

            switch (GLOBAL.gameType)
            {
                case DEFINE.GAMETYPE.RTM:
                    // GLOBAL.iGameLevel holds one count per game type, and a clear counts as
                    // first-time when that count is not above the selected index. With a count of
                    // 4, clearing index 4 (level 5) is first-time and raises the count to 5, while
                    // replaying index 2 is not first-time.
                    if (GLOBAL.iGameLevel[(int)GLOBAL.gameType] < GLOBAL.iSelectLevel + 1)
                    {
                        // A first RTM clear pays 1 star and 5 × 6 = 30 coins.
                        iStar = 1;
                        iCoin = 5;
                        iMulti = 6;

                        //최초 클리어라면
                        GLOBAL.iGameLevel[(int)GLOBAL.gameType]++;

                        ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.DUCK_CLEAR, 1);
                    }
                    else
                    {
                        // An RTM replay pays no star and 2 × 3 = 6 coins.
                        iStar = 0;
                        iCoin = 2;
                        iMulti = 3;
                    }

                    break;
                case DEFINE.GAMETYPE.KGO:
                    // Same first-clear test as RTM, written with <= on the index instead of < on
                    // index + 1.
                    if (GLOBAL.iGameLevel[(int)GLOBAL.gameType] <= GLOBAL.iSelectLevel)
                    {
                        iStar = 1;
						iCoin = 5;
						// For KGO the multiplier is the chaser game's iMoveCnt on both branches,
						// so only the star and the base coin (5 or 2) depend on a first clear.
						iMulti = Game.Chaser.ChaserGameControl.Inst.iMoveCnt;

						//최초 클리어라면
						GLOBAL.iGameLevel[(int)GLOBAL.gameType]++;

                        ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.KGO_CLEAR, 1);
                    }
                    else
                    {
						iStar = 0;
						iCoin = 2;
						iMulti = Game.Chaser.ChaserGameControl.Inst.iMoveCnt;
					}

                    break;
                case DEFINE.GAMETYPE.TA:
                    if (GLOBAL.iGameLevel[(int)GLOBAL.gameType] <= GLOBAL.iSelectLevel)
                    {
                        iStar = 1;
                        iCoin = 5;
                        // For TA the multiplier is the session's iMoveCount, so a replay with
                        // iMoveCount 3 pays 2 × 3 = 6.
                        iMulti = SessionAssistant.main.iMoveCount;

                        //최초 클리어라면
                        GLOBAL.iGameLevel[(int)GLOBAL.gameType]++;

                        ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.TA_CLEAR, 1);
                    }
                    else
                    {
						iStar = 0;
						iCoin = 2;
						iMulti = SessionAssistant.main.iMoveCount;
					}

                    break;
            }

            Debug.Log("GLOBAL.iGameLevel[(int) DEFINE.GAMETYPE.RTM] : " + GLOBAL.iGameLevel[(int)DEFINE.GAMETYPE.RTM]);

            // The labels show the base coin and the multiplier separately, not their product.
            tStar.text = iStar.ToString();
            tCoin.text = iCoin.ToString();
            tCnt.text = iMulti.ToString();

            GLOBAL.iStar += iStar;
            // Coins are credited as the product, for example 30 for a first RTM clear, and the
            // same product is reported to EARN_MONEY below.
            GLOBAL.iCoin += iCoin * iMulti;

            ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.GOT_STAR, iStar);
            ELNOVO.Manager.AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.EARN_MONEY, iCoin * iMulti);

            // Runs after the GLOBAL star, coin and level counts have been updated.
            DataMgr.Inst.ClearGame();

            // During the tutorial's LEVEL_CLEAR step, the tutorial is activated over this popup;
            // TouchHome advances it.
            if (GLOBAL.bTuto && GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.LEVEL_CLEAR)
            {
                Tuto.TutoMgr.Inst.ActiveTuto();
            }

            // Last-level test: if MAX_LEVEL is 20 for the current type, index 19 hides gBtns[0]
            // and shows gBtns[1], so TouchNext cannot raise the index past the last level from
            // here.
            if (GLOBAL.iSelectLevel >= DEFINE.MAX_LEVEL[(int)GLOBAL.gameType] - 1)
            {
                gBtns[0].SetActive(false);
                gBtns[1].SetActive(true);
            }
            else
            {
                gBtns[0].SetActive(true);
                gBtns[1].SetActive(false);
            }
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

            // Registers the callbacks BasePopup calls around showing and hiding; OnHideCallBack
            // restores the hidden start state.
            ShowDelegate = new OnDelegateShowCallBack(OnShowCallBack);
            HideDelegate = new OnDelegateShowCallBack(OnHideCallBack);

            //초기화
            m_Trans.localPosition = DEFINE.STARTPOS;
            // The popup starts inactive at DEFINE.STARTPOS, the same state OnHideCallBack puts it
            // back into after each hide.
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

        public void TouchHome()
        {
            Debug.Log("TouchHome");

            // The first tap clears GLOBAL.bTouch, so further taps on any guarded button are
            // ignored while it stays false.
            if (!GLOBAL.bTouch)
                return;
            GLOBAL.bTouch = false;

            //버튼 사운드
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

            PopupMgr.Inst.HidePopup(false);

            // The popup is hidden and the lobby scene requested before the ad and tutorial steps
            // below run.
            SceneMgr.Inst.ChangeScene(DEFINE.SCENE.LOBBY);

            //광고
            if (AchievementMgr.Inst.AchievementList[(int)DEFINE.ACHIEVEMENT.PLAY] >= 10)
            {
                // Interstitials are considered only once the PLAY achievement count reaches 10.
                // Then r comes from Util.Utils.RandomRange(0, 100), and the ad shows when r is at
                // most DEFINE.INTERSTITIAL_SHOW_PROBABILITY.
                int r = Util.Utils.RandomRange(0, 100);
                if (r <= DEFINE.INTERSTITIAL_SHOW_PROBABILITY)
                {
                    Platform.AdmobMgr.Inst.showInterstitialAd();
                }
            }

            // Advances the tutorial that OnShowPopup activated at the LEVEL_CLEAR step.
            if (GLOBAL.bTuto && GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.LEVEL_CLEAR)
            {
                Tuto.TutoMgr.Inst.NextTuto();
            }
        }

        public void TouchNext()
        {
            Debug.Log("TouchNext");

            if (!GLOBAL.bTouch)
                return;
            GLOBAL.bTouch = false;

            //버튼 사운드
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

            // Incremented before the popup hides and the scene changes, so each game's setup below
            // reads the new index.
            GLOBAL.iSelectLevel++;


            PopupMgr.Inst.HidePopup(false);

            switch (GLOBAL.gameType)
            {
                case DEFINE.GAMETYPE.RTM:
                    // RTM receives the 0-based index as a string, for example "5" after clearing
                    // index 4.
                    Game.GameSetupData.Instance.setResource(GLOBAL.iSelectLevel.ToString());
                    SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME1);
                    break;
                case DEFINE.GAMETYPE.KGO:
                    // KGO splits the index into 25-level zones: index 27 gives iSelectLevel2 3 in
                    // zone 1.
                    GLOBAL.iSelectLevel2 = (GLOBAL.iSelectLevel % 25) + 1;
                    GLOBAL.iSelectLevelZone2 = GLOBAL.iSelectLevel / 25;
                    SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME2);
                    break;
                case DEFINE.GAMETYPE.TA:
                    // TA keeps its own 1-based level number.
                    TELLAVEL.Global.scGlobal.iSelectLevel = GLOBAL.iSelectLevel + 1;
                    SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME3);
                    break;
            }

            // Same ad rule as TouchHome, applied after the scene change has been requested.
            if (AchievementMgr.Inst.AchievementList[(int)DEFINE.ACHIEVEMENT.PLAY] >= 10)
            {
                int r = Util.Utils.RandomRange(0, 100);
                if (r <= DEFINE.INTERSTITIAL_SHOW_PROBABILITY)
                {
                    Platform.AdmobMgr.Inst.showInterstitialAd();
                }
            }
        }
    }
}
