using System;
using System.Collections.Generic;
using System.Linq;

namespace NanoVNA.Signal
{
    public static class complexLinqExt
    {
        /// <summary>
        /// This divides by the count, so it returns the mean of the items, not the plain sum. The
        /// sequence is enumerated twice.
        /// </summary>
        public static complex Sum(this IEnumerable<complex> list)
        {
            var sum = complex.Zero;
            foreach (var c in list)
                sum += c;
            return sum / list.Count();
        }
    }
}
