// Stand-in for the engine's Random (not the real engine): System.Random underneath; the host may seed it with InitState.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }
        // 0..1, both ends included.
        public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }
        // Max excluded; min when max <= min.
        public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
        // Both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
