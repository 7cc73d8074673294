using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game for a test the way the host does: a new save folder, the host's scene registry,
/// the scene loaded, then frames and the player's typed commands.
/// </summary>
public static class Play
{
	static bool s_Registered;

	public static void Start(string scene = GlobalDefines.FRONTEND_SCENE_NAME, bool development = false)
	{
		EngineHost.ResetAll();
		EngineHost.Development = development;
		EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.PersistentDataPath);
		Environment.SetEnvironmentVariable("GAME_CLOUD_DIR", Path.Combine(EngineHost.PersistentDataPath, "cloud"));
		UM_InAppPurchaseManager.TestReset();
		if (!s_Registered)
		{
			Scenes.RegisterAll();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + GameServerStandIn.Start(0));
			s_Registered = true;
		}
		// A new start of the program: no level chosen yet, the quests read from the new save.
		typeof(LevelDefinitionManager).GetField("m_CurrentLevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		DailyQuestManager.ReInit();
		EngineHost.LoadScene(scene);
		EngineHost.Frame();
	}

	/// <summary>Runs a typed command, as the host does, and checks that it could be done.</summary>
	public static void Do(string command)
	{
		Assert.True(Commands.Execute(command), command);
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}
}
