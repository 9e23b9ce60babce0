/*
 * Shows the level-start popup: the 1-based level number, the goal panel for the current game type
 * and, for TA, the goal icons with their counts. It closes itself after 1.5 seconds. Each showing
 * adds one play to the PLAY achievement and reports a game start to analytics. The TA goal layout
 * follows the same rules as PopupLevelFail, with icons at scale 1.5 and no check marks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MEC;

using BO.Global;
using ELNOVO.Manager;

namespace Common.Popup
{
    public class PopupLevelStart : BasePopup
    {
        [SerializeField]
        private Text tLevel;

        public GameObject[] gType;

        public Text tRtm;
        public Text tKg;

        /// <summary>
        /// Three parallel TA goal-slot arrays: slot container, count text and loaded icon share one
        /// index.
        /// </summary>
        public GameObject[] _gGoals;
        public GameObject[] _gText;
        public GameObject[] _gImage;

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);

            // Index 4 is displayed as "Level 5".
            tLevel.text = "Level " + (GLOBAL.iSelectLevel + 1).ToString();
            // Starts a MEC coroutine that calls TouchClose after 1.5 seconds, so the popup closes
            // without a tap.
            Timing.RunCoroutine(Close());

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

            //★게임 플레이 횟수
            AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.PLAY, 1);

            ELNOVO.Platform.Analytics.Inst.onGameStart((int)GLOBAL.gameType, GLOBAL.iSelectLevel + 1);

            Debug.Log("GLOBAL.gameType : " + GLOBAL.gameType);
            switch (GLOBAL.gameType)
            {
                case DEFINE.GAMETYPE.RTM:
                    // RTM shows only the number of items to collect.
                    tRtm.text = Game.GameControl.Instance._itemsToGet.ToString();
                    break;
                case DEFINE.GAMETYPE.KGO:
                    // KGO shows how many enemies are listed at the start.
                    tKg.text = Game.Chaser.ChaserGameControl.Inst._enemyEntities.Count.ToString();
                    break;
                case DEFINE.GAMETYPE.TA:
                    Debug.Log("ControlAssistant.main.goGoals.vGoalCount : " + ControlAssistant.main.goGoals.vGoalCount);
                    // A fresh four-slot array; all four slots are hidden, then the first
                    // vGoalCount are shown, which must not exceed four.
                    _gImage = new GameObject[4];
                    for(int i = 0; i < 4; ++i)
                    {
                        _gGoals[i].SetActive(false);
                        _gText[i].SetActive(false);
                    }

                    for (int i = 0; i < ControlAssistant.main.goGoals.vGoalCount; ++i)
                    {
                        int cnt = 0;
                        _gGoals[i].SetActive(true);
                        _gText[i].SetActive(true);

                        // The first vColorCount goals are colored blocks; later ones depend on
                        // LevelProfile.main.target.
                        if (i < ControlAssistant.main.goGoals.vColorCount)
                        {
                            _gImage[i] = Util.Utils.LoadPrefabTA("ingame/goals/block_" + FieldAssistant.chipTypes[ControlAssistant.main.goGoals.vColorID[i]]);
                            _gImage[i].transform.parent = _gGoals[i].transform;
                            _gImage[i].transform.localPosition = Vector2.zero;
                            _gImage[i].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                            _gImage[i].name = "goals_" + FieldAssistant.chipTypes[ControlAssistant.main.goGoals.vColorID[i]];
                            // At the start this is normally 0 unless the session count already
                            // differs from the profile: target 20 with 20 needed reads "0 / 20".
                            cnt = LevelProfile.main.countOfEachTargetCount[ControlAssistant.main.goGoals.vColorID[i]] - SessionAssistant.main.countOfEachTargetCount[ControlAssistant.main.goGoals.vColorID[i]];

                            _gText[i].GetComponent<Text>().text = cnt.ToString() + " / " + LevelProfile.main.countOfEachTargetCount[ControlAssistant.main.goGoals.vColorID[i]].ToString();
                        }
                        else
                        {
                            if (LevelProfile.main.target == FieldTarget.Jelly)
                            {
                                _gImage[i] = Util.Utils.LoadPrefabTA("ingame/goals/tile_pollution");
                                _gImage[i].transform.parent = _gGoals[i].transform;
                                _gImage[i].transform.localPosition = Vector2.zero;
                                _gImage[i].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                                _gImage[i].name = "goals_pollution";
                                cnt = ControlAssistant.main.goGoals.JellyTotalCount - FindObjectsOfType(typeof(Jelly)).Length;
                                _gText[i].GetComponent<Text>().text = cnt.ToString() + " / " + ControlAssistant.main.goGoals.JellyTotalCount;
                            }
                            else if (LevelProfile.main.target == FieldTarget.SugarDrop)
                            {
                                _gImage[i] = Util.Utils.LoadPrefabTA("ingame/goals/block_bringDown");
                                _gImage[i].transform.parent = _gGoals[i].transform;
                                _gImage[i].transform.localPosition = new Vector2(0, -8);
                                _gImage[i].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                                _gImage[i].name = "goals_bringDown";
                                cnt = LevelProfile.main.targetSugarDropsCount - SessionAssistant.main.targetSugarDropsCount;
                                _gText[i].GetComponent<Text>().text = cnt.ToString() + " / " + LevelProfile.main.targetSugarDropsCount;
                            }
                            else if (LevelProfile.main.target == FieldTarget.Light)
                            {
                                _gImage[i] = Util.Utils.LoadPrefabTA("ingame/goals/tile_light");
                                _gImage[i].transform.parent = _gGoals[i].transform;
                                _gImage[i].transform.localPosition = new Vector2(0, 4);
                                _gImage[i].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                                _gImage[i].name = "goals_light";
                                // Light counts scLight objects present now, not a difference as
                                // for the other goals.
                                cnt = FindObjectsOfType(typeof(scLight)).Length;
                                _gText[i].GetComponent<Text>().text = cnt.ToString() + " / " + ControlAssistant.main.goGoals.LightTotalCount;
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

            // If GLOBAL.bTouch is already false when the 1.5-second timer fires, the automatic
            // close returns without hiding the popup.
            if (!GLOBAL.bTouch)
                return;
            GLOBAL.bTouch = false;

            //버튼 사운드
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

            PopupMgr.Inst.HidePopup(false);
        }

        /// <summary>
        /// Waits 1.5 seconds on MEC's Timing clock, then goes through the same guarded close as a
        /// tap.
        /// </summary>
        IEnumerator<float> Close()
        {
            yield return Timing.WaitForSeconds(1.5f);
            TouchClose();
        }
    }
}
