// Stand-ins for UnityEngine's text types: Font, FontStyle, TextAnchor and the wrap modes.
using System;

namespace UnityEngine
{
	/// <summary>A font asset (no glyphs here).</summary>
	public class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}

		public int fontSize
		{
			get { return 0; }
		}

		public bool dynamic
		{
			get { return true; }
		}
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum HorizontalWrapMode
	{
		Wrap = 0,
		Overflow = 1
	}

	public enum VerticalWrapMode
	{
		Truncate = 0,
		Overflow = 1
	}
}
