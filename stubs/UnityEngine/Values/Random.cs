// Stand-in for Unity's UnityEngine.Random: a seeded xorshift128 generator whose whole state can be
// read and restored (Random.state), so a run with the same seed repeats.
using System;

namespace UnityEngine
{
	public static class Random
	{
		[Serializable]
		public struct State
		{
			internal uint s0;
			internal uint s1;
			internal uint s2;
			internal uint s3;
		}

		private static State s_State = Seeded(Environment.TickCount);
		private static int s_Seed;

		private static State Seeded(int seed)
		{
			s_Seed = seed;
			State st;
			st.s0 = (uint)seed;
			st.s1 = st.s0 * 1812433253u + 1u;
			st.s2 = st.s1 * 1812433253u + 1u;
			st.s3 = st.s2 * 1812433253u + 1u;
			return st;
		}

		private static uint NextUInt()
		{
			uint t = s_State.s0 ^ (s_State.s0 << 11);
			s_State.s0 = s_State.s1;
			s_State.s1 = s_State.s2;
			s_State.s2 = s_State.s3;
			s_State.s3 = s_State.s3 ^ (s_State.s3 >> 19) ^ t ^ (t >> 8);
			return s_State.s3;
		}

		public static void InitState(int seed)
		{
			s_State = Seeded(seed);
		}

		// The seed last given (reading it does not reseed); setting it reseeds.
		public static int seed
		{
			get { return s_Seed; }
			set { InitState(value); }
		}

		public static State state
		{
			get { return s_State; }
			set { s_State = value; }
		}

		// 0..1 inclusive.
		public static float value
		{
			get { return (NextUInt() & 0x7FFFFFu) / 8388607f; }
		}

		// min..max inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min..max-1 (max exclusive); min when they are equal; with max below min the range runs the
		// other way (max+1..min).
		public static int Range(int min, int max)
		{
			if (max == min)
			{
				return min;
			}
			if (max < min)
			{
				return min - (int)(NextUInt() % (uint)(min - max));
			}
			return min + (int)(NextUInt() % (uint)(max - min));
		}
	}
}
