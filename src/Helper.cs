/*
 * Converts between numbers and invariant-culture text for import and export, and clamps doubles so
 * NaN and infinities become finite bounds. The GetNano parsers accept the infinity and NaN
 * spellings in incoming text and report failure instead of throwing. The Import methods fall back
 * to Convert, which throws on text it cannot read.
 */
using System;
using System.Linq;
using System.Globalization;

namespace NanoVNA
{
    class Helper
    {
        const double HighLimit = 1.0E+50;
        const double LowLimit = -1.0E+50;

        /// <summary>
        /// Clamps to ±1e50, with NaN mapped to the low bound, so 1e60 gives 1e50 and NaN gives
        /// -1e50.
        /// </summary>
        public static double LimitChart(double v)
        {
            if (double.IsNaN(v))
                v = LowLimit;
            else if (double.IsNegativeInfinity(v))
                v = LowLimit;
            else if (double.IsPositiveInfinity(v))
                v = HighLimit;
            else
            {
                v = Math.Min(v, HighLimit);
                v = Math.Max(v, LowLimit);
            }
            return v;
        }

        /// <summary>
        /// Uses the same rule with caller bounds: NaN and -infinity become min and +infinity
        /// becomes max. The min bound is applied last, so if min exceeds max the result is min.
        /// </summary>
        public static double LimitValue(double v, double min, double max)
        {
            if (double.IsNaN(v))
                v = min;
            else if (double.IsNegativeInfinity(v))
                v = min;
            else if (double.IsPositiveInfinity(v))
                v = max;
            else
            {
                v = Math.Min(v, max);
                v = Math.Max(v, min);
            }
            return v;
        }

        public static string ExportUInt64(ulong value)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}", value);
        }

        public static string ExportDoubleV(double value)
        {
            // Always writes nine decimals, so 1.5 becomes "1.500000000".
            return string.Format(CultureInfo.InvariantCulture, "{0:F9}", value);
        }

        public static ulong ImportUInt64(string value)
        {
            ulong lvalue;
            // Tries an exact integer first, then a float cast toward zero, so "1.5e6" gives
            // 1500000 and "2.9" gives 2. The last step hands the text to Convert, which throws on
            // text it cannot parse.
            if (ulong.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out lvalue))
                return lvalue;
            double dvalue;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out dvalue))
                return (ulong)dvalue;
            return (ulong)Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public static double ImportDouble(string value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public static bool GetNanoFloat(string strValue, out double fValue)
        {
            // Comparisons ignore case, and "-nan" maps to negative infinity while "nan" maps to
            // positive infinity, so these branches never yield NaN.
            if (string.Compare(strValue, "-inf", true) == 0 || string.Compare(strValue, "-nan", true) == 0)
            {
                fValue = double.NegativeInfinity;
                return true;
            }
            if (string.Compare(strValue, "inf", true) == 0 || string.Compare(strValue, "nan", true) == 0)
            {
                fValue = double.PositiveInfinity;
                return true;
            }
            return double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
        }

        public static bool GetNanoUInt64(string strValue, out ulong uiValue)
        {
            return ulong.TryParse(strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out uiValue);
        }
    }
}
