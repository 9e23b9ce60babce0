// Stand-in for Ultimate Mobile's UM_NotificationController: prints the local notifications it is given.
using SA.Common.Pattern;
using UnityEngine;

public class UM_NotificationController : Singleton<UM_NotificationController>
{
	public void ScheduleLocalNotification (string _title, string _message, int _seconds)
	{
		Debug.Log ("[Notification] in " + _seconds + " s: " + _title + " / " + _message);
	}

	public void CancelAllLocalNotifications ()
	{
		Debug.Log ("[Notification] all cancelled");
	}
}
