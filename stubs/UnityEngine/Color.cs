// Stand-in for UnityEngine.Color and Color32.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>An RGBA colour with float channels 0..1.</summary>
	[Serializable]
	public struct Color : IEquatable<Color>
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; this.a = 1f; }

		//////////////////////////////////////////////////////////////////////////
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		public static Color Lerp(Color a, Color b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
		public static Color LerpUnclamped(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		//////////////////////////////////////////////////////////////////////////
		public static Color operator *(Color a, float f) { return new Color(a.r * f, a.g * f, a.b * f, a.a * f); }
		public static bool operator ==(Color lhs, Color rhs)
		{
			return Math.Abs(lhs.r - rhs.r) < 1E-05f && Math.Abs(lhs.g - rhs.g) < 1E-05f && Math.Abs(lhs.b - rhs.b) < 1E-05f && Math.Abs(lhs.a - rhs.a) < 1E-05f;
		}
		public static bool operator !=(Color lhs, Color rhs) { return !(lhs == rhs); }

		public bool Equals(Color other) { return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a); }
		public override bool Equals(object other) { return other is Color && Equals((Color)other); }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }

		public override string ToString()
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			return "RGBA(" + r.ToString("F3", c) + ", " + g.ToString("F3", c) + ", " + b.ToString("F3", c) + ", " + a.ToString("F3", c) + ")";
		}
	}

	/// <summary>An RGBA colour with byte channels, convertible to and from Color.</summary>
	[Serializable]
	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		/// <summary>
		/// This stub converts only from Color32 to Color; Unity also converts a Color implicitly to
		/// Color32.
		/// </summary>
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}
}
