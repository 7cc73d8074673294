using UnityEngine;

/// <summary>
/// Graphics settings over the engine's quality levels and frame rate. The quality level lasts for
/// the run; the battery saver is kept in the save and caps the frame rate.
/// </summary>
public static class PlatformManager
{
	private const int FRAME_RATE_NORMAL = 60;
	private const int FRAME_RATE_BATTERY_SAVER = 30;

	private static bool m_bInitDone = false;

	////
	//// Graphics settings
	////

	/// <summary>
	/// Called by every scene's manager on Awake. The default quality is set only on the first call,
	/// so a level chosen in the options stays across scene loads. The frame rate follows the saved
	/// battery saver each time.
	/// </summary>
	public static void GfxSettingsInitDefault()
	{
		if (!m_bInitDone)
		{
			// Mobile starts one step below the top level, desktop at the top.
			int level = GfxSettingsGetQualityLevelMax();
			if (Application.isMobilePlatform && level > 0)
			{
				level--;
			}
			QualitySettings.SetQualityLevel(level);

			m_bInitDone = true;
		}

		ApplyFrameRate(PersistentDataManager.GetData().BatterySaverGet());
	}

	public static void GfxSettingsDebugLogQualityLevel()
	{
		if (Debug.isDebugBuild)
		{
			int level = GfxSettingsGetQualityLevel();
			Debug.Log("Quality Level: " + level + " (" + QualitySettings.names[level] + "), target frame rate " + Application.targetFrameRate);
		}
	}

	public static int GfxSettingsGetQualityLevel()
	{
		return QualitySettings.GetQualityLevel();
	}

	public static int GfxSettingsGetQualityLevelMax()
	{
		return QualitySettings.names.Length - 1;
	}

	public static void GfxSettingsSetQualityLevel(int level)
	{
		level = Mathf.Clamp(level, 0, GfxSettingsGetQualityLevelMax());
		QualitySettings.SetQualityLevel(level);
	}

	/// <summary>
	/// Stores the choice in the save (the options panel saves on close) and applies it at once.
	/// </summary>
	public static void GfxSettingsSetBatterySaver(bool bEnabled)
	{
		PersistentDataManager.GetData().BatterySaverSet(bEnabled);
		ApplyFrameRate(bEnabled);
	}

	////
	//// Helpers
	////

	private static void ApplyFrameRate(bool bBatterySaver)
	{
		Application.targetFrameRate = bBatterySaver ? FRAME_RATE_BATTERY_SAVER : FRAME_RATE_NORMAL;
	}
}
