// Stand-in for the cloud-save service (Google Play saved games): snapshots are kept in a folder on
// this machine that the setting GAME_CLOUD_DIR names (default a folder under the local application
// data), each with its bytes, modification time and device name (the setting GAME_DEVICE_NAME,
// default the machine name). Each device's last downloaded, resolved or written snapshot is
// recorded: a save replaces the newest snapshot when this device has seen it, otherwise it is
// written beside it and makes a conflict, as the service would: the conflict listener is called and
// the list shows the conflicting snapshots until one is chosen. A folder that can't be reached (the setting
// points at a file, or it can't be created) fails every call with a connection error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// One stored snapshot's description.
/// </summary>
public class CloudSnapshotInfo
{
	public string		Id;
	public DateTime		ModificationTime;
	public string		DeviceName;
}


/// <summary>
/// The cloud-save service. Calls answer at once; a false return means a connection error.
/// </summary>
public static class CloudSaveStandIn
{
	public const string			CONNECTION_ERROR = "Cloud save service unreachable";

	private static Action		m_ConflictListener = null;


	/// <summary>
	/// This device's name, as the snapshots record it.
	/// </summary>
	public static string		DeviceName
	{
		get
		{
			string name = Environment.GetEnvironmentVariable("GAME_DEVICE_NAME");
			return (string.IsNullOrEmpty(name) ? Environment.MachineName : name);
		}
	}


	/// <summary>
	/// The folder that holds the snapshots.
	/// </summary>
	public static string		CloudFolder
	{
		get
		{
			string dir = Environment.GetEnvironmentVariable("GAME_CLOUD_DIR");
			if (string.IsNullOrEmpty(dir))
			{
				dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SpaceDefence", "CloudSave");
			}
			return (dir);
		}
	}


	public static void			SetConflictListener(Action listener)
	{
		m_ConflictListener = listener;
	}


	/// <summary>
	/// Writes this device's snapshot of the named save. Returns false on a connection error.
	/// </summary>
	public static bool			Save(string saveName, byte[] data, DateTime modificationTime)
	{
		string folder = GetSaveFolder(saveName);
		if (folder == null)
		{
			return (false);
		}

		List<CloudSnapshotInfo> snapshots = List(saveName);
		if (snapshots == null)
		{
			return (false);
		}
		string device = DeviceName;
		string id = snapshots.Count > 0 && snapshots[0].Id == GetSeen(folder) ? snapshots[0].Id : MakeId(device) + "-" + DateTime.UtcNow.Ticks;
		try
		{
			File.WriteAllBytes(Path.Combine(folder, id + ".bin"), data);
			File.WriteAllText(Path.Combine(folder, id + ".info"),
				modificationTime.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture) + "\n" + device + "\n", Encoding.UTF8);
			SetSeen(folder, id);
		}
		catch (Exception)
		{
			return (false);
		}

		if (List(saveName).Count > 1)
		{
			UnityEngine.Debug.Log("Cloud save stand-in: conflict, " + saveName + " was written from more than one device");
			if (m_ConflictListener != null)
			{
				m_ConflictListener();
			}
		}
		return (true);
	}


	/// <summary>
	/// The snapshots of the named save, newest first (more than one means a conflict); null on a
	/// connection error.
	/// </summary>
	public static List<CloudSnapshotInfo>	List(string saveName)
	{
		string folder = GetSaveFolder(saveName);
		if (folder == null)
		{
			return (null);
		}

		List<CloudSnapshotInfo> snapshots = new List<CloudSnapshotInfo>();
		try
		{
			foreach (string infoFile in Directory.GetFiles(folder, "*.info"))
			{
				string[] lines = File.ReadAllLines(infoFile, Encoding.UTF8);
				CloudSnapshotInfo info = new CloudSnapshotInfo();
				info.Id = Path.GetFileNameWithoutExtension(infoFile);
				info.ModificationTime = DateTime.Parse(lines[0], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime();
				info.DeviceName = lines.Length > 1 ? lines[1] : string.Empty;
				snapshots.Add(info);
			}
		}
		catch (Exception)
		{
			return (null);
		}
		snapshots.Sort((a, b) => b.ModificationTime.CompareTo(a.ModificationTime));
		return (snapshots);
	}


	/// <summary>
	/// A snapshot's bytes; null on a connection error or when it is gone.
	/// </summary>
	public static byte[]		Load(string saveName, string id)
	{
		string folder = GetSaveFolder(saveName);
		if (folder == null)
		{
			return (null);
		}
		try
		{
			byte[] data = File.ReadAllBytes(Path.Combine(folder, id + ".bin"));
			SetSeen(folder, id);
			return (data);
		}
		catch (Exception)
		{
			return (null);
		}
	}


	/// <summary>
	/// Resolves a conflict: keeps the chosen snapshot and drops the others.
	/// </summary>
	public static bool			Resolve(string saveName, string keepId)
	{
		List<CloudSnapshotInfo> snapshots = List(saveName);
		if (snapshots == null || !snapshots.Exists(s => s.Id == keepId))
		{
			return (false);
		}
		string folder = GetSaveFolder(saveName);
		try
		{
			foreach (CloudSnapshotInfo snapshot in snapshots)
			{
				if (snapshot.Id != keepId)
				{
					File.Delete(Path.Combine(folder, snapshot.Id + ".info"));
					File.Delete(Path.Combine(folder, snapshot.Id + ".bin"));
				}
			}
			SetSeen(folder, keepId);
		}
		catch (Exception)
		{
			return (false);
		}
		return (true);
	}


	private static string		GetSaveFolder(string saveName)
	{
		try
		{
			string folder = Path.Combine(CloudFolder, MakeId(saveName));
			Directory.CreateDirectory(folder);
			return (folder);
		}
		catch (Exception)
		{
			UnityEngine.Debug.Log("Cloud save stand-in: " + CONNECTION_ERROR);
			return (null);
		}
	}


	/// <summary>
	/// The snapshot this device last downloaded, resolved or wrote (null when none).
	/// </summary>
	private static string		GetSeen(string folder)
	{
		string file = Path.Combine(folder, MakeId(DeviceName) + ".seen");
		return (File.Exists(file) ? File.ReadAllText(file) : null);
	}


	private static void			SetSeen(string folder, string id)
	{
		File.WriteAllText(Path.Combine(folder, MakeId(DeviceName) + ".seen"), id);
	}


	/// <summary>
	/// A file-name-safe form of a name.
	/// </summary>
	private static string		MakeId(string name)
	{
		StringBuilder id = new StringBuilder();
		foreach (char c in name)
		{
			id.Append(char.IsLetterOrDigit(c) || c == '-' || c == '_' ? c : '_');
		}
		return (id.ToString());
	}
}
