/*
 * Converts between Cartesian coordinates and polar form, with angles in degrees, through VNA's
 * degree/radian helpers.
 */
using System;

namespace NanoVNA.Signal
{
    class PolarHelper
    {
        public static void CartesianToPolar(double x, double y, out double r, out double phi)
        {
            r = Math.Sqrt(x * x + y * y);
            // Atan2 handles every quadrant, so phi falls between -180 and 180.
            phi = VNA.rad2deg(Math.Atan2(y, x));
        }

        public static void PolarToCartesian(double r, double phi, out double x, out double y)
        {
            double a = VNA.deg2rad(phi);
            x = r * Math.Cos(a);
            y = r * Math.Sin(a);
        }
    }
}
