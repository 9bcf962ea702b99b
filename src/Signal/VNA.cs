/*
 * Holds stateless signal math for reflection and transmission measurements. It covers phase
 * unwrapping, group and phase delay in nanoseconds, VSWR, impedance and admittance from a
 * reflection coefficient given as magnitude and degrees, reactance-to-component conversion, and a
 * TDR transform. Angles come in as degrees and go through deg2rad before trig calls. Admittance
 * builds on Impedance, and TDR chains DSP windowing, zero padding, IFFT and scaling.
 */
using System;
using System.Linq;

namespace NanoVNA.Signal
{
    [System.ComponentModel.Description("(c) 2017-2019 teldaro")]
    class VNA
    {
        /// <summary>
        /// Shifts each angle by multiples of 360 until it lies within 180 of the previous output;
        /// the first angle is compared with 0. Example: [170, -170] gives [170, 190]. The input
        /// array is left unchanged.
        /// </summary>
        public static double[] Unwrap(double[] angles)
        {
            double[] result = new double[angles.Length];
            double previous = 0;
            for (int i = 0; i < result.Length; i++)
            {
                double angle = angles[i];
                while (angle - previous < -180)
                {
                    angle += 360;
                }
                while (angle - previous > 180)
                {
                    angle -= 360;
                }
                previous = angle;
                result[i] = angle;
            }
            return result;
        }

        /// <summary>
        /// Folds the phase step into ±180 with one correction, then computes delay = -da/(360·df)
        /// seconds, returned in ns. Example: a0=0, f0=1e6, a1=-36, f1=1.1e6 gives 36/3.6e7 = 1e-6
        /// s, so 1000.
        /// </summary>
        public static double GroupDelay(double a0, double f0, double a1, double f1)
        {
            double df = f1 - f0;
            double da = a1 - a0;
            if (da < -180)
            {
                da += 360;
            }
            if (da > 180)
            {
                da -= 360;
            }
            double delay = -da / (df * 360);
            return delay * 1e9;
        }

        public static double GroupDelay2(complex v, double f0, complex w, double f1)
        {
            double df = f1 - f0;
            // Computes the angle of v times the conjugate of w, the negated phase step, so it
            // comes out unwrapped without degree arithmetic.
            double im = w.re * v.im - w.im * v.re;
            double re = w.re * v.re + w.im * v.im;
            double delay = Math.Atan2(im, re) / (2 * Math.PI * df);
            return delay * 1e9;
        }

        /// <summary>
        /// Example: a=-90, f=1e6 gives 90/3.6e8 = 2.5e-7 s, which returns 250 ns.
        /// </summary>
        public static double PhaseDelay(double a, double f)
        {
            if (a < -180)
            {
                a += 360;
            }
            if (a > 180)
            {
                a -= 360;
            }
            double res = -a / (f * 360);
            return res * 1e9;
        }

        public static double VSWR(double mag)
        {
            // Clamping to 1 makes a magnitude of 1 divide by zero into infinity, and the final Min
            // then caps it at 5000. Example: mag 0.5 gives 3.
            mag = Math.Min(mag, 1);
            double vswr = (1 + mag) / (1 - mag);
            return Math.Min(vswr, 5000);
        }

        public static void SeriesRX(double mag, double ang, double z0, out double rs, out double xs, out double zm)
        {
            complex c1 = complex.FromPolar(mag, deg2rad(ang));
            // Z = z0·(1+Γ)/(1−Γ), where Γ is built from the magnitude and the angle in radians.
            complex zz = z0 * (1 + c1) / (1 - c1);
            rs = zz.re;
            xs = zz.im;
            zm = zz.Modulus();
        }

        public static void ParallelRX(double mag, double ang, double z0, out double rp, out double xp, out double zm)
        {
            complex c1 = complex.FromPolar(mag, deg2rad(ang));
            complex zz = z0 * (1 + c1) / (1 - c1);
            // 1/conj(Z) equals Z/|Z|², so rp = |Z|²/R, xp = |Z|²/X, and zm is |Z|.
            complex zz2 = 1 / zz.Conjugate();
            rp = 1 / zz2.re;
            xp = 1 / zz2.im;
            zm = 1 / zz2.Modulus();
        }

        public static void Impedance(double mag, double ang, double z0, out double resistance, out double reactance, out double impedance)
        {
            // Expands z0·(1+Γ)/(1−Γ) in reals with Γ = u+jv: R = z0(1−u²−v²)/((1−u)²+v²), X =
            // z0·2v/((1−u)²+v²). Example: mag 0 gives R = z0 and X = 0.
            resistance = (1 - Math.Pow(mag * Math.Cos(ang / 180 * Math.PI), 2) - Math.Pow(mag * Math.Sin(ang / 180 * Math.PI), 2)) / (Math.Pow(1 - mag * Math.Cos(ang / 180 * Math.PI), 2) + Math.Pow(mag * Math.Sin(ang / 180 * Math.PI), 2)) * z0;
            reactance = 2 * (mag * Math.Sin(ang / 180 * Math.PI)) / (Math.Pow(1 - mag * Math.Cos(ang / 180 * Math.PI), 2) + Math.Pow(mag * Math.Sin(ang / 180 * Math.PI), 2)) * z0;
            impedance = Math.Sqrt(resistance * resistance + reactance * reactance);
        }

        public static void Admittance(double mag, double ang, double z0, out double conductance, out double susceptance, out double admittance)
        {
            double resistance, reactance, impedance;
            Impedance(mag, ang, z0, out resistance, out reactance, out impedance);
            // These split 1/(R+jX) into G = R/(R²+X²) and B = −X/(R²+X²).
            conductance = resistance / (resistance * resistance + reactance * reactance);
            susceptance = -reactance / (resistance * resistance + reactance * reactance);
            admittance = 1 / impedance;
        }

        public static double x2pF(double freq, double x)
        {
            // Example: freq 1e6 and x 159.15 give 1e12/≈1e9, about 1000 pF.
            return 1000000000000 / (2 * Math.PI * freq * x);
        }

        public static double x2uH(double freqhz, double x)
        {
            // Example: freqhz 1e6 and x 6.283 give 1 µH.
            return x * 1000000 / (2 * Math.PI * freqhz);
        }

        public static double deg2rad(double angle)
        {
            return Math.PI / 180.0 * angle;
        }
        public static double rad2deg(double angle)
        {
            return 180 / Math.PI * angle;
        }

        public static complex[] TDR(complex[] vector, WindowType window = WindowType.Blackman)
        {
            int nfftpot = DSP.GetPOT(vector.Length);

            nfftpot = Math.Max(nfftpot, 16384);  // don't go too small for interpolation..
            // ToArray makes a copy, so windowing works on it rather than on the caller's array.
            vector = vector.ToArray();

            if (window != WindowType.Rectangular)
            {
                DSP.ApplyWindow(vector, window);
            }

            var vector2 = DSP.ZeroPadded(vector, nfftpot);
            vector2 = DSP.IFFT(vector2);
            // Example: 101 points padded to 16384 are scaled by about 162.2.
            DSP.Scale(vector2, nfftpot / (double)vector.Length);
            return vector2;
        }
    }

}
