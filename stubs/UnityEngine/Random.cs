// Stand-in for UnityEngine.Random: a seedable xorshift128 generator whose state can be saved and restored.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Random numbers. Starts from a fixed seed (k_DefaultSeed) so runs repeat; InitState reseeds.
	/// </summary>
	public static class Random
	{
		/// <summary>The generator's whole state (Random.state get/set).</summary>
		[Serializable]
		public struct State
		{
			[SerializeField] internal uint s0;
			[SerializeField] internal uint s1;
			[SerializeField] internal uint s2;
			[SerializeField] internal uint s3;
		}

		internal const int k_DefaultSeed = 12345;

		static State s_State;

		static Random()
		{
			InitState(k_DefaultSeed);
		}

		public static void InitState(int seed)
		{
			State st = new State();
			st.s0 = (uint)seed;
			st.s1 = st.s0 * 1812433253u + 1u;
			st.s2 = st.s1 * 1812433253u + 1u;
			st.s3 = st.s2 * 1812433253u + 1u;
			s_State = st;
		}

		public static State state
		{
			get { return s_State; }
			set { s_State = value; }
		}

		static uint Next()
		{
			uint t = s_State.s0 ^ (s_State.s0 << 11);
			s_State.s0 = s_State.s1;
			s_State.s1 = s_State.s2;
			s_State.s2 = s_State.s3;
			s_State.s3 = s_State.s3 ^ (s_State.s3 >> 19) ^ t ^ (t >> 8);
			return s_State.s3;
		}

		////
		//// Values
		////

		/// <summary>A float in [0, 1] (both ends included).</summary>
		public static float value
		{
			get { return (Next() & 0x7FFFFFu) / 8388607f; }
		}

		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>An int in [min, max) (max excluded); min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			if (min < max)
			{
				return (int)(min + (long)(Next() % (uint)((long)max - min)));
			}
			return (int)(min - (long)(Next() % (uint)((long)min - max)));
		}
	}
}
