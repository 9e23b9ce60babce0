/*
 * Manages a daily reminder through the UM_NotificationController singleton. Awake cancels every
 * pending local notification. SetNoti then schedules a new one 24 * 3600 = 86400 seconds (one day)
 * ahead, choosing Korean, Russian or English text from GLOBAL.sLocale. SetNoti reads sLocale, so
 * it must run after sLocale is set, as LocalizationMgr.Start does before calling it.
 */
using UnityEngine;
using SA.Common.Pattern;

namespace ELNOVO.Manager
{
    public class NotificationMgr : MonoBehaviour
    {

        public static NotificationMgr Inst;
        void Awake()
        {
            Inst = this;

            Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
        }

        public void SetNoti()
        {
            Debug.Log("SetNoti");
            if (BO.Global.GLOBAL.sLocale.Equals(SystemLanguage.Korean.ToString()))
            {
                Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification("퍼즐 게임이 가득한 동물의 집", "저택에서 동물들이 기다리고 있어요!", 24 * 3600);
            }
            else if (BO.Global.GLOBAL.sLocale.Equals(SystemLanguage.Russian.ToString()))
            {
                Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification("Дом животных с головоломками", "Животные ждут в особняке!", 24 * 3600);
            }
            else
            {
                Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification("Animal house", "Animals are waiting in the mansion!", 24 * 3600);
            }
        }
    }
}
