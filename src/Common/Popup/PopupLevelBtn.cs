/*
 * One level button in the level grid. SetBtn stores whether the button is visible, whether it is
 * playable and its 1-based level. It colors the button by the playable flag and deactivates it
 * when hidden. Tapping a visible, playable button hides the popup, stores the zero-based level in
 * GLOBAL.iSelectLevel and loads the scene for the current game, converting the level into the form
 * that game uses.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using ELNOVO.Manager;
using BO.Global;
using Common.Tuto;
using Game;

namespace Common.Popup
{
    public class PopupLevelBtn : MonoBehaviour {

        [SerializeField]
        Text            tLevel;
        [SerializeField]
        Image[]         img; // 0-front, 1-Shadow
        bool            bShow;
        bool            bClear;
        int             iLv;

        public void SetBtn(bool _bShow, int _iLv, bool _bClear)
        {
            bClear = _bClear;
            bShow = _bShow;

            iLv = _iLv;
            tLevel.text = iLv.ToString();

            // Playable levels use the set-1 colors, and locked levels use set 0.
            if(bClear)
            {
                img[0].color = DEFINE.BTN_COLOR_FRONT_1;
                img[1].color = DEFINE.BTN_COLOR_SHADOW_1;
            }
            else
            {
                img[0].color = DEFINE.BTN_COLOR_FRONT_0;
                img[1].color = DEFINE.BTN_COLOR_SHADOW_0;
            }

            // The button never reactivates itself here; the caller must turn it on before a level
            // can be shown.
            if (!_bShow)
            {
                this.gameObject.SetActive(false);
            }
        }

        #region TOUCH
        public void TouchGameStart()
        {
            Debug.Log("TouchGameTest");
            // Taps on locked or hidden buttons are ignored without changing bTouch.
            if (!GLOBAL.bTouch || !bClear || !bShow)
                return;

            GLOBAL.bTouch = false;

            if (GLOBAL.bTuto && GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.ROOM_LEVEL)
            {
                TutoMgr.Inst.NextTuto();
            }

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

            PopupMgr.Inst.HidePopup();

            // 선택된 레벨 알림
            GLOBAL.iSelectLevel = iLv - 1;

            // Example: button 30 stores iSelectLevel 29.
            switch (GLOBAL.gameType)
            {
                // Passes the zero-based level as text to GameSetupData before loading GAME1.
                case DEFINE.GAMETYPE.RTM:
                    //rubberduck
                    GameSetupData.Instance.setResource(GLOBAL.iSelectLevel.ToString());
                    SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME1);
                    break;

                // Splits the level into a 25-level zone and a 1-based position inside it. Button
                // 30 gives 29 % 25 + 1 = 5 and 29 / 25 = 1.
                case DEFINE.GAMETYPE.KGO:
                    //knightgo
                    GLOBAL.iSelectLevel2 = GLOBAL.iSelectLevel % 25+1;
                    GLOBAL.iSelectLevelZone2 = GLOBAL.iSelectLevel / 25;
                    SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME2);
                    break;

                case DEFINE.GAMETYPE.TA:
                    
                    // Converts back to the 1-based level, wrapped as an ObscuredInt, so button 30
                    // stores 30.
                    TELLAVEL.Global.scGlobal.iSelectLevel = (ObscuredInt)(GLOBAL.iSelectLevel + 1);
                    SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME3);
                    break;
            }
        }
        #endregion
    }
}
