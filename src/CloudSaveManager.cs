using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Backs the save up to the cloud-save service and brings it back: one named save, listed as its
/// snapshots (more than one while devices conflict). Every callback may be null.
/// </summary>
public static class CloudSaveManager
{
	public delegate void CloudResultCallback(bool bSuccess);
	public delegate void CloudDataCallback(bool bSuccess, byte[] data);
	public delegate void CloudConflictCallback();

	private const string			SAVE_NAME = "SpaceDefenceSave";

	/// <summary>
	/// The image the service shows beside the save.
	/// </summary>
	public static Texture2D			SAVE_ICON = null;

	private static List<CloudSnapshotInfo>	m_Saves = new List<CloudSnapshotInfo>();
	private static CloudConflictCallback	m_ConflictListener = null;


	////
	//// Requests
	////

	public static void				SetAndroidConflictListener(CloudConflictCallback listener)
	{
		m_ConflictListener = listener;
		CloudSaveStandIn.SetConflictListener(OnConflict);
	}


	/// <summary>
	/// Uploads the current save with the time and this device's name.
	/// </summary>
	public static void				SaveToCloud(CloudResultCallback callback)
	{
		byte[] data = PersistentDataManager.GetDataBytes();
		bool bSuccess = CloudSaveStandIn.Save(SAVE_NAME, data, DateTime.Now);
		Debug.Log("Cloud save " + (bSuccess ? "uploaded from " + CloudSaveStandIn.DeviceName : "failed: " + CloudSaveStandIn.CONNECTION_ERROR));
		SendResult(callback, bSuccess);
	}


	public static void				DownloadSavedGamesList(CloudResultCallback callback)
	{
		List<CloudSnapshotInfo> saves = CloudSaveStandIn.List(SAVE_NAME);
		if (saves == null)
		{
			m_Saves = new List<CloudSnapshotInfo>();
			Debug.Log("Cloud save list failed: " + CloudSaveStandIn.CONNECTION_ERROR);
			SendResult(callback, false);
			return;
		}
		m_Saves = saves;
		Debug.Log("Cloud saves: " + m_Saves.Count + (IsCloudSaveConflicted() ? " (conflicted)" : string.Empty));
		SendResult(callback, true);
	}


	public static int				GetNumSaves()
	{
		return (m_Saves.Count);
	}


	public static string			GetModificationTimeString(int index)
	{
		if (index < 0 || index >= m_Saves.Count)
		{
			return (string.Empty);
		}
		return (m_Saves[index].ModificationTime.ToString("yyyy-MM-dd HH:mm:ss"));
	}


	public static string			GetDeviceString(int index)
	{
		if (index < 0 || index >= m_Saves.Count)
		{
			return (string.Empty);
		}
		return (m_Saves[index].DeviceName);
	}


	public static void				DownloadSavedGameData(int index, CloudDataCallback callback)
	{
		byte[] data = null;
		if (index >= 0 && index < m_Saves.Count)
		{
			data = CloudSaveStandIn.Load(SAVE_NAME, m_Saves[index].Id);
		}
		if (callback != null)
		{
			callback(data != null, data);
		}
	}


	/// <summary>
	/// True while the last list holds snapshots from more than one device.
	/// </summary>
	public static bool				IsCloudSaveConflicted()
	{
		return (m_Saves.Count > 1);
	}


	/// <summary>
	/// Keeps the chosen snapshot of the conflicting ones.
	/// </summary>
	public static void				ResolveConflictedSave(int index, CloudResultCallback callback)
	{
		bool bSuccess = false;
		if (index >= 0 && index < m_Saves.Count)
		{
			bSuccess = CloudSaveStandIn.Resolve(SAVE_NAME, m_Saves[index].Id);
		}
		SendResult(callback, bSuccess);
	}


	////
	//// Helpers
	////

	private static void				OnConflict()
	{
		if (m_ConflictListener != null)
		{
			m_ConflictListener();
		}
	}


	private static void				SendResult(CloudResultCallback callback, bool bSuccess)
	{
		if (callback != null)
		{
			callback(bSuccess);
		}
	}
}
