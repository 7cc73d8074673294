using UnityEngine;

/// <summary>
/// One level goal. It waits Inactive until ObjectiveManager.ActivateObjective, then
/// CheckCompletion (once a frame) turns it Complete or Failed.
/// </summary>
public class Objective
{
	public enum Status
	{
		Inactive = 0,
		Active,
		Complete,
		Failed,
	}

	public enum Type
	{
		DestroyAllWaves = 0,	// every enemy wave of the level spawned and destroyed
		SurviveTime,			// the station still stands m_Value seconds after activation
		MineCrystal,			// m_Value crystal mined from the asteroids
		BuildStructure,			// m_Value finished structures of m_StructureType
		MineAllAsteroids,		// no asteroid left with crystal
		ProtectOutposts,		// all waves destroyed; fails once every outpost is lost
		DestroyOpponent,		// online: the opponent's structures destroyed (or m_Value crystal mined when the sector has no owner)
	}

	public int m_ID;
	public Type m_Type;
	public Status m_Status = Status.Inactive;
	public string m_TextKey = string.Empty;		// TextDataManager key shown when activated; empty shows nothing
	public float m_Value;
	public StructureType m_StructureType = StructureType.Unknown;

	protected float m_ActiveTime;
	protected bool m_bOutpostsSeen;
	protected bool m_bOpponentSeen;

	private const float DEBUG_QUICK_OBJECTIVE_TIME = 5.0f;

	public Objective(int id, Type type, float value, string textKey)
	{
		m_ID = id;
		m_Type = type;
		m_Value = value;
		m_TextKey = textKey;
	}

	public Objective(int id, StructureType structureType, int count, string textKey)
	{
		m_ID = id;
		m_Type = Type.BuildStructure;
		m_StructureType = structureType;
		m_Value = count;
		m_TextKey = textKey;
	}

	/// <summary>
	/// A fresh, inactive copy of a table entry.
	/// </summary>
	public Objective(Objective source)
	{
		m_ID = source.m_ID;
		m_Type = source.m_Type;
		m_Value = source.m_Value;
		m_StructureType = source.m_StructureType;
		m_TextKey = source.m_TextKey;
	}

	////
	//// External functions
	////
	public void Activate()
	{
		// Only an inactive objective starts; a repeat call does not restart it.
		if (m_Status == Status.Inactive)
		{
			m_Status = Status.Active;
			m_ActiveTime = 0.0f;
		}
	}

	/// <summary>
	/// Updates an active objective. True only on the call that turns it Complete or Failed.
	/// </summary>
	public bool CheckCompletion()
	{
		if (m_Status != Status.Active)
		{
			return false;
		}

		m_ActiveTime += Time.deltaTime;

		if (IsFailed())
		{
			m_Status = Status.Failed;
			return true;
		}

		bool bComplete;
		if (GlobalDefines.DEBUG_QUICK_OBJECTIVES)
		{
			bComplete = m_ActiveTime >= DEBUG_QUICK_OBJECTIVE_TIME;
		}
		else
		{
			bComplete = IsComplete();
		}

		if (bComplete)
		{
			m_Status = Status.Complete;
			PlayerManager.AddObjectiveMet();
			return true;
		}
		return false;
	}

	/// <summary>
	/// The progress line under the objective, e.g. "Crystal mined: 120/500".
	/// </summary>
	public string GetGoalText()
	{
		switch (m_Type)
		{
			case Type.DestroyAllWaves:
			case Type.ProtectOutposts:
				return string.Format(TextDataManager.GetText("Goal_Waves"), EnemyManager.GetNumWavesDestroyed(), GetNumWaves());

			case Type.SurviveTime:
			{
				int seconds = Mathf.CeilToInt(Mathf.Max(0.0f, m_Value - m_ActiveTime));
				return string.Format(TextDataManager.GetText("Goal_Time"), (seconds / 60) + ":" + (seconds % 60).ToString("00"));
			}

			case Type.MineCrystal:
				return string.Format(TextDataManager.GetText("Goal_Crystal"), Mathf.Min(PlayerManager.GetCrystalMined(), (int)m_Value), (int)m_Value);

			case Type.BuildStructure:
				return string.Format(TextDataManager.GetText("Goal_Build"), Mathf.Min(GetNumBuilt(), (int)m_Value), (int)m_Value);

			case Type.MineAllAsteroids:
				return string.Format(TextDataManager.GetText("Goal_Asteroids"), AsteroidManager.GetAsteroidsRemaining());

			case Type.DestroyOpponent:
				if (m_bOpponentSeen)
				{
					return string.Format(TextDataManager.GetText("Goal_Opponent"), GetNumOpponentStructures());
				}
				return string.Format(TextDataManager.GetText("Goal_Crystal"), Mathf.Min(PlayerManager.GetCrystalMined(), (int)m_Value), (int)m_Value);
		}
		return string.Empty;
	}

	////
	//// Helper functions
	////
	protected bool IsComplete()
	{
		switch (m_Type)
		{
			case Type.DestroyAllWaves:
			case Type.ProtectOutposts:
				return EnemyManager.AreAllWavesDestroyed();

			case Type.SurviveTime:
				return m_ActiveTime >= m_Value;

			case Type.MineCrystal:
				return PlayerManager.GetCrystalMined() >= m_Value;

			case Type.BuildStructure:
				return GetNumBuilt() >= m_Value;

			case Type.MineAllAsteroids:
				return AsteroidManager.GetAsteroidsRemaining() <= 0;

			case Type.DestroyOpponent:
				// The opponent's structures appear in OpponentManager.Start, so they are looked
				// for on every check.
				if (GetNumOpponentStructures() > 0)
				{
					m_bOpponentSeen = true;
					return false;
				}
				if (m_bOpponentSeen)
				{
					return true;
				}
				return PlayerManager.GetCrystalMined() >= m_Value;
		}
		return false;
	}

	protected bool IsFailed()
	{
		if (m_Type == Type.ProtectOutposts)
		{
			int numOutposts = OutpostManager.GetNumOutposts();
			if (numOutposts > 0)
			{
				m_bOutpostsSeen = true;
			}
			else if (m_bOutpostsSeen)
			{
				return true;
			}
		}
		return false;
	}

	protected int GetNumWaves()
	{
		return EnemyManager.GetNumWavesTotal();
	}

	protected int GetNumBuilt()
	{
		int count = 0;
		foreach (StructureController structure in Object.FindObjectsOfType<StructureController>())
		{
			if (structure.GetStructureType() == m_StructureType && structure.GetState() == StructureState.Normal)
			{
				count++;
			}
		}
		return count;
	}

	protected int GetNumOpponentStructures()
	{
		GameObject parent = GameObject.Find("OpponentStructures");
		return (parent != null) ? parent.transform.childCount : 0;
	}
}
