/*
 * Turns game events into named analytics events. Each public handler puts its numbers, as strings,
 * into a dictionary under fixed property keys and hands it through Send to the FirebaseMgr
 * singleton. Game start, clear and over share SendGameEvt for the game type and level keys.
 * Callers reach the component through Inst, which stays null until Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ELNOVO.Platform
{
    /// <summary>
    /// Game events for analytics: each sends its AnalyticsEventName with AnalyticsPropName keys
    /// through FirebaseMgr.
    /// </summary>
    public class Analytics : MonoBehaviour
    {
        public static Analytics Inst = null;

        void Awake()
        {
            // The last Analytics to wake replaces any earlier one in Inst.
            Inst = this;
        }

        public void onGameStart(int _gameType, int _level)
        {
            SendGameEvt(AnalyticsEventName.GAME_START, _gameType, _level);
        }

        public void onGameClear(int _gameType, int _level)
        {
            SendGameEvt(AnalyticsEventName.GAME_CLEAR, _gameType, _level);
        }

        public void onGameOver(int _gameType, int _level)
        {
            SendGameEvt(AnalyticsEventName.GAME_OVER, _gameType, _level);
        }

        public void onMakeRoom(int _type, int _cnt)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic[AnalyticsPropName.ROOM_TYPE] = _type.ToString();
            dic[AnalyticsPropName.ROOM_CNT] = _cnt.ToString();
            Send(AnalyticsEventName.MAKE_ROOM, dic);
        }

        public void onAppRatingAccessed()
        {
            // Without properties, an empty dictionary is still passed rather than null.
            Send(AnalyticsEventName.ACCESSED_APP_RATING, new Dictionary<string, string>());
        }

        public void OnPurchaseFailed(int _idx)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic[AnalyticsPropName.PRODUCT_IDX] = _idx.ToString();
            Send(AnalyticsEventName.PURCHASE_FAILED, dic);
        }

        void SendGameEvt(string _name, int _gameType, int _level)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic[AnalyticsPropName.GAME_TYPE] = _gameType.ToString();
            dic[AnalyticsPropName.GAME_LEVEL] = _level.ToString();
            Send(_name, dic);
        }

        void Send(string _name, Dictionary<string, string> _dic)
        {
            // The global:: prefix is needed because inside ELNOVO.Platform a bare Platform would
            // resolve to that enclosing namespace instead.
            global::Platform.FirebaseMgr.Inst.SendCustomEvt(_name, _dic);
        }
    }
}
