// Part of the replacement for the outside WobbrockLib library: random numbers and colours.
using System;

namespace WobbrockLib.Extensions
{
    public static class RandomEx
    {
        private static readonly Random Rand = new Random();

        /// <summary>
        /// A random integer in [min, max], both ends included.
        /// </summary>
        public static int Integer(int min, int max)
        {
            return Rand.Next(min, max + 1);
        }

        /// <summary>
        /// A random colour whose red, green and blue each lie in [min, max].
        /// </summary>
        public static System.Drawing.Color Color(int min, int max)
        {
            return System.Drawing.Color.FromArgb(Integer(min, max), Integer(min, max), Integer(min, max));
        }
    }
}
