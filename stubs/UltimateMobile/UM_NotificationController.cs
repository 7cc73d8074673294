// Stand-in for the Ultimate Mobile notifications plug-in (UM_NotificationController and
// UM_PushRegistrationResult): it keeps the scheduled local notifications with their ids and times,
// cancels them, and hands out a device push id. Like a device's OS, it keeps them (and the next id)
// across app runs, in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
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
		get { Load(); return (m_Scheduled); }
	}


	public int			ScheduleLocalNotification(string title, string message, int seconds)
	{
		Load();
		UM_LocalNotificationTemplate notification = new UM_LocalNotificationTemplate();
		notification.Id = m_NextId++;
		notification.FireDate = DateTime.Now.AddSeconds(seconds);
		m_Scheduled.Add(notification);
		Save();
		Debug.Log("Notification stand-in: #" + notification.Id + " \"" + title + "\" in " + seconds + "s");
		return (notification.Id);
	}


	public void			CancelLocalNotification(int id)
	{
		Load();
		m_Scheduled.RemoveAll(n => n.Id == id);
		Save();
	}


	public void			CancelAllLocalNotifications()
	{
		Load();
		m_Scheduled.Clear();
		Save();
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


	////
	//// The device's store: the next id on the first line, then "id fireDateTicks" a line
	////

	private static string	StorePath
	{
		get { return (Path.Combine(Application.persistentDataPath, "notifications.txt")); }
	}


	private void		Load()
	{
		m_Scheduled.Clear();
		m_NextId = 1;
		if (!File.Exists(StorePath))
		{
			return;
		}
		string[] lines = File.ReadAllLines(StorePath);
		m_NextId = int.Parse(lines[0], CultureInfo.InvariantCulture);
		for (int i = 1; i < lines.Length; i++)
		{
			string[] parts = lines[i].Split(' ');
			UM_LocalNotificationTemplate notification = new UM_LocalNotificationTemplate();
			notification.Id = int.Parse(parts[0], CultureInfo.InvariantCulture);
			notification.FireDate = new DateTime(long.Parse(parts[1], CultureInfo.InvariantCulture));
			m_Scheduled.Add(notification);
		}
	}


	private void		Save()
	{
		List<string> lines = new List<string>();
		lines.Add(m_NextId.ToString(CultureInfo.InvariantCulture));
		foreach (UM_LocalNotificationTemplate n in m_Scheduled)
		{
			lines.Add(n.Id.ToString(CultureInfo.InvariantCulture) + " " + n.FireDate.Ticks.ToString(CultureInfo.InvariantCulture));
		}
		Directory.CreateDirectory(Path.GetDirectoryName(StorePath));
		File.WriteAllLines(StorePath, lines);
	}
}
