using UnityEngine;
using BO.Global;

namespace ELNOVO.Manager
{
    /// <summary>
    /// Progress of each DEFINE.ACHIEVEMENT through its five steps. A step is ready to claim once
    /// the count reaches ACHIEVEMENT_MAX of that step; claiming pays ACHIEVEMENT_COIN of the step
    /// and moves on. Saved with ES2 on every change; the lobby badge follows bNoti.
    /// </summary>
    public class AchievementMgr : MonoBehaviour
    {
        public static AchievementMgr Inst = null;

        public bool bNoti;

        public int[] AchievementList;       // count so far
        public int[] AchievementStep;       // 0..5, 5 = all steps done
        public bool[] AchievementClear;     // current step ready to claim

        void Awake()
        {
            Inst = this;
            LoadData();
        }

        void LoadData()
        {
            int cnt = (int)DEFINE.ACHIEVEMENT.NUM;
            AchievementList = new int[cnt];
            AchievementStep = new int[cnt];
            AchievementClear = new bool[cnt];

            for (int i = 0; i < cnt; i++)
            {
                AchievementList[i] = ES2.Exists("AchievementList" + i) ? ES2.Load<int>("AchievementList" + i) : 0;
                AchievementStep[i] = ES2.Exists("AchievementStep" + i) ? ES2.Load<int>("AchievementStep" + i) : 0;
                CheckClear(i);
            }
            CheckNoti();
        }

        void SaveData(int _idx)
        {
            ES2.Save<int>(AchievementList[_idx], "AchievementList" + _idx);
            ES2.Save<int>(AchievementStep[_idx], "AchievementStep" + _idx);
        }

        void CheckClear(int _idx)
        {
            AchievementClear[_idx] = AchievementStep[_idx] < 5 && AchievementList[_idx] >= DEFINE.ACHIEVEMENT_MAX[_idx, AchievementStep[_idx]];
        }

        void CheckNoti()
        {
            bNoti = false;
            for (int i = 0; i < AchievementClear.Length; i++)
            {
                if (AchievementClear[i])
                    bNoti = true;
            }

            if (Common.Lobby.LobbyMgr.Inst != null)
                Common.Lobby.LobbyMgr.Inst.SetAchievementNoti(bNoti);
        }

        public void ReportAchievement(DEFINE.ACHIEVEMENT _type, int _amount)
        {
            int idx = (int)_type;
            AchievementList[idx] += _amount;
            CheckClear(idx);
            SaveData(idx);
            CheckNoti();
        }

        public void ClearAchievement(DEFINE.ACHIEVEMENT _type)
        {
            int idx = (int)_type;
            if (!AchievementClear[idx])
                return;

            GLOBAL.iCoin += DEFINE.ACHIEVEMENT_COIN[AchievementStep[idx]];
            AchievementStep[idx]++;
            CheckClear(idx);
            SaveData(idx);
            DataMgr.Inst.SaveData();
            CheckNoti();

            if (Common.Lobby.LobbyMgr.Inst != null)
            {
                Common.Lobby.LobbyMgr.Inst.SetCoin();
                Common.Lobby.LobbyMgr.Inst.CoinEff();
            }
        }
    }
}
