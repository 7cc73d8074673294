// Stand-in for UnityEngine.Application: a desktop player (not mobile); Quit() tells the host to end.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		Dutch = 9,
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		Unknown = 42
	}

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

		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string temporaryCachePath { get { return System.IO.Path.GetTempPath(); } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string version { get { return k_Version; } }
		public static string productName { get { return "SpaceDefence"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; } = false;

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

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}
	}
}
