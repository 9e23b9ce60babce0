/*
 * Builds and drives the lobby's housing scene. On wake it instantiates rooms, pets and furniture
 * from the counts and prefab indices stored in GLOBAL, all under one container, gRoom, with each
 * pet and each piece of furniture parented to the room that has the same index. EasyTouch swipe
 * and pinch handlers pan and zoom that container while the component is enabled. MakeRoom, MakeCha
 * and MakeFuniture, reached through MakeObj, add or replace the newest item and keep GLOBAL
 * counts, levels and index arrays in step with the lists. They then save and open the get-item
 * popup, and CheckNoti recomputes the housing badge after setup and after every MakeObj call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BO.Global;
using Util;
using ELNOVO.Manager;
using HedgehogTeam.EasyTouch;
 
namespace Common.Lobby
{
      public class HousingMgr : MonoBehaviour
      {
            /// <summary>
            /// Singleton handle set in Awake; other code reaches this manager through it, and the
            /// last instance to wake overwrites it.
            /// </summary>
            public static HousingMgr Inst;

            /// <summary>
            /// Container for every room; swipes move it, pinches scale it, and each Make method
            /// resets its scale to 1.
            /// </summary>
            public GameObject gRoom;
            public Camera camera;

            /// <summary>
            /// Each list runs parallel to its GLOBAL index array: entry i is the object loaded from
            /// slot i, and the pet and furniture at position i hang under RoomList[i].
            /// </summary>
            public List<GameObject> RoomList;
            public List<GameObject> ChaList;
            public List<GameObject> FunitureList;

            /// <summary>
            /// World-space touch point from the previous swipe event, so each swipe step moves
            /// gRoom by the finger's movement since the last event.
            /// </summary>
            private Vector3 lastTouchPosition;
            private int fingerIndex;

            private bool bMin;
 
            public bool bNoti;
            public GameObject gHousingNoti;
 
            /// <summary>
            /// Init runs here rather than in Start, so the scene is populated before any Start
            /// runs; gHousingNoti must already be assigned because Init ends with CheckNoti.
            /// </summary>
            private void Awake()
            {
                  Inst = this;
                  bNoti = false;
                  this.Init();
            }

            private void Init()
            {
                  RoomList = new List<GameObject>();
                  ChaList = new List<GameObject>();
                  FunitureList = new List<GameObject>();
                  Debug.Log("GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_ROOM] : " + GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_ROOM]);
                  // GLOBAL.iHousingHave holds one owned count per HOUSING_TYPE, and the first that
                  // many entries of iRoomIdx are the prefab indices to load; a count of 0 builds
                  // no rooms.
                  for (int i = 0; i < GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_ROOM]; i++)
                  {
                        RoomList.Add(Utils.LoadHousingPrefab(DEFINE.HOUSING_TYPE.HOUSING_ROOM, GLOBAL.iRoomIdx[i]));
                        // Rooms go under gRoom so that panning and zooming the container moves
                        // them all; slot i takes position DEFINE.ROOM_POSITION[i].
                        RoomList[i].transform.parent = this.gRoom.transform;
                        RoomList[i].transform.localPosition = GetRoomPosition(i);
                  }
                  Debug.Log("GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_PET] : " + GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_PET]);
                  for (int i = 0; i < GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_PET]; i++)
                  {
                        ChaList.Add(Utils.LoadHousingPrefab(DEFINE.HOUSING_TYPE.HOUSING_PET, GLOBAL.iPetIdx[i]));
                        // Pet i is parented to room i, so the owned pet count must not exceed the
                        // room count or RoomList[i] is out of range. The local position is fixed
                        // in room space, so every pet sits at the same spot in its own room.
                        ChaList[i].transform.parent = RoomList[i].transform;
                        ChaList[i].transform.localPosition = new Vector3(-11f, 2f, -4f);
                        ChaList[i].transform.rotation = new Quaternion(0, 0, 0, 0);
                  }
                  Debug.Log("GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_FURNITURE] : " + GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_FURNITURE]);
                  for (int i = 0; i < GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_FURNITURE]; i++)
                  {
                        FunitureList.Add(Utils.LoadHousingPrefab(DEFINE.HOUSING_TYPE.HOUSING_FURNITURE, GLOBAL.iFurnitureIdx[i]));
                        // Furniture follows the same rule as pets: item i goes into room i at one
                        // fixed local offset, mirrored in x from the pet's spot.
                        FunitureList[i].transform.parent = RoomList[i].transform;
                        FunitureList[i].transform.localPosition = new Vector3(11f, 2f, 5f);
                  }

                  // Starts the two-second idle-animation loop by name, so StopCoroutine with the
                  // same string can end it.
                  StartCoroutine("StartAnimalEff");
                  CheckNoti();
            }
            /// <summary>
            /// Subscribe at OnEnable event !!
            /// </summary>
            void OnEnable()
            {
                  Debug.Log("OnEnable");
                  // Subscribe at the global swipe event
                  EasyTouch.On_Swipe += On_Swipe;
                  EasyTouch.On_SwipeStart += On_SwipeStart;
                  EasyTouch.On_SwipeEnd += On_SwipeEnd;
                  EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
                  EasyTouch.On_PinchIn += On_PinchIn;
                  EasyTouch.On_PinchOut += On_PinchOut;
                  EasyTouch.On_PinchEnd += On_PinchEnd;
            }
            
            /// <summary>
            /// Both disabling and destroying unsubscribe; removing a handler that is no longer
            /// attached to a C# event does nothing, so the second call is harmless when the object
            /// is disabled and then destroyed.
            /// </summary>
            void OnDisable()
            {
                  Debug.Log("OnDisable");
                  UnsubscribeEvent();
            }
            
            void OnDestroy()
            {
                  Debug.Log("OnDestroy");
                  UnsubscribeEvent();
            }
            
            /// <summary>
            /// Unsubscribe to the event
            /// </summary>
            void UnsubscribeEvent()
            {
                  EasyTouch.On_Swipe -= On_Swipe;
                  EasyTouch.On_SwipeStart -= On_SwipeStart;
                  EasyTouch.On_SwipeEnd -= On_SwipeEnd;
                  EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
                  EasyTouch.On_PinchIn -= On_PinchIn;
                  EasyTouch.On_PinchOut -= On_PinchOut;
                  EasyTouch.On_PinchEnd -= On_PinchEnd;
            }
 
            private void On_Swipe(Gesture gesture)
            {
                  Debug.Log("On_Swipe");
                  // EasyTouch projects the finger onto a world point at depth 5 from the camera.
                  // Only the x and y change of that point is used below, so the room pans in the
                  // screen plane and keeps its z.
                  Vector3 worldSpacePos = gesture.GetTouchToWorldPoint(5);
                  // Example: last point (1, 2) and new point (1.5, 1.8) move gRoom by (+0.5,
                  // -0.2). This relies on On_SwipeStart having set lastTouchPosition for the
                  // current swipe.
                  gRoom.transform.position = new Vector3(gRoom.transform.position.x + (worldSpacePos - lastTouchPosition).x, gRoom.transform.position.y + (worldSpacePos - lastTouchPosition).y, gRoom.transform.position.z);
                  lastTouchPosition = worldSpacePos;
            }
 
            private void On_SwipeStart(Gesture gesture)
            {
                  // Seeds the reference point, so the first On_Swipe of a gesture yields a small
                  // delta instead of a jump from wherever the previous swipe ended.
                  lastTouchPosition = gesture.GetTouchToWorldPoint(5);
            }
 
            private void On_SwipeEnd(Gesture gesture)
            {
            }
 
            private void On_TouchStart2Fingers(Gesture gesture)
            {
                  // Pinch is switched on, and twist off, only when the two-finger touch lands on
                  // this manager's own GameObject; touches on other objects leave the EasyTouch
                  // settings as they were.
                  if (gesture.pickedObject == this.gameObject)
                  {
                        EasyTouch.SetEnableTwist(false);
                        EasyTouch.SetEnablePinch(true);
                  } 
            }
 
            private void On_PinchIn(Gesture gesture)
            {
                  // The zoom step scales with frame time and pinch distance: deltaPinch 30 at
                  // deltaTime 0.02 gives 0.06, so scale 1.0 becomes 0.94.
                  float finalPinch = Time.deltaTime * gesture.deltaPinch / 10;
                  Vector3 scale = new Vector3(gRoom.transform.localScale.x - finalPinch, gRoom.transform.localScale.y - finalPinch, gRoom.transform.localScale.z - finalPinch);
                  // Testing only x is enough because all three axes always change together; the
                  // floor is 0.2.
                  if(scale.x < 0.2f)
                  {
                        scale.x = 0.2f;
                        scale.y = 0.2f;
                        scale.z = 0.2f;
                  }
                  // Position is multiplied by new scale over old scale before the scale is
                  // applied, so the zoom centres on the parent-space origin: x 5 at scale 1.0
                  // going to 0.94 becomes 4.7. The order matters, because the next line replaces
                  // the old scale.
                  gRoom.transform.position = new Vector3(gRoom.transform.position.x * scale.x / gRoom.transform.localScale.x, gRoom.transform.position.y * scale.y / gRoom.transform.localScale.y, gRoom.transform.position.z);
                  gRoom.transform.localScale = scale;

            }
 
            private void On_PinchOut(Gesture gesture)
            {
                  float finalPinch = Time.deltaTime * gesture.deltaPinch / 10;
                  // Mirror of On_PinchIn: the step is added and the scale is capped at 1, the same
                  // size each Make method resets to.
                  Vector3 scale = new Vector3(gRoom.transform.localScale.x + finalPinch, gRoom.transform.localScale.y + finalPinch, gRoom.transform.localScale.z + finalPinch);
                  if(scale.x > 1f)
                  {
                        scale.x = 1f;
                        scale.y = 1f;
                        scale.z = 1f;
                  }
                  // Same re-centring as On_PinchIn; once the scale is already 1, the ratio is 1
                  // and the position does not move.
                  gRoom.transform.position = new Vector3(gRoom.transform.position.x * scale.x / gRoom.transform.localScale.x, gRoom.transform.position.y * scale.y / gRoom.transform.localScale.y, gRoom.transform.position.z);
                  gRoom.transform.localScale = scale;
            }

            private void On_PinchEnd(Gesture gesture)
            {
            }

            public void CheckNoti()
            {
                  // Any one of three conditions lights the badge: stars reach the unlock threshold
                  // at the current housing level, or a pet or furniture upgrade is both allowed
                  // and affordable.
                  bNoti = false;
                  if(GLOBAL.iStar >= DEFINE.ROOM_UNLOCK_LEVEL[GLOBAL.iHousingLevel])
                  {
                        bNoti = true;
                  }
                  // A pet upgrade needs the housing level above the pet level; for example,
                  // housing level 2, pet level 1 and coins of at least PET_PRICE[1] set the badge.
                  if(GLOBAL.iHousingLevel > GLOBAL.iPetLevel && GLOBAL.iCoin >= DEFINE.PET_PRICE[GLOBAL.iPetLevel])
                  {
                        bNoti = true;
                  }
                  if(GLOBAL.iHousingLevel > GLOBAL.iFurnutureLevel && GLOBAL.iCoin >= DEFINE.FURNITURE_PRICE[GLOBAL.iFurnutureLevel])
                  {
                        bNoti = true;
                  }
                  SetHousingNoti(bNoti);

            }

            public void SetHousingNoti(bool bActive)
            {
                  gHousingNoti.SetActive(bActive);
            }

            /// <summary>
            /// Every two seconds it picks one pet and plays one of two Animator states on it; with
            /// no pets it only waits and loops again.
            /// </summary>
            private IEnumerator StartAnimalEff()
            {
                  if(this.ChaList.Count != 0)
                  {
                        int iCharIdx = Utils.RandomRange(0, ChaList.Count - 1);
                        int iAniType = Utils.RandomRange(10, 49);
                        // The parity of the random number picks the state, so each pet prefab
                        // needs an Animator with states named Animal_Rotate and Animal_Scale.
                        if(iAniType % 2 == 0)
                        {
                              this.ChaList[iCharIdx].GetComponent<Animator>().Play("Animal_Rotate");
                        }
                        else
                        {
                              this.ChaList[iCharIdx].GetComponent<Animator>().Play("Animal_Scale");
                        }
                  }
                  yield return new WaitForSeconds(2f);
                  // The coroutine restarts itself by name after the wait, so it keeps cycling for
                  // as long as this GameObject stays active.
                  StartCoroutine("StartAnimalEff");
            }

            public void LvupObj(DEFINE.HOUSING_TYPE type)
            {
            }


            /// <summary>
            /// Plays the acquisition effect for the newest item of the given type. gRoom jumps to
            /// the effect position for that item's index, the effect prefab is spawned against the
            /// room at the same index, and EndEff destroys it 1.55 seconds later.
            /// </summary>
            public void GetEff(DEFINE.HOUSING_TYPE _type)
            {
                  GameObject eff;
                  switch(_type)
                  {
                        case DEFINE.HOUSING_TYPE.HOUSING_ROOM:
                        gRoom.transform.position = GetRoomEffPosition(RoomList.Count-1);
                        eff = Utils.LoadHousingEffPrefab(_type, RoomList[RoomList.Count - 1]);
                        break;

                        case DEFINE.HOUSING_TYPE.HOUSING_PET:
                        gRoom.transform.position = GetRoomEffPosition(ChaList.Count-1);
                        // Pets have no effect target of their own, so the effect uses the room
                        // whose index matches the newest pet; for example, the third pet plays in
                        // RoomList[2].
                        eff = Utils.LoadHousingEffPrefab(_type, RoomList[ChaList.Count - 1]);
                        break;

                        // Any type other than room or pet, including furniture, lands here and
                        // uses the room matching the newest furniture.
                        default:
                        gRoom.transform.position = GetRoomEffPosition(FunitureList.Count-1);
                        eff = Utils.LoadHousingEffPrefab(_type, RoomList[FunitureList.Count - 1]);
                        break;
                  }
                  StartCoroutine(this.EndEff(eff));
            }

            private IEnumerator EndEff(GameObject _go)
            {
                  yield return new WaitForSeconds(1.55f);
                  Destroy(_go);
            }


            /// <summary>
            /// Single entry point for adding an item. CheckNoti runs after every branch because the
            /// counts, levels and coins it reads may have changed, and a type outside the three
            /// cases adds nothing but still refreshes the badge.
            /// </summary>
            public void MakeObj(DEFINE.HOUSING_TYPE type, bool bRetry = false)
            {
                  switch (type)
                  {
                        case DEFINE.HOUSING_TYPE.HOUSING_ROOM:
                                    MakeRoom(bRetry);
                              break;
                        case DEFINE.HOUSING_TYPE.HOUSING_PET:
                                    MakeCha(bRetry);
                                    break;
                        case DEFINE.HOUSING_TYPE.HOUSING_FURNITURE:
                                    MakeFuniture(bRetry);
                                    break;
                  }
                  CheckNoti();
            }

            /// <summary>
            /// ROOM_EFF_POSITION and ROOM_POSITION are indexed by slot, so each needs an entry for
            /// every index from 0 up to the highest room count.
            /// </summary>
            private Vector3 GetRoomEffPosition(int _idx)
            {
                  return DEFINE.ROOM_EFF_POSITION[_idx];
            }

            private Vector3 GetRoomPosition(int _idx)
            {
                  return DEFINE.ROOM_POSITION[_idx];
            }

            /// <summary>
            /// Adds a room with a random unused prefab index. With bRetry it first removes the
            /// newest room together with its count, index slot and housing level, so the
            /// replacement is built in the same slot. No coins are taken here.
            /// </summary>
            public void MakeRoom(bool bRetry = false)
            {
                  if (bRetry)
                  {
                        GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_ROOM]--;
                        // Clearing the slot to -1 frees the removed index, so the random pick
                        // below may choose it again.
                        GLOBAL.iRoomIdx[GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_ROOM]] = -1;
                        Destroy(RoomList[RoomList.Count-1]);
                        RoomList.RemoveAt(RoomList.Count - 1);
                        GLOBAL.iHousingLevel--;
                  }

                  this.gRoom.transform.localScale = new Vector3(1f, 1f, 1f);
                  this.bMin = false;
                  // Keeps drawing until the index is not already in iRoomIdx, so room prefabs are
                  // not repeated; at least one index in the draw range must still be unused.
                  int randomRoomIdx = Utils.RandomRange(0, DEFINE.MAX_HOUSING_CNT);
                  while (GLOBAL.iRoomIdx.Contains(randomRoomIdx))
                  {
                        randomRoomIdx = Utils.RandomRange(0, DEFINE.MAX_HOUSING_CNT);
                  }

                  // The current count is the first free slot: with 3 rooms, the new index goes to
                  // iRoomIdx[3] and the count becomes 4.
                  GLOBAL.iRoomIdx[GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_ROOM]] = randomRoomIdx;
                  GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_ROOM]++;
                  RoomList.Add(Utils.LoadHousingPrefab(DEFINE.HOUSING_TYPE.HOUSING_ROOM, randomRoomIdx));
                  RoomList[RoomList.Count - 1].transform.parent = this.gRoom.transform;
                  // The position uses iHousingLevel before it is incremented, so the room takes
                  // the slot after the existing ones; this matches Init's placement as long as the
                  // housing level equals the room count.
                  RoomList[RoomList.Count - 1].transform.localPosition = GetRoomPosition(GLOBAL.iHousingLevel);

                  
                  GLOBAL.iHousingLevel++;

                  // Records the new item's type and prefab index in GLOBAL and saves, all before
                  // the get-item popup opens below.
                  GLOBAL.showHousingType = DEFINE.HOUSING_TYPE.HOUSING_ROOM;
                  GLOBAL.iShowHousingIdx = randomRoomIdx;
                  DataMgr.Inst.SaveRoom();

                  Common.Popup.PopupMgr.Inst.HidePopup(false);
                  Common.Popup.PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_GETITEM, false);
            }

            /// <summary>
            /// Same pattern as MakeRoom for pets, except that a normal call charges PET_PRICE at
            /// the current pet level, while a retry replaces the newest pet without charging again.
            /// </summary>
            public void MakeCha(bool bRetry = false)
            {
                  if (bRetry)
                  {
                        GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_PET]--;
                        GLOBAL.iPetIdx[GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_PET]] = -1;
                        Destroy(ChaList[ChaList.Count-1]);
                        ChaList.RemoveAt(ChaList.Count - 1);
                        GLOBAL.iPetLevel--;
                  }
                  else
                  {
                        // The price is read before iPetLevel is incremented, so buying at pet
                        // level 1 costs PET_PRICE[1]; the same amount is reported for the spend
                        // achievement, and the coin text is refreshed.
                        GLOBAL.iCoin -= DEFINE.PET_PRICE[GLOBAL.iPetLevel];
                        AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.SPEND_MONEY, (int)DEFINE.PET_PRICE[GLOBAL.iPetLevel]);
                        LobbyMgr.Inst.SetCoin();
                  }
                  this.gRoom.transform.localScale = new Vector3(1f, 1f, 1f);
                  this.bMin = false;
                  int randomChaIdx = Utils.RandomRange(0, DEFINE.MAX_PET_CNT);
                  while (GLOBAL.iPetIdx.Contains(randomChaIdx))
                  {
                        randomChaIdx = Utils.RandomRange(0, DEFINE.MAX_PET_CNT);
                  }

                  GLOBAL.iPetIdx[GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_PET]] = randomChaIdx;
                  GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_PET]++;
                  ChaList.Add(Utils.LoadHousingPrefab(DEFINE.HOUSING_TYPE.HOUSING_PET, randomChaIdx));
                  GLOBAL.iPetLevel++;

                  GLOBAL.showHousingType = DEFINE.HOUSING_TYPE.HOUSING_PET;
                  GLOBAL.iShowHousingIdx = randomChaIdx;
                  DataMgr.Inst.SaveRoom();
                  
                  // Parenting comes after the add, so ChaList.Count - 1 is the new pet's index,
                  // and RoomList must already hold a room at that index.
                  ChaList[ChaList.Count - 1].transform.parent = RoomList[ChaList.Count - 1].transform;
                  ChaList[ChaList.Count - 1].transform.localPosition = new Vector3(-11f, 2f, -4f);
                  ChaList[ChaList.Count - 1].transform.rotation = new Quaternion(0, 0, 0, 0);
                  
                  Common.Popup.PopupMgr.Inst.HidePopup(false);
                  Common.Popup.PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_GETITEM, false);
            }

            /// <summary>
            /// Furniture counterpart of MakeCha: a normal call charges FURNITURE_PRICE at the
            /// current furniture level, and a retry charges nothing.
            /// </summary>
            public void MakeFuniture(bool bRetry = false)
            {
                  if (bRetry)
                  {
                        GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_FURNITURE]--;
                        GLOBAL.iFurnitureIdx[GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_FURNITURE]] = -1;
                        Destroy(FunitureList[FunitureList.Count - 1]);
                        FunitureList.RemoveAt(FunitureList.Count - 1);
                        GLOBAL.iFurnutureLevel--;
                  }
                  else
                  {
                        GLOBAL.iCoin -= DEFINE.FURNITURE_PRICE[GLOBAL.iFurnutureLevel];
                        AchievementMgr.Inst.ReportAchievement(DEFINE.ACHIEVEMENT.SPEND_MONEY, (int)DEFINE.FURNITURE_PRICE[GLOBAL.iFurnutureLevel]);
                        LobbyMgr.Inst.SetCoin();
                  }

                  this.gRoom.transform.localScale = new Vector3(1f, 1f, 1f);
                  this.bMin = false;
                  int randomFunitureIdx = Utils.RandomRange(0, DEFINE.MAX_FURNITYRE_CNT);
                  while (GLOBAL.iFurnitureIdx.Contains(randomFunitureIdx))
                  {
                        randomFunitureIdx = Utils.RandomRange(0, DEFINE.MAX_FURNITYRE_CNT);
                  }

                  GLOBAL.iFurnitureIdx[GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_FURNITURE]] = randomFunitureIdx;
                  GLOBAL.iHousingHave[(int)DEFINE.HOUSING_TYPE.HOUSING_FURNITURE]++;
                  FunitureList.Add(Utils.LoadHousingPrefab(DEFINE.HOUSING_TYPE.HOUSING_FURNITURE, randomFunitureIdx));
                  GLOBAL.iFurnutureLevel++;

                  GLOBAL.showHousingType = DEFINE.HOUSING_TYPE.HOUSING_FURNITURE;
                  GLOBAL.iShowHousingIdx = randomFunitureIdx;
                  DataMgr.Inst.SaveRoom();
                  
                  // As with pets, the new furniture goes into the room with the same index, at the
                  // fixed furniture offset Init also uses.
                  FunitureList[FunitureList.Count - 1].transform.parent = RoomList[FunitureList.Count - 1].transform;
                  FunitureList[FunitureList.Count - 1].transform.localPosition = new Vector3(11f, 2f, 5f);
                  
                  Common.Popup.PopupMgr.Inst.HidePopup(false);
                  Common.Popup.PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_GETITEM, false);
            }
      }
}
