using UnityEngine;

/// <summary>
/// The online backend: the connection, this device's authenticated player and the sector to play.
/// It connects and authenticates at first use (and again after a lost connection). With GlobalDefines.DEBUG_FORCE_OFFLINE_SECTOR_DATA
/// set, sector requests give a built-in offline sector instead of asking the backend.
/// </summary>
public static class GameSparksManager
{
	private static SectorData		m_CurrentSectorData = null;


	////
	//// Status
	////

	public static bool				IsConnected()
	{
		Init();
		return (OnlineBackendStandIn.IsConnected);
	}


	public static bool				IsPlayerAuthenticated()
	{
		Init();
		return (OnlineBackendStandIn.IsAuthenticated);
	}


	/// <summary>
	/// Game Center exists only on iOS devices.
	/// </summary>
	public static bool				IsPlayerGameCenterAuthenticated()
	{
		return (false);
	}


	public static string			GetPlayerName()
	{
		Init();
		return (OnlineBackendStandIn.PlayerName);
	}


	public static string			GetPlayerID()
	{
		Init();
		return (OnlineBackendStandIn.PlayerId);
	}


	////
	//// Sectors
	////

	/// <summary>
	/// Null until a sector has been received.
	/// </summary>
	public static SectorData		GetCurrentSectorData()
	{
		return (m_CurrentSectorData);
	}


	public static void				NextSector()
	{
		CommsRequestSectorData();
	}


	/// <summary>
	/// Asks for the next sector, which becomes the current one.
	/// </summary>
	public static void				CommsRequestSectorData()
	{
		if (GlobalDefines.DEBUG_FORCE_OFFLINE_SECTOR_DATA)
		{
			m_CurrentSectorData = CreateOfflineSectorData();
		}
		else
		{
			Init();
			OnlineSector sector = OnlineBackendStandIn.RequestNextSector();
			if (sector == null)
			{
				Debug.Log("Sector request failed: not connected");
				return;
			}
			SectorData data = new SectorData();
			data.name = sector.Name;
			data.crystalCurrent = sector.Crystal;
			data.ownerPlayerID = sector.OwnerPlayerId;
			data.opponentLaserDefenses = new Vector2[sector.LaserDefenses.Length];
			for (int i = 0; i < sector.LaserDefenses.Length; i++)
			{
				data.opponentLaserDefenses[i] = new Vector2(sector.LaserDefenses[i][0], sector.LaserDefenses[i][1]);
			}
			m_CurrentSectorData = data;
		}
		Debug.Log("Sector: " + m_CurrentSectorData.name + " crystal " + m_CurrentSectorData.crystalCurrent + " owner " + m_CurrentSectorData.ownerPlayerID);
	}


	////
	//// Helpers
	////

	private static void				Init()
	{
		if (!OnlineBackendStandIn.IsConnected && OnlineBackendStandIn.Connect())
		{
			OnlineBackendStandIn.AuthenticateDevice();
		}
	}


	private static SectorData		CreateOfflineSectorData()
	{
		SectorData data = new SectorData();
		data.name = "Offline Sector";
		data.crystalCurrent = 1000;
		data.ownerPlayerID = "OfflineOpponent";
		data.opponentLaserDefenses = new Vector2[] { new Vector2(10.0f, 5.0f), new Vector2(-10.0f, 5.0f), new Vector2(0.0f, -12.0f) };
		return (data);
	}
}
