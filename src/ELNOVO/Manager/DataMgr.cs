/*
 * Persists the game progress and options held in GLOBAL through ES2 key-value storage, loading
 * everything in Awake. The key GAMESAVEDATA marks that a save exists: LoadData restores from it
 * when present, and otherwise fills new-game defaults and writes them back. Every save method
 * rewrites that marker. SaveData is the full save and runs SaveTuto and SaveRoom after its own
 * keys.
 */
using System.Collections.Generic;
using UnityEngine;
using BO.Global;

namespace ELNOVO.Manager
{
    public class DataMgr : MonoBehaviour
    {
        public static DataMgr Inst = null;
        // Use this for initialization
        void Awake()
        {
            Inst = this;
            LoadData(false);
        }
        public void SaveOption()
        {
            ES2.Save<bool>(GLOBAL.bBGM, "bBGM");
            ES2.Save<bool>(GLOBAL.bSFX, "bSFX");

            ES2.Save<bool>(true, "OPTION_SAVE2");
        }
        public void LoadOption()
        {
            // Options have their own marker, OPTION_SAVE2, so they load apart from game data; when
            // it is absent, both sounds default to on and are saved so the marker exists next
            // time.
            if (ES2.Exists("OPTION_SAVE2"))
            {
                GLOBAL.bBGM = ES2.Load<bool>("bBGM");
                GLOBAL.bSFX = ES2.Load<bool>("bSFX");
            }
            else
            {
                GLOBAL.bBGM = true;
                GLOBAL.bSFX = true;
                SaveOption();
            }
        }
        public void LoadData(bool bReset = false)
        {
            LoadOption();

            // Everything is recreated before branching, so a reload starts empty and the Add calls
            // below build each list from zero.
            GLOBAL.iGameLevel = new int[3];
            GLOBAL.iHousingHave = new int[3];
            GLOBAL.iRoomIdx = new List<int>();
            GLOBAL.iPetIdx = new List<int>();
            GLOBAL.iFurnitureIdx = new List<int>();

            if (ES2.Exists("GAMESAVEDATA"))
            {
                GLOBAL.bFirst = false;

                GLOBAL.bTuto = ES2.Load<bool>("bTuto");
                // Each key falls back on its own when missing, so a save that lacks a key still
                // loads; levels default to 0 in this branch.
                GLOBAL.iTutoIdx = ES2.Exists("iTutoIdx") ? ES2.Load<int>("iTutoIdx") : 0;
                GLOBAL.iPlayCnt = ES2.Exists("iPlayCnt") ? ES2.Load<int>("iPlayCnt") : 0;
                GLOBAL.iHousingLevel = ES2.Exists("iHousingLevel") ? ES2.Load<int>("iHousingLevel") : 0;
                GLOBAL.iPetLevel = ES2.Exists("iPetLevel") ? ES2.Load<int>("iPetLevel") : 0;
                GLOBAL.iFurnutureLevel = ES2.Exists("iFurnutureLevel") ? ES2.Load<int>("iFurnutureLevel") : 0;

                GLOBAL.iStar = ES2.Exists("iStar") ? ES2.Load<int>("iStar") : 0;
                GLOBAL.iCoin = ES2.Exists("iCoin") ? ES2.Load<long>("iCoin") : 0;

                for (int i = 0; i < 3; i++)
                {
                    GLOBAL.iGameLevel[i] = ES2.Exists("iGameLevel" + i) ? ES2.Load<int>("iGameLevel" + i) : 0;
                    GLOBAL.iHousingHave[i] = ES2.Exists("iHousingHave" + i) ? ES2.Load<int>("iHousingHave" + i) : 0;
                }

                // Each list gets MAX_HOUSING_CNT + 1 entries, slot 0 included, and a missing slot
                // reads as -1; with MAX_HOUSING_CNT of 3, indices 0 to 3 are read.
                for (int i = 0; i < DEFINE.MAX_HOUSING_CNT + 1; i++)
                {
                    GLOBAL.iRoomIdx.Add(ES2.Exists("iRoomIdx" + i) ? ES2.Load<int>("iRoomIdx" + i) : -1);
                    GLOBAL.iPetIdx.Add(ES2.Exists("iPetIdx" + i) ? ES2.Load<int>("iPetIdx" + i) : -1);
                    GLOBAL.iFurnitureIdx.Add(ES2.Exists("iFurnitureIdx" + i) ? ES2.Load<int>("iFurnitureIdx" + i) : -1);
                }

            }
            else
            {
                GLOBAL.bFirst = true;

                GLOBAL.bTuto = true;
                GLOBAL.iTutoIdx = 0;
                GLOBAL.iPlayCnt = 0;

                GLOBAL.iStar = 0;
                GLOBAL.iCoin = 0;

                // A new game starts at level 1 for housing, pet and furniture, sets all
                // iHousingHave entries to 1, and fills slot 0 with room 0, pet 10 and furniture 0.
                GLOBAL.iHousingLevel = 1;
                GLOBAL.iPetLevel = 1;
                GLOBAL.iFurnutureLevel = 1;

                for (int i = 0; i < 3; i++)
                {
                    GLOBAL.iGameLevel[i] = 0;
                    GLOBAL.iHousingHave[i] = 1;
                }

                GLOBAL.iRoomIdx.Add(0);
                GLOBAL.iPetIdx.Add(10);
                GLOBAL.iFurnitureIdx.Add(0);

                // The remaining slots are -1, giving the same MAX_HOUSING_CNT + 1 length that the
                // saved branch produces.
                for (int i = 1; i < DEFINE.MAX_HOUSING_CNT + 1; i++)
                {
                    GLOBAL.iRoomIdx.Add(-1);
                    GLOBAL.iPetIdx.Add(-1);
                    GLOBAL.iFurnitureIdx.Add(-1);
                }

                // Writing the defaults creates the GAMESAVEDATA marker, so the next launch takes
                // the saved branch.
                SaveData();
            }


        }
        public void SaveTuto()
        {
            ES2.Save<bool>(true, "GAMESAVEDATA");

            ES2.Save<bool>(GLOBAL.bTuto, "bTuto");
            ES2.Save<int>(GLOBAL.iTutoIdx, "iTutoIdx");
        }
        public void ClearGame()
        {
            // Stores only star, coin and the three game levels; room and tutorial keys keep their
            // last saved values.
            ES2.Save<bool>(true, "GAMESAVEDATA");
            ES2.Save<int>(GLOBAL.iStar, "iStar");
            ES2.Save<long>(GLOBAL.iCoin, "iCoin");
            for (int i = 0; i < 3; i++)
            {
                ES2.Save<int>(GLOBAL.iGameLevel[i], "iGameLevel" + i);
            }
        }
        public void SaveRoom()
        {
            ES2.Save<bool>(true, "GAMESAVEDATA");

            ES2.Save<int>(GLOBAL.iHousingLevel, "iHousingLevel");
            ES2.Save<int>(GLOBAL.iPetLevel, "iPetLevel");
            ES2.Save<int>(GLOBAL.iFurnutureLevel, "iFurnutureLevel");
            ES2.Save<long>(GLOBAL.iCoin, "iCoin");

            for (int i = 0; i < 3; i++)
            {
                ES2.Save<int>(GLOBAL.iGameLevel[i], "iGameLevel" + i);
                ES2.Save<int>(GLOBAL.iHousingHave[i], "iHousingHave" + i);
            }

            // Saves every slot loading reads (MAX_HOUSING_CNT + 1).
            for (int i = 0; i < DEFINE.MAX_HOUSING_CNT + 1; i++)
            {
                // Precondition: each list holds at least MAX_HOUSING_CNT + 1 entries, as LoadData
                // builds them; a shorter list throws here.
                ES2.Save<int>(GLOBAL.iRoomIdx[i], "iRoomIdx" + i);
                ES2.Save<int>(GLOBAL.iPetIdx[i], "iPetIdx" + i);
                ES2.Save<int>(GLOBAL.iFurnitureIdx[i], "iFurnitureIdx" + i);
            }
        }
        public void SaveData()
        {
            ES2.Save<bool>(true, "GAMESAVEDATA");

            ES2.Save<bool>(false, "bFirst");

            ES2.Save<int>(GLOBAL.iPlayCnt, "iPlayCnt");

            ES2.Save<int>(GLOBAL.iStar, "iStar");
            ES2.Save<long>(GLOBAL.iCoin, "iCoin");

            SaveTuto();
            SaveRoom();
        }
        public void LoadPushNoti()
        {
            // Missing keys give notifications on and bNotiSet false; these keys do not depend on
            // the GAMESAVEDATA marker.
            GLOBAL.bNoti = ES2.Exists("bNoti") ? ES2.Load<bool>("bNoti") : true;
            GLOBAL.bNotiSet = ES2.Exists("bNotiSet") ? ES2.Load<bool>("bNotiSet") : false;
        }
        public void SavePushNoti()
        {
            ES2.Save<bool>(GLOBAL.bNoti, "bNoti");
            ES2.Save<bool>(GLOBAL.bNotiSet, "bNotiSet");
        }
    }
}
