/*
 * Schedules and cancels local reminder notifications and registers the device for push. Each
 * reminder kind keeps the id of its one pending notification in persistent data. Updating a
 * reminder cancels the stored id, clears it, schedules a fresh notification and stores the new id,
 * so at most one of each kind is pending. Init runs once: it asks the notification controller for
 * a push id and forwards that id to the server through CommsManager when it arrives.
 */
using SA.Common.Pattern;
using UnityEngine;

public static class NotificationManager
{
	/// <summary>
	/// Makes Init run its body only once, so the push-id handler is subscribed a single time.
	/// </summary>
	private static bool					m_bInitDone = false;


	public static void					Init()
	{
		if (!m_bInitDone)
		{
			ResetApplicationBadgeNumber();

			// Init push callbacks (used on both Android and iOS)
			InitPush();

			m_bInitDone = true;
		}
	}


	public static void					UpdateDailyQuestNotifications()
	{
		PersistentData		data = PersistentDataManager.GetData();

		// cancel any pending and clear the stored ID
		CancelPendingNotification(data.DailyQuestGetNotificationID());
		// Cleared even when no new reminder is scheduled, so the stored id does not point at the
		// cancelled notification.
		data.DailyQuestClearNotificationID();

		// send a new notification if applicable
		if (DailyQuestManager.GetNumAvailableQuestSlots() > 0)
		{
			// Scheduled one day ahead, and only while at least one quest slot is free; persistent
			// data is saved only on this branch.
			int nid = SendLocalNotification(Utils.SystemGetTimeSecondsForOneDay(), TextDataManager.GetText("DailyQuestNotificationTitle"),
				TextDataManager.GetText("DailyQuestNotification"));
			data.DailyQuestSetNotificationID(nid);
			PersistentDataManager.Save();
		}
	}


	public static void					SendTimedRewardNotification(int secondsDelay)
	{
		PersistentData		data = PersistentDataManager.GetData();

		// cancel any pending and clear the stored ID
		CancelPendingNotification(data.TimedRewardGetNotificationID());
		data.TimedRewardClearNotificationID();

		// send a new notification
		int nid = SendLocalNotification(secondsDelay, TextDataManager.GetText("TimedRewardNotificationTitle"),
			TextDataManager.GetText("TimedRewardNotification"));
		data.TimedRewardSetNotificationID(nid);
		PersistentDataManager.Save();
	}


	// local notification (dynamic)

	public static int					SendLocalNotification(int secondsDelay, string titleText, string messageText)
	{
		return Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(
			titleText,
			messageText,
			secondsDelay);
	}


	// canceling notifications

	public static void					CancelPendingNotification(int id)
	{
		// Negative ids are taken as "nothing pending" and skipped.
		if (id >= 0)
		{
			Singleton<UM_NotificationController>.Instance.CancelLocalNotification(id);
		}
	}


	public static void					CancelAllPendingNotifications()
	{
		Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
	}


	public static void					ResetApplicationBadgeNumber()
	{
	}


	private static void					InitPush()
	{
		UM_NotificationController.OnPushIdLoadResult	+= OnPushIdLoaded;
		// The handler is subscribed before the request, so a result raised during
		// RetrieveDevicePushId still reaches it.
		Singleton<UM_NotificationController>.Instance.RetrieveDevicePushId();
	}


	private static void					OnPushIdLoaded(UM_PushRegistrationResult res)
	{
		if (res.IsSucceeded)
		{
			// A failed registration sends nothing and is not logged.
			CommsManager.SendNotificationDeviceToken(res.deviceId, DeviceTokenSendCB);
		}
	}


	private static void					DeviceTokenSendCB(WWW result)
	{
		if (result.error != null)
		{
			Debug.Log("Send Device Token Comms Error: " + result.error);
		}
		else
		{
			Debug.Log("Send Device Token Comms Success: " + result.text);
		}
	}
}
