/*
 * Maps a dialog, keyed by campaign, level and dialog ID, to a camera move.
 * TriggerCameraMoveForDialog reads the selected campaign, level and game mode from
 * PersistentDataManager. It scans the static table for the first matching CameraMove and passes it
 * to TriggerCameraMove. That method resolves a target position from a named scene object or a
 * fixed point, may spawn a radar ping there, and starts the camera lerp with the entry's zoom.
 * Nothing happens outside campaign mode or when no entry matches.
 */
using UnityEngine;

/// <summary>
/// One table entry keyed by its campaign, level and ID. TriggerCameraMove uses the target name when
/// m_TargetObjectName is non-null and m_TargetPosition otherwise.
/// </summary>
public class CameraMove
{
	public int		m_Campaign			= 1;
	public int		m_Level				= 1;
	public int		m_ID				= 0;
	public Vector3	m_TargetPosition	= Vector3.zero;
	public string	m_TargetObjectName;
	public float	m_TargetZoom		= 1.0f;				// 1.0 is default value
	public float	m_TargetForcePingTime;					// If non-zero then force a ping at the target position for the specified time

    /// <summary>
    /// Leaves m_TargetPosition at zero and m_TargetForcePingTime at 0, so a found object gets the
    /// 5-second default ping. A null name sends the entry down the fixed-position branch instead.
    /// </summary>
    public CameraMove(int campaign, int level, int id, string targetObjectName, float zoom)
    {
        m_Campaign = campaign;
        m_Level = level;
        m_ID = id;
        m_TargetObjectName = targetObjectName;
        m_TargetZoom = zoom;
    }

	/// <summary>
	/// Leaves m_TargetObjectName null, which selects the fixed-position branch; a ping is spawned
	/// only when forcePingTime is above 0.
	/// </summary>
	public CameraMove(int campaign, int level, int id, Vector3 targetPosition, float zoom, float forcePingTime = 0.0f)
	{
		m_Campaign = campaign;
		m_Level = level;
		m_ID = id;
		m_TargetPosition = targetPosition;
		m_TargetZoom = zoom;
		m_TargetForcePingTime = forcePingTime;
	}
}

public static class CameraMoveData
{
	/// <summary>
	/// The lookup is linear, so where two entries share a key the earlier one wins. Example: key
	/// (1, 1, 6) moves to (-8, 7, 0) at zoom 0.6 and pings there for 10 seconds.
	/// </summary>
	private static CameraMove[] m_CampaignCameraMoves = {
		new CameraMove(1, 0,  2, new Vector3(0.0f, 0.0f, 0.0f), 0.4f),
		new CameraMove(1, 0,  3, "AsteroidObjective", 0.5f),
		new CameraMove(1, 0,  4, "RailgunTurretObjective", 0.5f),
		new CameraMove(1, 0,  6, new Vector3(0.0f, 0.0f, 0.0f), 1.0f),
		new CameraMove(1, 1,  5, "MinerObjective", 0.4f),
		new CameraMove(1, 1,  6, new Vector3(-8.0f, 7.0f, 0.0f), 0.6f, 10.0f),
		new CameraMove(1, 1, 16, new Vector3(0.0f, 0.0f, 0.0f), 0.9f),
		new CameraMove(1, 1, 21, "MinerObjective", 0.4f),
		new CameraMove(1, 1, 33, new Vector3(0.0f, 0.0f, 0.0f), 1.0f),
		new CameraMove(1, 2,  2, "AsteroidObjective", 0.5f),
		new CameraMove(1, 2,  4, "LaserTurretObjective2", 0.8f),
		new CameraMove(1, 3,  2, "ShipyardObjective", 0.6f),
		new CameraMove(1, 4,  1, "RepairStationObjective", 0.5f),
		new CameraMove(1, 4,  3, new Vector3(5.0f, 0.0f, 0.0f), 1.0f),
		new CameraMove(1, 5,  1, "FriendlyOutpostObjective", 0.5f),
		new CameraMove(1, 5,  3, "AsteroidObjective", 0.8f), 
		new CameraMove(1, 5,  4, new Vector3(5.0f, 0.0f, 0.0f), 1.0f),
		new CameraMove(1, 6,  3, "MissileTurretObjective", 0.4f),
		new CameraMove(1, 7,  3, "InterceptorTurretObjective1", 0.4f),
		new CameraMove(1, 7,  4, "InterceptorTurretObjective2", 0.4f),
		new CameraMove(1, 7,  5, new Vector3(0.0f, 0.0f, 0.0f), 1.0f),
		new CameraMove(1, 8,  3, "FriendlyOutpostObjective", 0.5f),
		new CameraMove(1, 8,  4, new Vector3(0.0f, 0.0f, 0.0f), 0.9f),
		new CameraMove(1, 9,  2, "EnemyStationObjective", 0.5f),
		new CameraMove(1, 9,  4, "PowerGeneratorObjective1", 0.8f),
		new CameraMove(1, 10, 2, "RefineryObjective", 0.8f),
		new CameraMove(1, 10, 3, new Vector3(0.0f, 0.0f, 0.0f), 1.0f),
		new CameraMove(1, 11, 2, "BeamTurretObjective", 0.4f),
		new CameraMove(1, 11, 4, new Vector3(0.0f, 0.0f, 0.0f), 1.0f),
		new CameraMove(1, 13, 2, "AsteroidObjective", 1.2f),
		new CameraMove(1, 13, 4, "EnemyStationObjective", 1.3f),
		new CameraMove(1, 13, 5, new Vector3(0.0f, 0.0f, 0.0f), 1.0f),
		new CameraMove(1, 14, 5, "RailgunTurretObjective", 0.8f),
		new CameraMove(1, 14, 7, new Vector3(0.0f, 0.0f, 0.0f), 1.0f)
	};

