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
		string dir = NewFolder();
		Environment.SetEnvironmentVariable("GAME_CLOUD_DIR", Path.Combine(dir, "cloud"));
		UM_InAppPurchaseManager.TestReset();
		Launch(dir, scene, development);
	}

	/// <summary>
	/// Starts the game anew on a copy of this run's files (the save, the device's notifications), as
	/// a new run of the host would.
	/// </summary>
	public static void Restart(bool development = false)
	{
		string dir = NewFolder();
		foreach (string file in Directory.GetFiles(EngineHost.PersistentDataPath))
			File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
		Launch(dir, GlobalDefines.FRONTEND_SCENE_NAME, development);
	}

	static string NewFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	static void Launch(string dir, string scene, bool development)
	{
		EngineHost.ResetAll();
		EngineHost.Development = development;
		EngineHost.PersistentDataPath = dir;
		if (!s_Registered)
		{
			Scenes.RegisterAll();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + GameServerStandIn.Start(0));
			s_Registered = true;
		}
		// A new start of the program: no level chosen yet, no interstitial shown, the quests read
		// from the save.
		typeof(LevelDefinitionManager).GetField("m_CurrentLevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(AdManager).GetField("m_bInterstitialShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(AdManager).GetField("m_LastInterstitialTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		DailyQuestManager.ReInit();
		EngineHost.LoadScene(scene);
		EngineHost.Frame();
	}

	/// <summary>Runs a typed command, as the host does, and checks that it could be done.</summary>
	public static void Do(string command)
	{
		Assert.True(Commands.Execute(command), command);
	}

	/// <summary>What the play writes to the log (the achievement dashboard lists there, faults too).</summary>
	public static string Logged(Action play)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			play();
		}
		finally
		{
			Console.SetOut(old);
		}
		return log.ToString();
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}
}
