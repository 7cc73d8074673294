// The start: plays the game the way the Unity player would. It registers the scenes, starts the
// game server stand-in, loads Frontend and reads the player's typed commands from standard input,
// one a line, each followed by one frame. It ends at `quit`, at the end of input, or when the game
// calls Application.Quit.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		EngineHost.Development = Array.IndexOf(args, "--development") >= 0;
		UnityEngine.Random.InitState(Environment.TickCount);
		try
		{
			GameServerStandIn.Start();
		}
		catch (System.Net.HttpListenerException e)
		{
			Debug.LogWarning("Game server stand-in not started: " + e.Message);
		}
		Scenes.RegisterAll();
		EngineHost.LoadScene(GlobalDefines.FRONTEND_SCENE_NAME);
		EngineHost.Frame();

		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			if (line == "quit")
				break;
			Commands.Execute(line);
		}
		GameServerStandIn.Stop();
		return 0;
	}
}
