/*
 * Saves and restores game state as static calls over the shared fields of scGlobal: options and
 * play progress through ES2 keys, and the life and ad timers as year-to-second parts in
 * PlayerPrefs. Each load first checks an ES2 marker key that its matching save writes. When the
 * marker is absent, the load falls back to defaults, and for play data and options it saves those
 * defaults at once so the marker exists next time. LevelClear records best stars and scores and
 * then saves, while CheckUnlock derives the current stage and stage unlocks from loaded stars.
 * Timers are saved as an absolute end moment (now plus remaining time) and turned back into a
 * moment on load.
 */
using UnityEngine;
using System;
using TELLAVEL.Global;
using CodeStage.AntiCheat.ObscuredTypes;

namespace TELLAVEL.Manager
{
    /// <summary>
    /// Holds no instance state: every method is static and reads or writes scGlobal directly, so
    /// callers need no instance in the scene.
    /// </summary>
    public class scDataManager : MonoBehaviour
    {
        /// <summary>
        /// Writes the two sound flags and then the marker that LoadOption tests. SavePlayData ends
        /// by calling this, so options are saved with every play save.
        /// </summary>
        public static void SaveOption()
        {
            ES2.Save(scGlobal.bBGM, "BGM");
            ES2.Save(scGlobal.bEFF, "EFF");
            ES2.Save(true, "OPTION_SAVE_STORE");
        }

        /// <summary>
        /// On first run the marker is missing, so both flags default to true and are saved at once,
        /// which creates the marker.
        /// </summary>
        public static void LoadOption()
        {
            if (ES2.Exists("OPTION_SAVE_STORE"))
            {
                scGlobal.bBGM = ES2.Load<bool>("BGM");
                scGlobal.bEFF = ES2.Load<bool>("EFF");
            }
            else
            {
                scGlobal.bBGM = true;
                scGlobal.bEFF = true;
                SaveOption();
            }
        }

