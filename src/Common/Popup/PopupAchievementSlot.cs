/*
 * One row of the achievement popup: SetSlot draws stars, a progress text and bar, and either a
 * progress button or a reward button from values the popup passes in, and TouchGetReward claims
 * the reward and has the popup redraw this row.
 */
using BO.Global;
using ELNOVO.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace Common.Popup
{
      public class PopupAchievementSlot : MonoBehaviour
      {
            public GameObject[] gStar;
            public GameObject[] gBtns;

            public Text tInfo;
            public Text tRewardText;

            public Image imgProgress;

            /// <summary>
            /// Slot index, which also serves as the achievement id passed to ClearAchievement.
            /// </summary>
            private int type;
            private int iStar;
            
            public PopupAchievementSlot()
            {}

            public void SetSlot(bool state, int reward, int count, int goal, int star, int _type)
            {
                  type = _type;
                  iStar = star;

                  // Shows the first star entries out of five, so gStar needs at least five
                  // objects; star 3 lights indexes 0 to 2.
                  for(int i = 0; i < 5; i++)
                  {
                        if(i < star)
                        {
                              gStar[i].SetActive(true);
                        }
                        else
                        {
                              gStar[i].SetActive(false);
                        }
                  }

                  // Five stars is the final step: the text reads clear, both buttons hide and the
                  // bar is full, whatever state says.
                  if(star == 5)
                  {
                        tInfo.text = "clear";

                        gBtns[0].SetActive(false);
                        gBtns[1].SetActive(false);

                        imgProgress.fillAmount = 1f;
                  }
                  else
                  {
                        tInfo.text = count + "/" + goal;
                        // When state is true, gBtns[1] shows with the reward amount and the bar is
                        // full; otherwise gBtns[0] shows and the bar tracks count over goal.
                        if(state)
                        {
                              gBtns[0].SetActive(false);
                              gBtns[1].SetActive(true);
                              tRewardText.text = reward.ToString();

                              imgProgress.fillAmount = 1f;
                        }
                        else
                        {
                              gBtns[0].SetActive(true);
                              gBtns[1].SetActive(false);

                              // Progress fraction, so 3 of 10 fills 0.3. A goal of 0 gives a
                              // non-finite value.
                              imgProgress.fillAmount = ((float)count / (float)goal);
                        }
                  }
            }

            public void TouchGetReward()
            {
                  Debug.Log("TouchClose");

                  if (false == GLOBAL.bTouch)
                  {
                        return;
                  }
                  // type is the slot index cast to DEFINE.ACHIEVEMENT, so the enum values must
                  // line up with slot order; unlike TouchClose, this handler checks bTouch but
                  // does not clear it.
                  AchievementMgr.Inst.ClearAchievement((DEFINE.ACHIEVEMENT)type);

                  // Finds the active GameObject named Popup and refreshes only this slot from
                  // AchievementMgr, so an object with that exact name must hold an active
                  // PopupAchievement among its children.
                  GameObject.Find("Popup").GetComponentInChildren<PopupAchievement>().SetSlots(type);
            }
      }
}
