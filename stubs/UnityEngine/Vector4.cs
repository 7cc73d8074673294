// Stand-in for UnityEngine.Vector4.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>A 4D vector (Color converts to and from it).</summary>
	[Serializable]
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }

		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0f); }
		public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }

		public override string ToString()
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			return "(" + x.ToString("F1", c) + ", " + y.ToString("F1", c) + ", " + z.ToString("F1", c) + ", " + w.ToString("F1", c) + ")";
		}
	}
}
