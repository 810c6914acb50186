/*
 * Shuffles a list in place with a Fisher–Yates walk from the end, swapping each slot with a random
 * slot at or before it.
 */
using System;
using System.Collections.Generic;

namespace EVVEVAN.FV2016.Service.Extensions
{
    public static class RandomizeList
    {
        public static void Shuffle<T>(this IList<T> list)
        {
            Random rng = new Random();
            int n = list.Count;
            while (n > 1)
            {
                n--;
                // Next(n + 1) yields 0 to n inclusive, so an element may stay put; for three items
                // the first pick is 0, 1 or 2.
                int k = rng.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
