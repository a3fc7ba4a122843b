// Engine stand-in for Random: seeded number source; int ranges exclude max, float ranges and value include it.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random source = new System.Random();

		public static void InitState(int seed)
		{
			source = new System.Random(seed);
		}

		/// <summary>In [0, 1], both ends included.</summary>
		public static float value => source.Next(0x1000001) / (float)0x1000000;

		public static float Range(float min, float max) => min + (max - min) * value;

		public static int Range(int min, int max)
		{
			if (min == max)
				return min;
			return min < max ? source.Next(min, max) : source.Next(max + 1, min + 1);
		}
	}
}
