// Part of the UnityEngine stand-in (the engine can't be had here): the engine's shared random number source.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static readonly object gate = new object();
		static System.Random rng = new System.Random();

		// Between 0 and 1, both inclusive.
		public static float value
		{
			get { lock (gate) { return (float)(rng.Next(0, 16777217) / 16777216.0); } }
		}

		static int seed_;
		public static int seed
		{
			get { return seed_; }
			set { lock (gate) { seed_ = value; rng = new System.Random(value); } }
		}

		// min inclusive, max inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min inclusive, max exclusive; min when they are equal.
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			lock (gate) { return min < max ? rng.Next(min, max) : rng.Next(max, min) + 1; }
		}
	}
}
