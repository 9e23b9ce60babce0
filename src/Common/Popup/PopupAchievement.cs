/*
 * Achievement popup built on BasePopup. On show it fills every slot from AchievementMgr, indexing
 * each per-achievement array by slot number, so the slots must be ordered like the achievements.
 * On setup and after each hide it parks itself at DEFINE.STARTPOS and deactivates.
 */
using UnityEngine;
using BO.Global;
using ELNOVO.Manager;
using Common.Lobby;

namespace Common.Popup
{
      public class PopupAchievement : BasePopup
      {
            public PopupAchievementSlot[] slots;

            public PopupAchievement()
            {}

            public override void OnShowPopup(bool callback)
            {
                  // The base behaviour runs first, then every slot is refreshed, so the progress
                  // shown is current each time the popup opens.
                  base.OnShowPopup(callback);
                  for(int i = 0; i < slots.Length; i++)
                  {
                        this.SetSlots(i);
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

                  ShowDelegate = OnShowCallBack;
                  HideDelegate = OnHideCallBack;

                  m_Trans.localPosition = DEFINE.STARTPOS;
                  gameObject.SetActive(false);
            }

            public override void OnSetPopupButton()
            {
                  base.OnSetPopupButton();
            }

            private void OnShowCallBack()
            {}

            private void OnHideCallBack()
            {
                  m_Trans.localPosition = DEFINE.STARTPOS;
                  gameObject.SetActive(false);
            }

            /// <summary>
            /// The achievement's current step sets the reward, ACHIEVEMENT_COIN[step], and the
            /// goal, ACHIEVEMENT_MAX[i, step], and is also passed as the star count: step 2 shows
            /// two stars with goal ACHIEVEMENT_MAX[i, 2].
            /// </summary>
            public void SetSlots(int i)
            {
                  slots[i].SetSlot(
                        AchievementMgr.Inst.AchievementClear[i],
                        DEFINE.ACHIEVEMENT_COIN[AchievementMgr.Inst.AchievementStep[i]],
                        AchievementMgr.Inst.AchievementList[i],
                        DEFINE.ACHIEVEMENT_MAX[i, AchievementMgr.Inst.AchievementStep[i]],
                        AchievementMgr.Inst.AchievementStep[i],
                        i
                       );
            }


            public void TouchClose()
            {
                  Debug.Log("TouchClose");

                  // Taps are ignored unless GLOBAL.bTouch is set; clearing it before hiding stops
                  // further taps from repeating the close until the flag is set true again.
                  if (false == GLOBAL.bTouch)
                  {
                        return;
                  }

                  GLOBAL.bTouch = false;

                  SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

                  PopupMgr.Inst.HidePopup(false);
            }
      }
}
