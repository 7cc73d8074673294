// Stand-in for UnityEngine.FontStyle.
using System;

namespace UnityEngine
{
	public enum FontStyle
	{
		Normal = 0,
		Bold = 1
	}
}
