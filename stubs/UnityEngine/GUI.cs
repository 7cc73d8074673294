// Stand-in for Unity's immediate-mode GUI: it keeps the GUI state the code sets; nothing draws.
using System;

namespace UnityEngine
{
	/// <summary>The immediate-mode GUI: the colour persists; drawing calls do nothing.</summary>
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;

		public static void Box(Rect position, GUIContent content, GUIStyle style) { }
	}

	/// <summary>A GUI style: per-state looks.</summary>
	public class GUIStyle
	{
		private GUIStyleState m_Normal = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyleState normal { get { return m_Normal; } }
	}

	/// <summary>One state's look in a GUIStyle.</summary>
	public class GUIStyleState
	{
		public GUIStyleState() { }

		public Texture2D background { get; set; }
	}

	/// <summary>What a GUI element shows: text and a tooltip.</summary>
	public class GUIContent
	{
		public GUIContent() { text = ""; tooltip = ""; }

		public static GUIContent none { get { return new GUIContent(); } }

		public string text { get; set; }
		public string tooltip { get; set; }
	}
}
