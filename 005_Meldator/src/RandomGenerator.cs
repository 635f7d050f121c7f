/*
 * Hands out random non-negative integers from one lazily created, shared System.Random instance.
 */
using System;

namespace Meldator
{
    /// <summary>
    /// Summary description for RandomGenerator.
    /// </summary>
    class RandomGenerator
    {
        static System.Random random;

        public static int GetRandom()
        {
            // Created on first call, then reused, so values come from one sequence and repeated
            // calls get different numbers.
            if (random == null)
                random = new System.Random();
            return random.Next();
        }
    }
}
