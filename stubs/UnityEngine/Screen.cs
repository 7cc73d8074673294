// Stand-in for UnityEngine.Screen: a 1280 x 720 desktop screen.
using System;

namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>
	/// The screen: 1280 x 720, landscape.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 96f; } }
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}
}
