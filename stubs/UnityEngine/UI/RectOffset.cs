// Stand-in for UnityEngine.RectOffset: padding on the four sides of a rect.
using System;

namespace UnityEngine
{
	/// <summary>Left, right, top and bottom offsets (layout padding).</summary>
	[Serializable]
	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;

		public RectOffset()
		{
		}

		public override string ToString()
		{
			return "RectOffset (l:" + left + " r:" + right + " t:" + top + " b:" + bottom + ")";
		}
	}
}
