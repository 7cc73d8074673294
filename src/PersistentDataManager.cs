using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Holds the player's save. It is loaded once from Application.persistentDataPath (a missing or
/// unreadable file gives a new player's save) and written there on Save, through BinaryFormatter.
/// </summary>
public static class PersistentDataManager
{
	public const string SAVE_FILE_NAME = "save.dat";

	private static PersistentData m_Data = null;
	private static string m_LoadedPath = null;

	////
	//// External functions
	////
	public static PersistentData GetData()
	{
		// Loaded once per save folder.
		if (m_Data == null || m_LoadedPath != GetSavePath())
		{
			Load();
		}
		return m_Data;
	}

	public static void Save()
	{
		string path = GetSavePath();
		try
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, GetDataBytes());
		}
		catch (Exception e)
		{
			Debug.LogError("PersistentDataManager: could not write " + path + ": " + e.Message);
		}
	}

	/// <summary>
	/// Replaces the save with a new player's save, and saves it.
	/// </summary>
	public static void Reset()
	{
		m_Data = new PersistentData();
		m_LoadedPath = GetSavePath();
		Save();
	}

	/// <summary>
	/// The bytes of the current save, as written to the file.
	/// </summary>
	public static byte[] GetDataBytes()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			new BinaryFormatter().Serialize(stream, GetData());
			return stream.ToArray();
		}
	}

	/// <summary>
	/// Replaces the save with the given bytes (a downloaded save) and saves it. Bytes that do not
	/// hold a save leave the current one.
	/// </summary>
	public static void SetDataBytes(byte[] data)
	{
		PersistentData newData = FromBytes(data);
		if (newData == null)
		{
			Debug.LogWarning("PersistentDataManager: the given bytes hold no save; kept the current one.");
			return;
		}
		m_Data = newData;
		m_LoadedPath = GetSavePath();
		Save();
	}

	////
	//// Internal
	////
	private static string GetSavePath()
	{
		return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME);
	}

	private static void Load()
	{
		string path = GetSavePath();
		m_LoadedPath = path;
		m_Data = null;

		if (File.Exists(path))
		{
			try
			{
				m_Data = FromBytes(File.ReadAllBytes(path));
			}
			catch (Exception e)
			{
				Debug.LogWarning("PersistentDataManager: could not read " + path + ": " + e.Message);
			}
		}

		if (m_Data == null)
		{
			m_Data = new PersistentData();
		}
	}

	private static PersistentData FromBytes(byte[] data)
	{
		if (data == null || data.Length == 0)
		{
			return null;
		}
		try
		{
			using (MemoryStream stream = new MemoryStream(data))
			{
				return new BinaryFormatter().Deserialize(stream) as PersistentData;
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("PersistentDataManager: unreadable save data: " + e.Message);
			return null;
		}
	}
}
