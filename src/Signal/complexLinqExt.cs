using System;
using System.Collections.Generic;
using System.Linq;

namespace NanoVNA.Signal
{
    public static class complexLinqExt
    {
        /// <summary>
        /// The mean of the items. The sequence is enumerated twice.
        /// </summary>
        public static complex Average(this IEnumerable<complex> list)
        {
            var sum = complex.Zero;
            foreach (var c in list)
                sum += c;
            return sum / list.Count();
        }
    }
}
