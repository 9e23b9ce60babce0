/*
 * Runs the lobby's top bar. It shows coin and star counts from GLOBAL, plays the coin pickup
 * effect, toggles the achievement badge, and turns button taps into popups, an external page or a
 * share. Every touch handler returns early while GLOBAL.bPopupShow is set, so the buttons do
 * nothing while a popup is open. Other code, such as HousingMgr after a purchase, reaches it
 * through Inst and calls SetCoin to refresh the display.
 */
using UnityEngine;
using BO.Global;
using Common.Popup;
using System.Collections;
using UnityEngine.UI;
using ELNOVO.Manager;

namespace Common.Lobby
{
      public class LobbyMgr : MonoBehaviour
      {
            public static LobbyMgr Inst;
            
            public Text tStar;
            public Text tCoin;

            public GameObject coinEff;
            public GameObject gShareTooltip;

            public GameObject gAchievementNoti;
            
            /// <summary>
            /// Awake reads AchievementMgr.Inst, so that manager's instance must already be set when
            /// the lobby wakes.
            /// </summary>
            private void Awake()
            {
                  Inst = this;
                  SetCoin();
                  SetStar();
                  SetAchievementNoti(AchievementMgr.Inst.bNoti);
            }

            /// <summary>
            /// The texts only mirror GLOBAL, so callers must invoke SetCoin or SetStar after
            /// changing iCoin or iStar.
            /// </summary>
            public void SetCoin()
            {
                  tCoin.text = BO.Global.GLOBAL.iCoin.ToString();
            }

            public void SetStar()
            {
                  tStar.text = BO.Global.GLOBAL.iStar.ToString();
            }

            /// <summary>
            /// Shows the coin effect and plays its sound and animation, and StartCoinEff hides it
            /// two seconds later. A second call within that time starts another timer, and the
            /// earlier timer still hides the effect at its own two-second mark.
            /// </summary>
            public void CoinEff()
            {
                  coinEff.SetActive(true);
                  SoundMgr.Inst.PlaySFX(SOUND.SFX_COIN);
                  coinEff.GetComponent<Animator>().Play("Eff_Coin");
                  StartCoroutine("StartCoinEff");
            }

            private IEnumerator StartCoinEff()
            {
                  yield return new WaitForSeconds(2f);
                  coinEff.SetActive(false);
            }

            public void SetAchievementNoti(bool bActive)
            {
                  // Whichever branch runs, the last line leaves the badge active exactly when
                  // bActive is true.
                  if(bActive)
                  {
                        gAchievementNoti.SetActive(true);
                        
                  }
                  else
                  {
                        if(gAchievementNoti.active)
                        {
                              gAchievementNoti.SetActive(false);
                        }
                        
                  }
                  gAchievementNoti.SetActive(bActive);
            }

            // 현재 Lobby Ui 상단 우측에 있는 Button OnClickListener를 등록하여, 해당 Button을 Touch 했을 경우, Callback 받음.
            public void TouchShop()
            {
                  Debug.Log("TouchShop");
                  if (GLOBAL.bPopupShow)
                  {
                        return;
                  }

                  Debug.Log("TouchShop 2");
                  PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_SHOP, false);
            }

            public void TouchLike()
            {
                  Debug.Log("TouchLike");
                  if (GLOBAL.bPopupShow)
                  {
                        return;
                  }

                  // Opens the address held in URLs.FACEBOOK through Application.OpenURL; no popup
                  // is involved.
                  Application.OpenURL(URLs.FACEBOOK);
                  
            }

            public void TouchAchive()
            {
                  Debug.Log("TouchAchive");
                  if (GLOBAL.bPopupShow)
                  {
                        return;
                  }

                  PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_ACHIEVEMENT, false);
            }

            public void TouchConfig()
            {
                  Debug.Log("TouchConfig");
                  if (GLOBAL.bPopupShow)
                  {
                        return;
                  }

                  PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_CONFIG, false);
            }

            public void TouchHousing()
            {
                  Debug.Log("TouchHousing");
                  if (GLOBAL.bPopupShow)
                  {
                        return;
                  }

                  // During the tutorial, the step advances only at one of the two housing-button
                  // steps, and it advances before the popup is shown; at other steps the tap still
                  // opens the popup.
                  if(GLOBAL.bTuto)
                  {
                        if(GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.HOUSING_BTN || GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.HOUSING_BTN2)
                        {
                              Tuto.TutoMgr.Inst.NextTuto();
                        }
                  }
                  PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_HOUSING, false);
            }

            public void TouchGame()
            {
                  Debug.Log("TouchGame");
                  if (GLOBAL.bPopupShow)
                  {
                        return;
                  }

                  // Same tutorial rule as TouchHousing, for the game-button step.
                  if(GLOBAL.bTuto)
                  {
                        if(GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.GAME_BTN)
                        {
                              Tuto.TutoMgr.Inst.NextTuto();
                        }
                  }
                  PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_GAME, false);
            }

            public void TouchShareOnOff()
            {
                  Debug.Log("TouchShare");
                  if (GLOBAL.bPopupShow)
                  {
                        return;
                  }

                  // Toggles the share tooltip based on its own active flag, not that of its
                  // parents.
                  gShareTooltip.SetActive(!gShareTooltip.activeSelf);
            }

            public void TouchShare(int _iIdx)
            {
                  Debug.Log("TouchShare");
                  if (GLOBAL.bPopupShow)
                  {
                        return;
                  }

                  // Shares with _iIdx, and then TouchShareOnOff closes the share tooltip.
                  ELNOVO.Platform.SocialMgr.Inst.Share(_iIdx);
                  TouchShareOnOff();
            }
      }
}
