/*
 * Shows the level-fail popup: it turns on the panel for the current game type, reports a game over
 * to analytics, and fills that panel with progress toward the level's goals. RTM and KGO show two
 * counts taken from their game controllers. TA rebuilds up to four goal slots, loading an icon
 * prefab for each goal and writing "done / total" text, with a check mark once a goal is met.
 * TouchHome returns to the lobby, and TouchRetry restarts the same level with the routing of
 * PopupLevelClear.TouchNext, minus the level increment; both are guarded by GLOBAL.bTouch.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

using BO.Global;
using ELNOVO.Manager;

namespace Common.Popup
{
    public class PopupLevelFail : BasePopup
    {
        /// <summary>
        /// One panel per game type, indexed by the integer value of GLOBAL.gameType.
        /// </summary>
        public GameObject[] gType;

        /// <summary>
        /// RTM labels: index 0 holds the points reached and index 1 the items required.
        /// </summary>
        public Text[] tRtm;
        /// <summary>
        /// KGO labels: index 0 holds the removed enemy count and index 1 the maximum.
        /// </summary>
        public Text[] tKg;

        /// <summary>
        /// Four parallel TA goal-slot arrays: slot container, count text, loaded icon and check
        /// mark share one index.
        /// </summary>
        public GameObject[] _gGoals;
        public GameObject[] _gText;
        public GameObject[] _gImage;
        public GameObject[] _gChk;

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);

            // Only the panel whose index equals the game type is enabled; a game type outside 0 to
            // 2 leaves all three off.
            for (int i = 0; i < 3; ++i)
            {
                if ((int)GLOBAL.gameType == i)
                {
                    gType[i].SetActive(true);
                }
                else
                {
                    gType[i].SetActive(false);
                }
            }

            Debug.Log("GLOBAL.gameType : " + GLOBAL.gameType);
            ELNOVO.Platform.Analytics.Inst.onGameOver((int)GLOBAL.gameType, GLOBAL.iSelectLevel + 1);

            switch (GLOBAL.gameType)
            {
                case DEFINE.GAMETYPE.RTM:
                    tRtm[0].text = Game.GameControl.Instance.currentPoint.ToString();
                    tRtm[1].text = Game.GameControl.Instance._itemsToGet.ToString();
                    break;
                case DEFINE.GAMETYPE.KGO:
                    // Enemies removed so far are enemyMax minus the entities still listed: with a
                    // max of 10 and 3 left, the labels read 7 and 10.
                    tKg[0].text = (Game.Chaser.ChaserGameControl.Inst.enemyMax - Game.Chaser.ChaserGameControl.Inst._enemyEntities.Count).ToString();
                    tKg[1].text = Game.Chaser.ChaserGameControl.Inst.enemyMax.ToString();
                    break;
                case DEFINE.GAMETYPE.TA:
                    Debug.Log("ControlAssistant.main.goGoals.vGoalCount : " + ControlAssistant.main.goGoals.vGoalCount);
                    // A fresh four-slot array replaces whatever was assigned before; it only holds
                    // the icons loaded below.
                    _gImage = new GameObject[4];
                    // All four slots are hidden first, then only the first vGoalCount are shown
                    // again, so vGoalCount must not exceed the length of the slot arrays.
                    for (int i = 0; i < 4; ++i)
                    {
                        _gGoals[i].SetActive(false);
                        _gText[i].SetActive(false);
                    }

                    for(int i = 0; i < ControlAssistant.main.goGoals.vGoalCount; ++i)
                    {
                        int cnt = 0;
                        _gGoals[i].SetActive(true);
                        _gText[i].SetActive(true);
                        
                        // The first vColorCount goals are colored blocks, indexed through
                        // vColorID. Any later goal uses the level's single FieldTarget: Jelly,
                        // SugarDrop or Light.
                        if(i < ControlAssistant.main.goGoals.vColorCount)
                        {
                            _gImage[i] = Util.Utils.LoadPrefabTA("ingame/goals/block_" + FieldAssistant.chipTypes[ControlAssistant.main.goGoals.vColorID[i]]);
                            _gImage[i].transform.parent = _gGoals[i].transform;
                            _gImage[i].transform.localPosition = Vector2.zero;
                            _gImage[i].transform.localScale = new Vector3(1, 1, 1);
                            _gImage[i].name = "goals_" + FieldAssistant.chipTypes[ControlAssistant.main.goGoals.vColorID[i]];
                            // Done count is the level's target minus what the session still needs:
                            // a target of 20 with 5 still needed shows "15 / 20".
                            cnt = LevelProfile.main.countOfEachTargetCount[ControlAssistant.main.goGoals.vColorID[i]] - SessionAssistant.main.countOfEachTargetCount[ControlAssistant.main.goGoals.vColorID[i]];
                            
                            _gText[i].GetComponent<Text>().text = cnt.ToString() + " / " + LevelProfile.main.countOfEachTargetCount[ControlAssistant.main.goGoals.vColorID[i]];

                            // The check mark appears once the done count reaches the target.
                            if(cnt >= LevelProfile.main.countOfEachTargetCount[ControlAssistant.main.goGoals.vColorID[i]])
                            {
                                _gChk[i].SetActive(true);
                            }
                        }
                        else
                        {
                            if(LevelProfile.main.target == FieldTarget.Jelly)
                            {
                                _gImage[i] = Util.Utils.LoadPrefabTA("ingame/goals/tile_pollution");
                                _gImage[i].transform.parent = _gGoals[i].transform;
                                _gImage[i].transform.localPosition = Vector2.zero;
                                _gImage[i].transform.localScale = new Vector3(1, 1, 1);
                                _gImage[i].name = "goals_pollution";
                                // Jelly progress is the total minus the Jelly objects still in the
                                // scene: 12 total with 4 left reads "8 / 12".
                                cnt = ControlAssistant.main.goGoals.JellyTotalCount - FindObjectsOfType(typeof(Jelly)).Length;
                                _gText[i].GetComponent<Text>().text = cnt.ToString() + " / " + ControlAssistant.main.goGoals.JellyTotalCount;

                                if (cnt >= ControlAssistant.main.goGoals.JellyTotalCount)
                                {
                                    _gChk[i].SetActive(true);
                                }
                            }
                            else if(LevelProfile.main.target == FieldTarget.SugarDrop)
                            {
                                _gImage[i] = Util.Utils.LoadPrefabTA("ingame/goals/block_bringDown");
                                _gImage[i].transform.parent = _gGoals[i].transform;
                                _gImage[i].transform.localPosition = new Vector2(0, -8);
                                _gImage[i].transform.localScale = new Vector3(1, 1, 1);
                                _gImage[i].name = "goals_bringDown";
                                // Sugar drops follow the same rule as the color goals: the profile
                                // count minus the session's remaining count.
                                cnt = LevelProfile.main.targetSugarDropsCount - SessionAssistant.main.targetSugarDropsCount;
                                _gText[i].GetComponent<Text>().text = cnt.ToString() + " / " + LevelProfile.main.targetSugarDropsCount;

                                if (cnt >= LevelProfile.main.targetSugarDropsCount)
                                {
                                    _gChk[i].SetActive(true);
                                }
                            }
                            else if (LevelProfile.main.target == FieldTarget.Light)
                            {
                                _gImage[i] = Util.Utils.LoadPrefabTA("ingame/goals/tile_light");
                                _gImage[i].transform.parent = _gGoals[i].transform;
                                _gImage[i].transform.localPosition = new Vector2(0, 4);
                                _gImage[i].transform.localScale = new Vector3(1, 1, 1);
                                _gImage[i].name = "goals_light";
                                // Unlike the other goals, light progress counts the scLight
                                // objects currently present rather than taking a difference.
                                cnt = FindObjectsOfType(typeof(scLight)).Length;
                                _gText[i].GetComponent<Text>().text = cnt.ToString() + " / " + ControlAssistant.main.goGoals.LightTotalCount;

                                if (cnt >= ControlAssistant.main.goGoals.LightTotalCount)
                                {
                                    _gChk[i].SetActive(true);
                                }
                            }
                        }
                    }

                    break;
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

            // Registers the show and hide callbacks; OnHideCallBack puts the popup back in its
            // inactive start state.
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

        public void TouchHome()
        {
            Debug.Log("TouchHome");

            // The guard clears GLOBAL.bTouch on the first tap, so repeated taps are ignored.
            if (!GLOBAL.bTouch)
                return;
            GLOBAL.bTouch = false;

            //버튼 사운드
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

            PopupMgr.Inst.HidePopup(false);

            SceneMgr.Inst.ChangeScene(DEFINE.SCENE.LOBBY);
        }

        public void TouchRetry()
        {
            Debug.Log("TouchRetry");

            if (!GLOBAL.bTouch)
                return;
            GLOBAL.bTouch = false;

            //버튼 사운드
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

            PopupMgr.Inst.HidePopup(false);

            // The level index is not changed, so each game reloads the level that was just failed,
            // for example KGO index 27 goes back to zone 1, level 3.
            switch (GLOBAL.gameType)
            {
                case DEFINE.GAMETYPE.RTM:
                    Game.GameSetupData.Instance.setResource(GLOBAL.iSelectLevel.ToString());
                    SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME1);
                    break;
                case DEFINE.GAMETYPE.KGO:
                    GLOBAL.iSelectLevel2 = (GLOBAL.iSelectLevel % 25) + 1;
                    GLOBAL.iSelectLevelZone2 = GLOBAL.iSelectLevel / 25;
                    SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME2);
                    break;
                case DEFINE.GAMETYPE.TA:
                    TELLAVEL.Global.scGlobal.iSelectLevel = GLOBAL.iSelectLevel + 1;
                    SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME3);
                    break;
            }
        }
    }
}
