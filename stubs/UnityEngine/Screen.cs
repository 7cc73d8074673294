// Stand-in for UnityEngine.Screen: a 1280 x 720 desktop screen.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The screen: 1280 x 720, landscape.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
