// Stand-in for Unity's immediate-mode GUI: it keeps the GUI state the code sets; nothing draws.
using System;

namespace UnityEngine
{
	/// <summary>The immediate-mode GUI: colours and depth persist; drawing calls do nothing.</summary>
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;

		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, GUIContent content) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, GUIContent content) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
		/// <summary>No one clicks an IMGUI button here.</summary>
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, GUIContent content) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
	}

	/// <summary>A GUI style: per-state looks and font settings.</summary>
	public class GUIStyle
	{
		private GUIStyleState m_Normal = new GUIStyleState();
		private GUIStyleState m_Hover = new GUIStyleState();
		private GUIStyleState m_Active = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			m_Normal = new GUIStyleState(other.m_Normal);
			m_Hover = new GUIStyleState(other.m_Hover);
			m_Active = new GUIStyleState(other.m_Active);
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			richText = other.richText;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }

		public GUIStyleState normal { get { return m_Normal; } set { m_Normal = value; } }
		public GUIStyleState hover { get { return m_Hover; } set { m_Hover = value; } }
		public GUIStyleState active { get { return m_Active; } set { m_Active = value; } }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; } = FontStyle.Normal;
		public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
		public bool wordWrap { get; set; }
		public bool richText { get; set; } = true;
	}

	/// <summary>One state's look in a GUIStyle.</summary>
	public class GUIStyleState
	{
		public GUIStyleState() { }
		internal GUIStyleState(GUIStyleState other) { background = other.background; textColor = other.textColor; }

		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	/// <summary>What a GUI element shows: text, an image and a tooltip.</summary>
	public class GUIContent
	{
		public GUIContent() { text = ""; tooltip = ""; }
		public GUIContent(string text) { this.text = text; tooltip = ""; }
		public GUIContent(Texture image) { this.image = image; text = ""; tooltip = ""; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }

		public static GUIContent none { get { return new GUIContent(); } }

		public string text { get; set; }
		public Texture image { get; set; }
		public string tooltip { get; set; }
	}
}
