/*
 * Shows one housing slot in one of three states by keeping a single child of slots active and
 * hiding the other two. SetSlot stores the housing type and turns on all three children. When
 * asked for the lock state, it uses GLOBAL progress to decide whether the slot becomes unlocked.
 * It also fills in the unlock level or price texts and sets HousingMgr.Inst.bNoti when an action
 * is available. The final state's enum value is used directly as the index of the child to keep.
 * The touch handlers pass the stored housingType to HousingMgr to create or level up an object,
 * and some taps advance the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using BO.Global;
using Common.Lobby;
using ELNOVO.Manager;
using Common.Tuto;

namespace Common.Popup
{
    public class PopupHousingSlot : MonoBehaviour {

        public DEFINE.HOUSING_TYPE  housingType;
        public DEFINE.SLOT_TYPE     slotType;
        public GameObject[]         slots;                  // 0-언락, 1-Normal, 2-lock

        public Text                 tUnlockLv;              // [0]

        public GameObject           gLvBtn;                 // [1]
        public Text[]               tCoin;                  // [1]

        public GameObject           gLvupBtn;               // [2]
        public Text[]               tLvupCoin;              // [2]

        public void SetSlot (DEFINE.HOUSING_TYPE _housingType, DEFINE.SLOT_TYPE _slotType)
        {
            housingType = _housingType;
            slotType    = _slotType;

            // Turning on all three children first lets the closing loop hide everything except the
            // chosen one, whatever state the slot was left in.
            for(int i=0 ; i < 3 ; i++)
            {
                slots[i].SetActive(true);
            }

            switch (_slotType)
            {
                case DEFINE.SLOT_TYPE.SLOT_LOCK:
                    #region LOCK CHECK
                    switch (_housingType)
                    {
                        case DEFINE.HOUSING_TYPE.HOUSING_ROOM:
                            // The star count is compared against a threshold indexed by
                            // iHousingLevel. If that entry is 10, an iStar of 12 unlocks the slot
                            // and sets bNoti. An iStar of 7 keeps it locked and shows "10".
                            // iHousingLevel must be a valid index into the table.
                            if(GLOBAL.iStar >= DEFINE.ROOM_UNLOCK_LEVEL[GLOBAL.iHousingLevel])
                            {
                                slotType  = DEFINE.SLOT_TYPE.SLOT_UNLOCK;

                                HousingMgr.Inst.bNoti = true;
                            }
                            else
                            {
                                tUnlockLv.text = DEFINE.ROOM_UNLOCK_LEVEL[GLOBAL.iHousingLevel].ToString();
                            }

                            break;

                        case DEFINE.HOUSING_TYPE.HOUSING_PET:
                            // A pet can be unlocked while the housing level is above the pet
                            // level. With housing 3 and pet 2, the slot unlocks and PET_PRICE[2]
                            // is written to both coin texts. Equal levels keep it locked.
                            if(GLOBAL.iHousingLevel > GLOBAL.iPetLevel)
                            {
                                slotType  = DEFINE.SLOT_TYPE.SLOT_UNLOCK;

                                tCoin[0].text = DEFINE.PET_PRICE[GLOBAL.iPetLevel].ToString();
                                tCoin[1].text = DEFINE.PET_PRICE[GLOBAL.iPetLevel].ToString();

                                // gLvBtn is shown and bNoti is raised only when coins cover the
                                // price. An unlocked slot the player cannot afford shows the price
                                // with no button.
                                if (GLOBAL.iCoin >= DEFINE.PET_PRICE[GLOBAL.iPetLevel])
                                {
                                    gLvBtn.SetActive(true);

                                    HousingMgr.Inst.bNoti = true;
                                }
                                else
                                {
                                    gLvBtn.SetActive(false);
                                }
                            }
                            else
                            {
                                // Setting the lock state again keeps slotType equal to the
                                // requested state for the final child selection.
                                slotType  = DEFINE.SLOT_TYPE.SLOT_LOCK;
                            }
                            break;

                        case DEFINE.HOUSING_TYPE.HOUSING_FURNITURE:
                            // Uses the same rule as pets, but reads iFurnutureLevel and
                            // FURNITURE_PRICE.
                            if(GLOBAL.iHousingLevel > GLOBAL.iFurnutureLevel)
                            {
                                slotType  = DEFINE.SLOT_TYPE.SLOT_UNLOCK;

                                tCoin[0].text = DEFINE.FURNITURE_PRICE[GLOBAL.iFurnutureLevel].ToString();
                                tCoin[1].text = DEFINE.FURNITURE_PRICE[GLOBAL.iFurnutureLevel].ToString();

                                if (GLOBAL.iCoin >= DEFINE.FURNITURE_PRICE[GLOBAL.iFurnutureLevel])
                                {
                                    gLvBtn.SetActive(true);

                                    HousingMgr.Inst.bNoti = true;
                                }
                                else
                                {
                                    gLvBtn.SetActive(false);
                                }
                            }
                            else
                            {
                                slotType  = DEFINE.SLOT_TYPE.SLOT_LOCK;
                            }
                            break;
                    }
                    #endregion

                    break;

                // The normal state changes nothing here, so only the child whose index matches its
                // enum value stays active.
                case DEFINE.SLOT_TYPE.SLOT_NORMAL:
                    #region NORMAL CHECK

                    switch (_housingType)
                    {
                        case DEFINE.HOUSING_TYPE.HOUSING_ROOM:
                            break;

                        case DEFINE.HOUSING_TYPE.HOUSING_PET:
                            break;

                        case DEFINE.HOUSING_TYPE.HOUSING_FURNITURE:
                            break;
                    }
                    #endregion
                    break;
            }

            // If slotType casts to 2, children 0 and 1 are hidden and child 2 stays. The order of
            // slots must therefore match the SLOT_TYPE numbering.
            for (int i = 0; i < 3; i++)
            {
                if (i != (int)slotType)
                {
                    slots[i].SetActive(false);
                }
            }
        }

        #region TOUCH
        public void TouchActive()
        {
            Debug.Log("TouchActive");
            if (!GLOBAL.bTouch)
                return;
            // Clearing bTouch here blocks further taps until input is enabled again somewhere
            // else.
            GLOBAL.bTouch = false;

            HousingMgr.Inst.MakeObj(housingType, false);

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

            // The second check reads iTutoIdx again after any NextTuto call made by the first
            // check.
            if(GLOBAL.bTuto)
            {
                if (GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.HOUSING_ROOM && housingType == DEFINE.HOUSING_TYPE.HOUSING_ROOM)
                {
                    TutoMgr.Inst.NextTuto();
                }

                if (GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.ROOM_PET && housingType == DEFINE.HOUSING_TYPE.HOUSING_PET)
                {
                    TutoMgr.Inst.NextTuto();
                }
            }

        }

        public void TouchLevelup()
        {
            Debug.Log("TouchLevelup");
            if (!GLOBAL.bTouch)
                return;

            // Unlike TouchActive, this leaves GLOBAL.bTouch set, so later taps are still accepted.
            HousingMgr.Inst.LvupObj(housingType);

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);

        }
        #endregion
    }
}
