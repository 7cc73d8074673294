// Stand-in for the Ultimate Mobile notifications plug-in (UM_NotificationController and
// UM_PushRegistrationResult): it keeps the scheduled local notifications with their ids and times,
// cancels them, and hands out a device push id.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The answer to RetrieveDevicePushId.
/// </summary>
public class UM_PushRegistrationResult
{
	public bool			IsSucceeded;
	public string		deviceId;
}


/// <summary>
/// One scheduled local notification.
/// </summary>
public class UM_LocalNotificationTemplate
{
	public int			Id;
	public DateTime		FireDate;
}


/// <summary>
/// Reached through SA.Common.Pattern.Singleton&lt;UM_NotificationController&gt;.Instance.
/// </summary>
public class UM_NotificationController
{
	public static event Action<UM_PushRegistrationResult>	OnPushIdLoadResult;

	private List<UM_LocalNotificationTemplate>	m_Scheduled = new List<UM_LocalNotificationTemplate>();
	private int									m_NextId = 1;


	/// <summary>
	/// The notifications still scheduled (for tests).
	/// </summary>
	public IReadOnlyList<UM_LocalNotificationTemplate>	ScheduledNotifications
	{
		get { return (m_Scheduled); }
	}


	public int			ScheduleLocalNotification(string title, string message, int seconds)
	{
		UM_LocalNotificationTemplate notification = new UM_LocalNotificationTemplate();
		notification.Id = m_NextId++;
		notification.FireDate = DateTime.Now.AddSeconds(seconds);
		m_Scheduled.Add(notification);
		Debug.Log("Notification stand-in: #" + notification.Id + " \"" + title + "\" in " + seconds + "s");
		return (notification.Id);
	}


	public void			CancelLocalNotification(int id)
	{
		m_Scheduled.RemoveAll(n => n.Id == id);
	}


	public void			CancelAllLocalNotifications()
	{
		m_Scheduled.Clear();
	}


	public void			RetrieveDevicePushId()
	{
		string device = Environment.GetEnvironmentVariable("GAME_DEVICE_NAME");
		if (string.IsNullOrEmpty(device))
		{
			device = Environment.MachineName;
		}
		UM_PushRegistrationResult result = new UM_PushRegistrationResult();
		result.IsSucceeded = true;
		result.deviceId = "device-token-" + device;
		if (OnPushIdLoadResult != null)
		{
			OnPushIdLoadResult(result);
		}
	}
}
