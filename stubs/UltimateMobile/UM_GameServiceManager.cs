// Stand-in for the Ultimate Mobile game services plug-in (UM_GameServiceManager): Connect signs in
// a local player named by the setting GAME_PLAYER_NAME (default "Player"), and achievements are
// kept in memory and listed in the log.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game services connection state (the plug-in's values).
/// </summary>
public enum UM_ConnectionState
{
	UNDEFINED,
	CONNECTED
}


/// <summary>
/// The signed-in player.
/// </summary>
public class UM_PlayerTemplate
{
	public string		Name;
}


/// <summary>
/// Reached through SA.Common.Pattern.Singleton&lt;UM_GameServiceManager&gt;.Instance.
/// </summary>
public class UM_GameServiceManager
{
	private UM_ConnectionState		m_State = UM_ConnectionState.UNDEFINED;
	private UM_PlayerTemplate		m_Player = null;
	private List<string>			m_Achievements = new List<string>();


	public UM_ConnectionState		ConnectionSate
	{
		get { return (m_State); }
	}


	public UM_PlayerTemplate		Player
	{
		get { return (m_Player); }
	}


	/// <summary>
	/// The unlocked achievements, in unlock order (for tests).
	/// </summary>
	public IReadOnlyList<string>	UnlockedAchievements
	{
		get { return (m_Achievements); }
	}


	public void			Connect()
	{
		string name = Environment.GetEnvironmentVariable("GAME_PLAYER_NAME");
		if (string.IsNullOrEmpty(name))
		{
			name = "Player";
		}
		m_Player = new UM_PlayerTemplate();
		m_Player.Name = name;
		m_State = UM_ConnectionState.CONNECTED;
		Debug.Log("Game services stand-in: signed in as " + name);
	}


	public void			UnlockAchievement(string id)
	{
		if (m_State != UM_ConnectionState.CONNECTED)
		{
			return;
		}
		if (!m_Achievements.Contains(id))
		{
			m_Achievements.Add(id);
			Debug.Log("Game services stand-in: achievement unlocked: " + id);
		}
	}


	public void			ShowAchievementsUI()
	{
		Debug.Log("Achievements (" + m_Achievements.Count + "): " + string.Join(", ", m_Achievements));
	}


	public void			ResetAchievements()
	{
		m_Achievements.Clear();
		Debug.Log("Game services stand-in: achievements reset");
	}
}
