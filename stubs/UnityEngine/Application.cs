// Stand-in for UnityEngine.Application: a desktop player (not mobile); Quit() tells the host to end.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The running player: paths, platform, version, quit.
	/// </summary>
	public static class Application
	{
		public const string k_Version = "1.0";

		public static string persistentDataPath
		{
			get
			{
				string path = EngineHost.PersistentDataPath;
				if (!System.IO.Directory.Exists(path))
				{
					System.IO.Directory.CreateDirectory(path);
				}
				return path;
			}
		}

		public static bool isMobilePlatform { get { return false; } }
		public static string version { get { return k_Version; } }
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Asks the player to end: OnApplicationQuit to the scripts, then the host stops.</summary>
		public static void Quit()
		{
			if (EngineHost.QuitRequested)
			{
				return;
			}
			EngineHost.QuitRequested = true;
			Engine.Broadcast("OnApplicationQuit");
		}
	}
}
