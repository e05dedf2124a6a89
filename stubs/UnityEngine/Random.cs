// Stands in for UnityEngine.Random: a seeded generator so that every run repeats.
namespace UnityEngine
{
	public static class Random
	{
		const int Seed = 12345;
		static System.Random rng = new System.Random(Seed);

		// Called by the host on reset so that each game starts from the same sequence.
		internal static void Reset() { rng = new System.Random(Seed); }

		// Both ends included.
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		// max excluded; max <= min returns min.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}
