/*
 * Runs a housing popup with three tabs, in the order room, pet and furniture, and shows one tab at
 * a time. Showing the popup opens tab 0. Each tab button calls SetView, which turns on only that
 * tab's view and button objects and then has SetSlot refresh the tab. SetSlot asks the tab's first
 * slot to re-check its lock state, then shows only the placed objects whose indices appear in the
 * matching GLOBAL index collection. Setup and the hide callback both move the popup to
 * DEFINE.STARTPOS and deactivate it, so it stays hidden until the popup manager shows it again.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using CodeStage.AntiCheat.ObscuredTypes;
using BO.Global;
using ELNOVO.Manager;
using Game;
using System;
using UnityEngine.UI;
using Common.Tuto;
using Common.Lobby;

namespace Common.Popup
{
    public class PopupHousing : BasePopup
    {
        /// <summary>
        /// gView and gBtns are indexed in parallel by tab, and SetView reads indices 0 to 2, so
        /// each array needs at least three entries.
        /// </summary>
        public GameObject[]     gView;
        public GameObject[]     gBtns;

        /// <summary>
        /// SetSlot refreshes only element 0 of each slot array, and it always asks that element for
        /// the lock state.
        /// </summary>
        public PopupHousingSlot[]   gRoomSlot;
        public PopupHousingSlot[]   gPetSlot;
        public PopupHousingSlot[]   gFurnitureSlot;

        /// <summary>
        /// An element's array index is matched against the GLOBAL index collections, so element
        /// order must follow those stored indices.
        /// </summary>
        public GameObject[]     gRooms;
        public GameObject[]     gPets;
        public GameObject[]     gFurnitures;

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);
            // Resetting to tab 0 on every show re-checks the room slot each time the popup opens,
            // even if another tab was open before.
            SetView(0);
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

            // Parks the popup at its off-screen start position and hides it until it is first
            // shown.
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
        void SetView(int _idx)
        {
            // The loop count is fixed at 3, whatever the array lengths. An _idx outside 0 to 2
            // hides every view and button.
            for(int i=0 ; i<3 ; i++)
            {
                if(i == _idx)
                {
                    gView[i].SetActive(true);
                    gBtns[i].SetActive(true);
                }
                else
                {
                    gView[i].SetActive(false);
                    gBtns[i].SetActive(false);
                }
            }

            // The tab index is cast straight to HOUSING_TYPE, so tab order must match that enum's
            // numbering. A value with no case in SetSlot refreshes nothing.
            SetSlot((DEFINE.HOUSING_TYPE)_idx);
        }

        void SetSlot(DEFINE.HOUSING_TYPE _type)
        {
            switch (_type)
            {
                case DEFINE.HOUSING_TYPE.HOUSING_ROOM:
                    // The slot is always asked for SLOT_LOCK, and it decides for itself whether to
                    // switch to the unlocked state.
                    gRoomSlot[0].SetSlot(DEFINE.HOUSING_TYPE.HOUSING_ROOM, DEFINE.SLOT_TYPE.SLOT_LOCK);
                    for (int i = 0; i < gRooms.Length; i++)
                    {
                        // Objects whose index is in GLOBAL.iRoomIdx are shown, the others hidden.
                        gRooms[i].SetActive(GLOBAL.iRoomIdx.Contains(i));
                    }
                    break;
                case DEFINE.HOUSING_TYPE.HOUSING_PET:
                    gPetSlot[0].SetSlot(DEFINE.HOUSING_TYPE.HOUSING_PET, DEFINE.SLOT_TYPE.SLOT_LOCK);
                    for (int i = 0; i < gPets.Length; i++)
                    {
                        gPets[i].SetActive(GLOBAL.iPetIdx.Contains(i));
                    }
                    break;
                case DEFINE.HOUSING_TYPE.HOUSING_FURNITURE:
                    gFurnitureSlot[0].SetSlot(DEFINE.HOUSING_TYPE.HOUSING_FURNITURE, DEFINE.SLOT_TYPE.SLOT_LOCK);
                    for (int i = 0; i < gFurnitures.Length; i++)
                    {
                        gFurnitures[i].SetActive(GLOBAL.iFurnitureIdx.Contains(i));
                    }
                    break;
            }
        }
        #endregion

        #region TOUCH
        public void TouchClose()
        {
            Debug.Log("TouchClose");
            // Every handler here checks GLOBAL.bTouch, but only TouchClose clears it. Tab switches
            // leave input enabled so the user can keep changing tabs.
            if (!GLOBAL.bTouch)
                return;
            GLOBAL.bTouch = false;

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            PopupMgr.Inst.HidePopup();
        }

        public void TouchRoom()
        {
            Debug.Log("TouchRoom");
            if (!GLOBAL.bTouch)
                return;

            SetView(0);
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
        }

        public void TouchPet()
        {
            Debug.Log("TouchPet");
            if (!GLOBAL.bTouch)
                return;

            SetView(1);

            // The tutorial advances only when its current step is HOUSING_PET. This runs after
            // SetView, so the pet tab is already visible when the next step starts.
            if (GLOBAL.bTuto && GLOBAL.iTutoIdx == (int)GLOBAL.TUTO.HOUSING_PET)
            {
                TutoMgr.Inst.NextTuto();
            }

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
        }

        public void TouchFuniture()
        {
            Debug.Log("TouchFuniture");
            if (!GLOBAL.bTouch)
                return;

            SetView(2);
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
        }

        #endregion
    }
}
