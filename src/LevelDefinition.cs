using System;

/// <summary>
/// One playable level: which campaign, level and mode it is, the name a scene may ask for, and
/// the asteroid field AsteroidManager builds from it.
/// </summary>
[Serializable]
public class LevelDefinition
{
	public string m_Name;
	public int m_CampaignIndex;
	public int m_LevelIndex;
	public GameMode m_GameMode;
	public AsteroidManagerData m_AsteroidManagerData;

	public LevelDefinition(string name, int campaignIndex, int levelIndex, GameMode gameMode, AsteroidManagerData asteroidManagerData)
	{
		m_Name = name;
		m_CampaignIndex = campaignIndex;
		m_LevelIndex = levelIndex;
		m_GameMode = gameMode;
		m_AsteroidManagerData = asteroidManagerData;
	}
}
