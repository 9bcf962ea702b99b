using System;

namespace NanoVNA.Signal
{
    /// <summary>
    /// A complex number of two doubles. A double converts to it implicitly, so the operators also
    /// serve mixed forms such as 1 + c or c * 0.5.
    /// </summary>
    public struct complex
    {
        public double re;
        public double im;

        public static readonly complex Zero = new complex(0, 0);

        public complex(double re, double im)
        {
            this.re = re;
            this.im = im;
        }

        /// <summary>
        /// The angle is in radians.
        /// </summary>
        public static complex FromPolar(double magnitude, double angle)
        {
            return new complex(magnitude * Math.Cos(angle), magnitude * Math.Sin(angle));
        }

        public complex Conjugate()
        {
            return new complex(re, -im);
        }

        public double Modulus()
        {
            return Math.Sqrt(re * re + im * im);
        }

        #region operators
        public static implicit operator complex(double value)
        {
            return new complex(value, 0);
        }

        public static complex operator +(complex a, complex b)
        {
            return new complex(a.re + b.re, a.im + b.im);
        }

        public static complex operator -(complex a, complex b)
        {
            return new complex(a.re - b.re, a.im - b.im);
        }

        public static complex operator *(complex a, complex b)
        {
            return new complex(a.re * b.re - a.im * b.im, a.re * b.im + a.im * b.re);
        }

        public static complex operator /(complex a, complex b)
        {
            double d = b.re * b.re + b.im * b.im;
            return new complex((a.re * b.re + a.im * b.im) / d, (a.im * b.re - a.re * b.im) / d);
        }
        #endregion
    }
}
