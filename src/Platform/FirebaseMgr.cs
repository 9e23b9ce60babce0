/*
 * Tracks total play time across sessions in ES2 storage and sends custom events through Unity
 * Analytics with common fields added. Awake marks the session start and loads the saved total,
 * which SendCustomEvt then advances on each call.
 */
using BO.Global;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace Platform
{
    public class FirebaseMgr : MonoBehaviour
    {
        public static FirebaseMgr Inst = null;
        private static bool _isReady;

        private void Awake()
        {
            Inst = this;

            GLOBAL.StartTime = DateTime.Now;
            GLOBAL.SesseionPlayTimepre = 0;
            GLOBAL.TotalPlayTime = (ES2.Exists("TotalPlayTime")) ? ES2.Load<double>("TotalPlayTime") : 0;
        }

        public void SendCustomEvt(string _name, Dictionary<string, string> _dic)
        {
            // Only the minutes since the previous send are added: sends at 5 and 8 minutes add 5
            // and then 3 to the total.
            GLOBAL.SesseionPlayTime = (DateTime.Now - GLOBAL.StartTime).TotalMinutes;
            GLOBAL.TotalPlayTime += GLOBAL.SesseionPlayTime - GLOBAL.SesseionPlayTimepre;
            GLOBAL.SesseionPlayTimepre = GLOBAL.SesseionPlayTime;

            ES2.Save(GLOBAL.TotalPlayTime, "TotalPlayTime");

            string sClientVer = DEFINE.APP_VERSION_ANDROID.ToString();

            // These writes replace any same-named keys the caller supplied and change the caller's
            // dictionary.
            _dic["Platform"] = "and";
            _dic["ClientVersion"] = sClientVer;
            _dic["PLAY_TIME"] = GLOBAL.TotalPlayTime.ToString();
            _dic["SESSION_TIME"] = GLOBAL.SesseionPlayTime.ToString();
            _dic["iCoin"] = BO.Global.GLOBAL.iCoin.ToString();

            Debug.Log("_dic.Count : " + _dic.Count);
            var eventDict = new Dictionary<string, object>();

            foreach (var eventData in _dic)
            {
                eventDict.Add(eventData.Key, eventData.Value);
            }

            UnityEngine.Analytics.Analytics.CustomEvent(_name, eventDict);
        }
    }
}
