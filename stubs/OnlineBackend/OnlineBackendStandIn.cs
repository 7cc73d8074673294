// Stand-in for the online backend (GameSparks) behind GameSparksManager: it connects,
// authenticates this device's player (named by the setting GAME_PLAYER_NAME, default "Player",
// with an id made from that name and the device) and serves the sectors of sectors.txt, one after
// the other on each request (wrapping round at the end).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// One sector as the backend sends it.
/// </summary>
public class OnlineSector
{
	public string		Name;
	public int			Crystal;
	public string		OwnerPlayerId;
	// laser defence positions, x and y pairs
	public float[][]	LaserDefenses;
}


/// <summary>
/// The backend connection, the authenticated player and the sector feed. Calls answer at once.
/// </summary>
public static class OnlineBackendStandIn
{
	private static bool					m_bConnected = false;
	private static string				m_PlayerName = null;
	private static string				m_PlayerId = null;
	private static List<OnlineSector>	m_Sectors = null;
	private static int					m_NextSector = 0;


	public static bool			IsConnected
	{
		get { return (m_bConnected); }
	}


	public static bool			IsAuthenticated
	{
		get { return (m_PlayerId != null); }
	}


	public static string		PlayerName
	{
		get { return (m_PlayerName ?? string.Empty); }
	}


	public static string		PlayerId
	{
		get { return (m_PlayerId ?? string.Empty); }
	}


	/// <summary>
	/// Connects (loads the sector data). Returns whether it is connected.
	/// </summary>
	public static bool			Connect()
	{
		if (!m_bConnected)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "OnlineBackend", "sectors.txt");
			if (!File.Exists(path))
			{
				UnityEngine.Debug.Log("Online backend stand-in: no connection (no sector data at " + path + ")");
				return (false);
			}
			m_Sectors = LoadSectors(path);
			m_NextSector = 0;
			m_bConnected = true;
			UnityEngine.Debug.Log("Online backend stand-in: connected, " + m_Sectors.Count + " sectors");
		}
		return (m_bConnected);
	}


	/// <summary>
	/// Device authentication: signs in this device's player.
	/// </summary>
	public static bool			AuthenticateDevice()
	{
		if (!m_bConnected)
		{
			return (false);
		}
		string name = Environment.GetEnvironmentVariable("GAME_PLAYER_NAME");
		m_PlayerName = string.IsNullOrEmpty(name) ? "Player" : name;
		m_PlayerId = MakePlayerId(m_PlayerName + "@" + Environment.MachineName);
		UnityEngine.Debug.Log("Online backend stand-in: authenticated " + m_PlayerName + " (" + m_PlayerId + ")");
		return (true);
	}


	/// <summary>
	/// The next sector in the feed; null when not connected or there are none.
	/// </summary>
	public static OnlineSector	RequestNextSector()
	{
		if (!m_bConnected || m_Sectors.Count == 0)
		{
			return (null);
		}
		OnlineSector sector = m_Sectors[m_NextSector];
		m_NextSector = (m_NextSector + 1) % m_Sectors.Count;
		return (sector);
	}


	/// <summary>
	/// Drops the connection and the player, and restarts the feed (for tests).
	/// </summary>
	public static void			Disconnect()
	{
		m_bConnected = false;
		m_PlayerName = null;
		m_PlayerId = null;
		m_Sectors = null;
		m_NextSector = 0;
	}


	private static List<OnlineSector>	LoadSectors(string path)
	{
		List<OnlineSector> sectors = new List<OnlineSector>();
		foreach (string rawLine in File.ReadAllLines(path))
		{
			string line = rawLine.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			string[] parts = line.Split('|');
			OnlineSector sector = new OnlineSector();
			sector.Name = parts[0].Trim();
			sector.Crystal = int.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
			sector.OwnerPlayerId = parts[2].Trim();
			List<float[]> defenses = new List<float[]>();
			if (parts.Length > 3)
			{
				foreach (string pos in parts[3].Split(';', StringSplitOptions.RemoveEmptyEntries))
				{
					string[] xy = pos.Split(',');
					defenses.Add(new float[] { float.Parse(xy[0].Trim(), CultureInfo.InvariantCulture), float.Parse(xy[1].Trim(), CultureInfo.InvariantCulture) });
				}
			}
			sector.LaserDefenses = defenses.ToArray();
			sectors.Add(sector);
		}
		return (sectors);
	}


	/// <summary>
	/// A stable id for a name: "P" and 8 hex digits (FNV-1a).
	/// </summary>
	private static string		MakePlayerId(string text)
	{
		uint hash = 2166136261;
		foreach (char c in text)
		{
			hash = (hash ^ c) * 16777619;
		}
		return ("P" + hash.ToString("X8"));
	}
}
