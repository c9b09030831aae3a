using System;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils
{
    public static class RandomGenerator
    {
        private static readonly Random _random = new Random();
        private static readonly object _randomLock = new object();

        /// <summary>
        /// A random number from min (inclusive) to max (exclusive); safe from any thread.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (_randomLock)
            {
                return _random.Next(min, max);
            }
        }
    }
}
