using System;

namespace RandomMaker
{
	/// <summary>
	/// Random numbers for the world, the graphics and the genetic algorithm. Each thread has its own
	/// generator, seeded from a shared one, so the game thread and the UI thread may both call it.
	/// </summary>
	public class MakeRandom
	{
		private static readonly Random seeds = new Random();
		[ThreadStatic] private static Random random;

		private static Random Random
		{
			get
			{
				if (random == null)
					lock (seeds)
						random = new Random(seeds.Next());
				return random;
			}
		}

		/// <summary>A uniform float in [min, max).</summary>
		public static float Between(float min, float max)
		{
			return (float)(min + Random.NextDouble() * ((double)max - min));
		}

		/// <summary>A uniform whole number from min to max, both included.</summary>
		public static int RapidBetween(int min, int max)
		{
			return (int)(min + (long)(Random.NextDouble() * ((long)max - min + 1)));
		}
	}
}