        /// <summary>
        /// Calls LoadOption first, then rebuilds every progress array at STAGE_MAX by LEVEL_MAX, so
        /// earlier arrays in scGlobal are replaced, not merged. iWholeStar is reset to 0 before
        /// either branch adds to it.
        /// </summary>
        public static void LoadPlayData()
        {
            LoadOption();
            scGlobal.STAGE_UNLOCK = new bool[scDefine.STAGE_MAX];

            scGlobal.iLevelData = new ObscuredInt[scDefine.STAGE_MAX][];
            scGlobal.iLevelScore = new ObscuredInt[scDefine.STAGE_MAX][];
            scGlobal.iStageStar = new ObscuredInt[scDefine.STAGE_MAX];
            scGlobal.iCurLevel = new ObscuredInt[scDefine.STAGE_MAX];
            scGlobal.iWholeStar = 0;

            for (int i = 0; i < scDefine.STAGE_MAX; i++)
            {
                // Each stage row is allocated here because the jagged arrays above start with null
                // rows.
                scGlobal.iLevelData[i] = new ObscuredInt[scDefine.LEVEL_MAX];
                scGlobal.iLevelScore[i] = new ObscuredInt[scDefine.LEVEL_MAX];
            }

            // SavePlayData writes this marker; its key, like every key read below, must match the
            // one written there exactly.
            if (ES2.Exists("TA_SAVE_DATA_STORE_x12345"))
            {
                scGlobal.bStarterPack = ES2.Load<bool>("bStarterPack");

                for (int i = 0; i < scDefine.STAGE_MAX; i++)
                {
                    scGlobal.STAGE_UNLOCK[i] = ES2.Load<bool>("STAGE_UNLOCK_" + i);
                    scGlobal.iStageStar[i] = ES2.Load<int>("iStageStar" + i);
                    scGlobal.iCurLevel[i] = ES2.Load<int>("iCurLevel" + i);
                    // The whole-star total is the sum of saved stage totals, not recomputed from
                    // per-level stars.
                    scGlobal.iWholeStar += scGlobal.iStageStar[i];

                    // A saved current level of 0 is raised to 1, so current levels count from 1.
                    if (scGlobal.iCurLevel[i] == 0)
                        scGlobal.iCurLevel[i] = 1;

                    for (int j = 0; j < scDefine.LEVEL_MAX; j++)
                    {
                        scGlobal.iLevelData[i][j] = ES2.Load<int>("iLevelData_" + i + "_" + j);
                        scGlobal.iLevelScore[i][j] = ES2.Load<int>("iLevelScore_" + i + "_" + j);
                    }
                }

                // iCurStage is read here, but CheckUnlock below overwrites it from the level
                // stars.
                scGlobal.iCurStage = ES2.Load<int>("iCurStage");
                // Stage 0 is forced open even if its saved flag is false.
                scGlobal.STAGE_UNLOCK[0] = true;


                scGlobal.iJewel = ES2.Load<int>("iJewel");
                scGlobal.iShuffler = ES2.Load<int>("iShuffler");
                scGlobal.iHammer = ES2.Load<int>("iHammer");


                // Runs after all arrays are filled because it reads iLevelData, iCurLevel and
                // iWholeStar.
                CheckUnlock();
            }
            else
            {
                // No save yet: sets starting values and saves them, which writes the marker so the
                // next call takes the load branch. The star sums below stay 0 because every level
                // was just set to 0.
                scGlobal.bBGM = true;
                scGlobal.bEFF = true;
                scGlobal.iWholeStar = 0;

                for (int i = 0; i < scDefine.STAGE_MAX; i++)
                {
                    scGlobal.iCurLevel[i] = 1;
                    scGlobal.STAGE_UNLOCK[i] = false;
                    scGlobal.iStageStar[i] = 0;

                    for (int j = 0; j < scDefine.LEVEL_MAX; j++)
                    {
                        scGlobal.iLevelData[i][j] = 0;
                        scGlobal.iLevelScore[i][j] = 0;

                        scGlobal.iStageStar[i] += scGlobal.iLevelData[i][j];
                    }

                    scGlobal.iWholeStar += scGlobal.iStageStar[i];
                }

                scGlobal.STAGE_UNLOCK[0] = true;
                scGlobal.iCurStage = 0;

                scGlobal.bStarterPack = false;

                // Starting stock is 10 jewels, 3 shufflers and 3 hammers.
                scGlobal.iJewel = 10;
                scGlobal.iSelectStage = scGlobal.iCurStage;
                scGlobal.iShuffler = 3;
                scGlobal.iHammer = 3;

                SavePlayData();
            }
        }

        /// <summary>
        /// Finds the last level, in stage-major flat order across all stages, with a nonzero star
        /// value; unlockLv is one past its flat index, or 0 if none has stars.
        /// </summary>
        public static void CheckUnlock()
        {
            int unlockLv = 0;

            for (int i = 0; i < scDefine.LEVEL_MAX * scDefine.STAGE_MAX; i++)
            {
                if (scGlobal.iLevelData[(i) / scDefine.LEVEL_MAX][(i) % scDefine.LEVEL_MAX] != 0)
                    unlockLv = i + 1;
            }

            // Example with LEVEL_MAX at 30: a last starred flat index of 31 (stage 1, level 1)
            // gives unlockLv 32 and iCurStage 1; a last starred index of 29 gives unlockLv 30, so
            // iCurStage is already 1.
            scGlobal.iCurStage = (unlockLv) / scDefine.LEVEL_MAX;

            int unlockStage = 0;

            scGlobal.STAGE_UNLOCK[0] = true;
            // Stage i opens only when all three hold: the star total reaches UNLOCK_STAGE[i], the
            // previous stage's current level is at least LEVEL_MAX, and level index 24 of the
            // previous stage has stars. Flags are only set true here, so a stage loaded as
            // unlocked stays unlocked.
            for (int i = 1; i < scDefine.STAGE_MAX; i++)
            {
                if (scGlobal.iWholeStar >= scDefine.UNLOCK_STAGE[i] &&
                    scGlobal.iCurLevel[i - 1] >= scDefine.LEVEL_MAX &&
                    scGlobal.iLevelData[i - 1][24] != 0)
                {
                    scGlobal.STAGE_UNLOCK[i] = true;
                    unlockStage = i;
                }
            }
        }

