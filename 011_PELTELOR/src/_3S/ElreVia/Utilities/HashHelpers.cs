/*
 * Table sizes for LDictionary: the BCL's own HashHelpers is internal to mscorlib.
 */
namespace _3S.ElreVia.Utilities
{
    internal static class HashHelpers
    {
        /// <summary>The smallest prime that is at least min (2 for min below 2).</summary>
        public static int GetPrime(int min)
        {
            if (min <= 2)
            {
                return 2;
            }
            for (int candidate = min | 1; ; candidate += 2)
            {
                if (IsPrime(candidate))
                {
                    return candidate;
                }
            }
        }

        private static bool IsPrime(int candidate)
        {
            for (int divisor = 3; divisor <= candidate / divisor; divisor += 2)
            {
                if (candidate % divisor == 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
