/*
 * Static campaign tables of per-level completion rewards and per-level required structures, both
 * keyed by campaign and a 1-based level number. Only campaign 1 is defined, and any other input
 * yields null.
 */
using UnityEngine;

public static class CampaignData
{
	/// <summary>
	/// Each constructor fills one unlock kind and sets the others to their none values:
	/// StructureType.Unknown, StationAbilityType.Unknown or -1. An int literal as the second
	/// argument selects the endless-level overload.
	/// </summary>
	public class Reward
	{
		public int m_Bucks;
		public StructureType m_StructureUnlock;
		public StationAbilityType m_StationAbilityUnlock;
		public int m_EndlessLevelUnlock;

		public Reward(int bucks, StructureType structureUnlock )
		{
			m_Bucks = bucks;
			m_StructureUnlock = structureUnlock;
			m_StationAbilityUnlock = StationAbilityType.Unknown;
			m_EndlessLevelUnlock = -1;
		}

		public Reward(int bucks, StationAbilityType stationAbilityUnlock )
		{
			m_Bucks = bucks;
			m_StructureUnlock = StructureType.Unknown;
			m_StationAbilityUnlock = stationAbilityUnlock;
			m_EndlessLevelUnlock = -1;
		}
		
		public Reward(int bucks, int endlessLevelUnlock)
		{
			m_Bucks = bucks;
			m_StructureUnlock = StructureType.Unknown;
			m_StationAbilityUnlock = StationAbilityType.Unknown;
			m_EndlessLevelUnlock = endlessLevelUnlock;
		}
	}

	private static Reward[] m_Rewards = 
	{
		new Reward(100, StructureType.Miner ),
		new Reward(100, StructureType.LaserTurret ),
		new Reward(100, StructureType.Shipyard ),
		new Reward(100, StructureType.RepairStation ),
		new Reward(120, 1 ),
		new Reward(120, StructureType.MissileTurret ),
		new Reward(120, StructureType.InterceptorTurret ),
		new Reward(120, 2 ),
		new Reward(120, StructureType.PowerGenerator ),
		new Reward(150, StructureType.Refinery ),
		new Reward(120, StructureType.BeamTurret ),
		new Reward(120, StructureType.Radar ),
		new Reward(120, 3 ),
		new Reward(120, StructureType.RailgunTurret ),
		new Reward(150, 4 ),
		new Reward(150, StationAbilityType.Nova ),
		new Reward(150, 5 ),
		new Reward(200, -1)
	};

	/// <summary>
	/// Level is 1-based, so level 1 returns m_Rewards[0], the Miner unlock, and level 5 returns the
	/// endless level 1 unlock. The shared table instance is returned, so changes a caller makes to
	/// it persist.
	/// </summary>
	public static Reward GetReward(int campaign, int level )
	{
		if(campaign == 1)
		{
			if(level >= 1 && level <= m_Rewards.Length)
			{
				return m_Rewards[level-1];
			}
		}
		return null;
	}


    /// <summary>
    /// Returns a new array on each call, and null rather than an empty array for levels with no
    /// requirements.
    /// </summary>
    public static StructureType[] GetRequiredStructuresForLevel(int campaign, int level)
    {
        if (campaign == 1)
        {
            if (level == 2)
            {
                return new StructureType[] { StructureType.Miner };
            }
            else if (level == 9)
            {
                return new StructureType[] { StructureType.Shipyard };
            }
        }

        return null;
    }
}
