using UnityEngine;

/// <summary>
/// The game's texts by subject: each getter builds its key from its arguments and returns the
/// string in the current language (MultiLanguageManager).
/// </summary>
public static class TextDataManager
{
	public static string GetText(string key)
	{
		return MultiLanguageManager.GetString(key);
	}

	/// <summary>
	/// Campaign levels are "LevelName_{campaign}_{level}"; Endless and Protect share the maps,
	/// "LevelName_Endless_{map}"; Online is "LevelName_Online".
	/// </summary>
	public static string GetLevelNameText(int campaign, int level, GameMode mode)
	{
		return MultiLanguageManager.GetString("LevelName_" + GetLevelKey(campaign, level, mode));
	}

	public static string GetLevelDescriptionText(int campaign, int level, GameMode mode)
	{
		return MultiLanguageManager.GetString("LevelDesc_" + GetLevelKey(campaign, level, mode));
	}

	public static string GetStructureNameText(StructureType type)
	{
		return MultiLanguageManager.GetString("StructureName_" + type.ToString());
	}

	public static string GetStructureDestriptionText(StructureType type)
	{
		return MultiLanguageManager.GetString("StructureDesc_" + type.ToString());
	}

	public static string GetStationAbilityNameText(StationAbilityType type)
	{
		return MultiLanguageManager.GetString("AbilityName_" + type.ToString());
	}

	public static string GetStationAbilityDescriptionText(StationAbilityType type)
	{
		return MultiLanguageManager.GetString("AbilityDesc_" + type.ToString());
	}

	public static string GetPersistentUpgradeNameText(PersistentUpgradeType type)
	{
		return MultiLanguageManager.GetString("UpgradeName_" + type.ToString());
	}

	////
	//// Internal
	////
	private static string GetLevelKey(int campaign, int level, GameMode mode)
	{
		switch (mode)
		{
		case GameMode.Endless:
		case GameMode.Protect:
			return "Endless_" + level;
		case GameMode.Online:
			return "Online";
		default:
			return campaign + "_" + level;
		}
	}
}