        /// <summary>
        /// _level is a 1-based flat number across stages: (_level - 1) / LEVEL_MAX picks the stage
        /// and the remainder the level, so with LEVEL_MAX at 30, level 31 is stage 1, index 0.
        /// Values outside 1 to STAGE_MAX times LEVEL_MAX throw on the array access.
        /// </summary>
        public static void LevelClear(int _level, int _score, int _star)
        {
            // Stars only go up, and the stage total gains the difference: 1 stored and 3 earned
            // adds 2. An equal or lower result changes nothing.
            if (scGlobal.iLevelData[(_level - 1) / scDefine.LEVEL_MAX][((_level - 1) % scDefine.LEVEL_MAX)] < _star)
            {
                scGlobal.iStageStar[(_level - 1) / scDefine.LEVEL_MAX] += _star - scGlobal.iLevelData[(_level - 1) / scDefine.LEVEL_MAX][((_level - 1) % scDefine.LEVEL_MAX)];
                scGlobal.iLevelData[(_level - 1) / scDefine.LEVEL_MAX][((_level - 1) % scDefine.LEVEL_MAX)] = _star;
            }

            // The best score is kept the same way, independent of the star check.
            if (scGlobal.iLevelScore[(_level - 1) / scDefine.LEVEL_MAX][((_level - 1) % scDefine.LEVEL_MAX)] < _score)
            {
                scGlobal.iLevelScore[(_level - 1) / scDefine.LEVEL_MAX][((_level - 1) % scDefine.LEVEL_MAX)] = _score;
            }

            // The total is rebuilt from the stage totals rather than adjusted, so it stays their
            // exact sum. This method changes neither iCurLevel nor the unlock flags.
            scGlobal.iWholeStar = 0;

            for (int i = 0; i < scDefine.STAGE_MAX; i++)
            {
                scGlobal.iWholeStar += scGlobal.iStageStar[i];
            }

            SavePlayData();
        }

        /// <summary>
        /// Writes the marker before the data, then every key LoadPlayData reads. ObscuredInt values
        /// are cast to int so they are stored as plain ints that match ES2.Load&lt;int&gt;.
        /// </summary>
        public static void SavePlayData()
        {
            ES2.Save(true, "TA_SAVE_DATA_STORE_x12345");

            ES2.Save(scGlobal.bStarterPack, "bStarterPack");

            for (int i = 0; i < scDefine.STAGE_MAX; i++)
            {
                ES2.Save(scGlobal.STAGE_UNLOCK[i], "STAGE_UNLOCK_" + i);
                ES2.Save((int)scGlobal.iStageStar[i], "iStageStar" + i);
                ES2.Save((int)scGlobal.iCurLevel[i], "iCurLevel" + i);

                for (int j = 0; j < scDefine.LEVEL_MAX; j++)
                {
                    ES2.Save((int)scGlobal.iLevelData[i][j], "iLevelData_" + i + "_" + j);
                    ES2.Save((int)scGlobal.iLevelScore[i][j], "iLevelScore_" + i + "_" + j);
                }
            }

            ES2.Save((int)scGlobal.iCurStage, "iCurStage");

            ES2.Save((int)scGlobal.iJewel, "iJewel");
            ES2.Save((int)scGlobal.iShuffler, "iShuffler");
            ES2.Save((int)scGlobal.iHammer, "iHammer");

            SaveOption();
        }

        /// <summary>
        /// The life count comes from ES2 but the timer parts come from PlayerPrefs, and the ES2
        /// marker decides whether both are read. With no marker, life starts at 5 and the timer
        /// parts keep their current values.
        /// </summary>
        public static void LoadLifeData()
        {
            if (ES2.Exists("LIFE_SAVE_DATA_STORE"))
            {
                scGlobal.iLife = ES2.Load<int>("Life");

                scGlobal.iLife_year = PlayerPrefs.GetInt("life_year");
                scGlobal.iLife_month = PlayerPrefs.GetInt("life_month");
                scGlobal.iLife_day = PlayerPrefs.GetInt("life_day");
                scGlobal.iLife_hour = PlayerPrefs.GetInt("life_hour");
                scGlobal.iLife_min = PlayerPrefs.GetInt("life_min");
                scGlobal.iLife_sec = PlayerPrefs.GetInt("life_sec");
            }
            else
                scGlobal.iLife = 5;


            // A year of 1 is taken as no stored moment, and the timer restarts TIME_TICK seconds
            // from now. Otherwise the six parts must form a valid date, or the DateTime
            // constructor throws.
            if (scGlobal.iLife_year == 1)
            {
                scGlobal.tSavetime = System.DateTime.Now.AddSeconds(scDefine.TIME_TICK);
            }
            else
            {
                scGlobal.tSavetime = new System.DateTime(scGlobal.iLife_year, scGlobal.iLife_month, scGlobal.iLife_day, scGlobal.iLife_hour, scGlobal.iLife_min, scGlobal.iLife_sec);
            }
        }

