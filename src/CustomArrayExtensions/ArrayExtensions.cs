/*
 * Returns one element chosen at random; Unity's integer Range excludes Length, and an empty array
 * throws.
 */
using UnityEngine;

namespace CustomArrayExtensions
{
    public static class ArrayExtensions
    {
        // Get random value in array
        public static T GetRandom<T>(this T[] array)
        {
            return array[UnityEngine.Random.Range(0, array.Length)];
        }
    }
}