	public static void TriggerCameraMoveForDialog(int dialogID)
	{
		// Check cameramove structures for campaign level and dialog ID
		PersistentData instData = PersistentDataManager.GetData();
		int campaign = instData.SelectedCampaignGet();
		int level = instData.SelectedLevelGet();

		if(instData.SelectedGameModeGet()==GameMode.Campaign)
		{
			for(int i=0; i<m_CampaignCameraMoves.Length;++i)
			{
				if(m_CampaignCameraMoves[i].m_Campaign == campaign && m_CampaignCameraMoves[i].m_Level == level && m_CampaignCameraMoves[i].m_ID == dialogID)
				{
					TriggerCameraMove(m_CampaignCameraMoves[i] );
					return;
				}
			}
		}

	}

	private static void TriggerCameraMove(CameraMove moveData )
	{
        Vector3 targetPosition = Vector3.zero;

        if ( moveData.m_TargetObjectName != null )
        {
            GameObject target = GameObject.Find( moveData.m_TargetObjectName );
            if ( target != null )
            {
                targetPosition = target.transform.position;
                // Every name-based entry in the table comes from the constructor that leaves the
                // ping time at 0, so each one pings for 5 seconds.
                float pingTime = (moveData.m_TargetForcePingTime > 0f) ? moveData.m_TargetForcePingTime : 5f;
                FXManager.SpawnRadarPing(target.transform, pingTime);
            }
            else
            {
                // The position stays Vector3.zero, so the camera still lerps, to the origin.
                Debug.Log( "Camera Move Target not found: " + moveData.m_TargetObjectName );
            }
        }
		else
		{
			targetPosition = moveData.m_TargetPosition;
			// Force radar ping if requested
			if(moveData.m_TargetForcePingTime>0.0f)
			{
				// The ping is anchored to a new empty GameObject named PingTarget placed at the
				// fixed position, because SpawnRadarPing is given a Transform.
				GameObject target = new GameObject();
				if(target)
				{
					target.name = "PingTarget";
					target.transform.position = targetPosition;
					FXManager.SpawnRadarPing(target.transform, moveData.m_TargetForcePingTime );
				}
			}
		}

        GameCameraController.StartCameraLerp( targetPosition, moveData.m_TargetZoom );
    }
}