        /// <summary>
        /// Stores the timer as an absolute moment, now plus tRemaintime. Example: 90 seconds
        /// remaining at 12:00:00 stores 12:01:30, which LoadLifeData later rebuilds.
        /// </summary>
        public static void SaveLifeData()
        {
            ES2.Save(true, "LIFE_SAVE_DATA_STORE");
            
            ES2.Save((int)scGlobal.iLife, "Life");


            System.DateTime saveTime = System.DateTime.Now.AddSeconds(scGlobal.tRemaintime.TotalSeconds);

            scGlobal.iLife_year = saveTime.Year;
            scGlobal.iLife_month = saveTime.Month;
            scGlobal.iLife_day = saveTime.Day;
            scGlobal.iLife_hour = saveTime.Hour;
            scGlobal.iLife_min = saveTime.Minute;
            scGlobal.iLife_sec = saveTime.Second;

            PlayerPrefs.SetInt("life_year", scGlobal.iLife_year);
            PlayerPrefs.SetInt("life_month", scGlobal.iLife_month);
            PlayerPrefs.SetInt("life_day", scGlobal.iLife_day);
            PlayerPrefs.SetInt("life_hour", scGlobal.iLife_hour);
            PlayerPrefs.SetInt("life_min", scGlobal.iLife_min);
            PlayerPrefs.SetInt("life_sec", scGlobal.iLife_sec);

            // tSavetime is rebuilt from the whole-second parts, so any fraction of a second is
            // dropped and the value matches what a later load yields.
            scGlobal.tSavetime = new System.DateTime(scGlobal.iLife_year, scGlobal.iLife_month, scGlobal.iLife_day, scGlobal.iLife_hour, scGlobal.iLife_min, scGlobal.iLife_sec);

            PlayerPrefs.SetInt("onedaytimeSpan", 0);
        }

        /// <summary>
        /// Reads two separate cooldowns, each as six PlayerPrefs parts, plus two flags from ES2. As
        /// with lives, the ES2 marker guards reads from both stores.
        /// </summary>
        public static void LoadAdTime()
        {
            if (ES2.Exists("AD_SAVE_DATA_STORE"))
            {
                scGlobal.ad_year1 = PlayerPrefs.GetInt("ad_year1");
                scGlobal.ad_month1 = PlayerPrefs.GetInt("ad_month1");
                scGlobal.ad_day1 = PlayerPrefs.GetInt("ad_day1");
                scGlobal.ad_hour1 = PlayerPrefs.GetInt("ad_hour1");
                scGlobal.ad_min1 = PlayerPrefs.GetInt("ad_min1");
                scGlobal.ad_sec1 = PlayerPrefs.GetInt("ad_sec1");


                scGlobal.ad_year2 = PlayerPrefs.GetInt("ad_year2");
                scGlobal.ad_month2 = PlayerPrefs.GetInt("ad_month2");
                scGlobal.ad_day2 = PlayerPrefs.GetInt("ad_day2");
                scGlobal.ad_hour2 = PlayerPrefs.GetInt("ad_hour2");
                scGlobal.ad_min2 = PlayerPrefs.GetInt("ad_min2");
                scGlobal.ad_sec2 = PlayerPrefs.GetInt("ad_sec2");
                
                scGlobal.bShowheartAd = ES2.Load<bool>("bShowheartAd");
                scGlobal.bSHowjewelAd = ES2.Load<bool>("bSHowjewelAd");

            }

            // Only the first cooldown's year is checked, and it decides for both: a year of 1
            // starts both cooldowns AD_COOLTIME seconds from now with both flags true.
            if (scGlobal.ad_year1 == 1)
            {
                scGlobal.adSavetime1 = System.DateTime.Now.AddSeconds(scDefine.AD_COOLTIME);
                scGlobal.adSavetime2 = System.DateTime.Now.AddSeconds(scDefine.AD_COOLTIME);
                scGlobal.bShowheartAd = true;
                scGlobal.bSHowjewelAd = true;
            }
            else
            {
                // The flags loaded above are overwritten here. The stored moment is the cooldown's
                // end, so they become true again once it has passed. A stored moment that is still
                // in the future leaves them false.
                scGlobal.bShowheartAd = false;
                scGlobal.bSHowjewelAd = false;

                scGlobal.adSavetime1 = new System.DateTime(scGlobal.ad_year1, scGlobal.ad_month1, scGlobal.ad_day1, scGlobal.ad_hour1, scGlobal.ad_min1, scGlobal.ad_sec1);
                scGlobal.adSavetime2 = new System.DateTime(scGlobal.ad_year2, scGlobal.ad_month2, scGlobal.ad_day2, scGlobal.ad_hour2, scGlobal.ad_min2, scGlobal.ad_sec2);

                // Each remaining time is end minus now, so it turns negative once a cooldown is
                // over; SaveAdTime adds it back to now.
                scGlobal.adNowtime1 = System.DateTime.Now;
                scGlobal.adCurtime1 = scGlobal.adSavetime1;
                scGlobal.adRemaintime1 = scGlobal.adCurtime1 - scGlobal.adNowtime1;

                scGlobal.adNowtime2 = System.DateTime.Now;
                scGlobal.adCurtime2 = scGlobal.adSavetime2;
                scGlobal.adRemaintime2 = scGlobal.adCurtime2 - scGlobal.adNowtime2;

                if ((System.DateTime.Now - scGlobal.adSavetime1).TotalSeconds >= 0)
                {
                    scGlobal.bShowheartAd = true;
                }

                if ((System.DateTime.Now - scGlobal.adSavetime2).TotalSeconds >= 0)
                {
                    scGlobal.bSHowjewelAd = true;
                }
            }
        }

        /// <summary>
        /// Saves both flags, then each cooldown as now plus its remaining time, split into parts
        /// for LoadAdTime. A negative remaining time gives a moment in the past, which the next
        /// load treats as finished.
        /// </summary>
        public static void SaveAdTime()
        {
            ES2.Save(true, "AD_SAVE_DATA_STORE");
            ES2.Save(scGlobal.bShowheartAd, "bShowheartAd");
            ES2.Save(scGlobal.bSHowjewelAd, "bSHowjewelAd");

            //광고 쿨타임1
            System.DateTime saveTime1 = System.DateTime.Now.AddSeconds(scGlobal.adRemaintime1.TotalSeconds);

            PlayerPrefs.SetInt("ad_year1", saveTime1.Year);
            PlayerPrefs.SetInt("ad_month1", saveTime1.Month);
            PlayerPrefs.SetInt("ad_day1", saveTime1.Day);
            PlayerPrefs.SetInt("ad_hour1", saveTime1.Hour);
            PlayerPrefs.SetInt("ad_min1", saveTime1.Minute);
            PlayerPrefs.SetInt("ad_sec1", saveTime1.Second);

            //광고 쿨타임2
            System.DateTime saveTime2 = System.DateTime.Now.AddSeconds(scGlobal.adRemaintime2.TotalSeconds);

            PlayerPrefs.SetInt("ad_year2", saveTime2.Year);
            PlayerPrefs.SetInt("ad_month2", saveTime2.Month);
            PlayerPrefs.SetInt("ad_day2", saveTime2.Day);
            PlayerPrefs.SetInt("ad_hour2", saveTime2.Hour);
            PlayerPrefs.SetInt("ad_min2", saveTime2.Minute);
            PlayerPrefs.SetInt("ad_sec2", saveTime2.Second);
        }
    }
}
