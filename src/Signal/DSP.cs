/*
 * Provides a recursive radix-2 FFT, an inverse built on it, in-place scaling and element-wise
 * multiplication, zero padding, window generation and power-of-two sizing. GetPOT gives a length
 * that ZeroPadded can pad to, so the FFT splits evenly at every level. FFT and IFFT return new
 * arrays, while Scale, Multiply and ApplyWindow change their first argument in place through
 * pinned pointers. FFT does not normalize; IFFT divides by the length.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NanoVNA.Signal
{
    [Description("(c) 2017-2019 teldaro")]
    class DSP
    {
        /// <summary>
        /// Uses the conjugate identity: conjugate the input, run the forward transform, conjugate
        /// again and divide by N. This makes IFFT(FFT(x)) return x for power-of-two lengths.
        /// </summary>
        public static complex[] IFFT(complex[] f)
        {
            var cf = new complex[f.Length];
            for (var i = 0; i < f.Length; i++)
                cf[i] = f[i].Conjugate();
            FFT_inplace(cf);
            var scale = 1.0 / f.Length;
            for (var i = 0; i < f.Length; i++)
                cf[i] = cf[i].Conjugate() * scale;
            return cf;
        }

        public static complex[] FFT(complex[] f)
        {
            var cf = new complex[f.Length];
            // Copies first so the caller's array is untouched; the result is unnormalized, so a
            // constant 1 over 4 samples gives 4 in bin 0.
            Array.Copy(f, cf, cf.Length);
            FFT_inplace(cf);
            return cf;
        }

        private static void FFT_inplace(complex[] f)
        {
            int N = f.Length;
            if (N <= 1)
                return;
            // Only power-of-two lengths split evenly at every level; for an odd length, the last
            // sample of that level is not read.
            var even = new complex[N / 2];
            var odd = new complex[N / 2];
            for (var i = 0; i < N / 2; i++)
            {
                even[i] = f[i * 2];
                odd[i] = f[i * 2 + 1];
            }
            FFT_inplace(even);
            FFT_inplace(odd);
            for (var i = 0; i < N / 2; i++)
            {
                // The twiddle factor e^(-2πi·k/N) combines the halves as X[k] = E[k] + W·O[k] and
                // X[k+N/2] = E[k] − W·O[k]. For N = 2 the angle is 0, giving x0 + x1 and x0 − x1.
                double angle = -2 * Math.PI * i / N;
                var cost = Math.Cos(angle);
                var sint = Math.Sin(angle);
                var e_i = new complex(cost, sint);

                e_i = odd[i] * e_i;
                f[i] = even[i] + e_i;
                f[i + N / 2] = even[i] - e_i;
            }
        }

        /// <summary>
        /// Walks the pinned array and scales both parts in place; fixed requires complex to be an
        /// unmanaged struct.
        /// </summary>
        public static unsafe void Scale(complex[] data, double scale)
        {
            fixed (complex* pdata = data)
            {
                var ppc = pdata;
                for (int i = 0; i < data.Length; i++)
                {
                    ppc->re *= scale;
                    ppc->im *= scale;
                    ppc++;
                }
            }
        }

        /// <summary>
        /// A complex factor rotates as well as scales each element, in place.
        /// </summary>
        public static unsafe void Scale(complex[] data, complex scale)
        {
            fixed (complex* pdata = data)
            {
                var ppc = pdata;
                for (int i = 0; i < data.Length; i++)
                {
                    *ppc *= scale;
                    ppc++;
                }
            }
        }

        public static unsafe void Scale(double[] data, double scale)
        {
            fixed (double* pdata = data)
            {
                var ppc = pdata;
                for (int i = 0; i < data.Length; i++)
                {
                    *ppc *= scale;
                    ppc++;
                }
            }
        }

        public static unsafe void Multiply(complex[] vector, double[] kernel)
        {
            // Lengths must match exactly, otherwise the method throws before any element changes.
            if (vector.Length != kernel.Length)
                throw new ArgumentOutOfRangeException();

            fixed (complex* pvector = vector)
            {
                fixed (double* pdata = kernel)
                {
                    var pv = pvector;
                    var pd = pdata;
                    for (int i = 0; i < vector.Length; i++)
                    {
                        *pv *= *pd;
                        pv++;
                        pd++;
                    }
                }
            }
        }

        /// <summary>
        /// Multiplies element by element in place, reading one kernel value per vector element, so
        /// the kernel needs at least vector.Length entries.
        /// </summary>
        public static unsafe void Multiply(complex[] vector, complex[] kernel)
        {
            fixed (complex* pvector = vector)
            {
                fixed (complex* pkernel = kernel)
                {
                    var pv = pvector;
                    var pd = pkernel;
                    for (int i = 0; i < vector.Length; i++)
                    {
                        *pv *= *pd;
                        pv++;
                        pd++;
                    }
                }
            }
        }

        public static complex[] ZeroPadded(complex[] vector, int size)
        {
            // Extra slots keep the default zero; a size below vector.Length makes Array.Copy
            // throw.
            var data = new complex[size];
            Array.Copy(vector, 0, data, 0, vector.Length);
            return data;
        }

        public static double[] MakeWindow(WindowType windowType, int length)
        {
            var w = new double[length];
            // Decrementing puts N−1 in the cosine denominators, giving a symmetric window. For
            // example, a Hann window of 5 gives 0, 0.5, 1, 0.5, 0.
            length--;
            for (var i = 0; i <=length; i++)
            {
                w[i] = 1.0;
                double twoPi = 2 * Math.PI;
                switch (windowType)
                {
                    case WindowType.Rectangular:
                        break;
                    case WindowType.Hamming:
                        {
                            double a0 = 0.53836;
                            double a1 = 0.46164;
                            double a2 = 0.0;
                            double a3 = 0.0;
                            // Uses the generic cosine sum a0 − a1·cos + a2·cos2 − a3·cos3, with
                            // unused terms set to zero.
                            w[i] *= a0 - a1 * Math.Cos(twoPi * i / length) + a2 * Math.Cos(2 * twoPi * i / length) - a3 * Math.Cos(3 * twoPi * i / length);
                        }
                        break;
                    case WindowType.Hann:
                        {
                            double a0 = 0.5;
                            double a1 = 0.5;
                            double a2 = 0.0;
                            double a3 = 0.0;
                            w[i] *= a0 - a1 * Math.Cos(twoPi * i / length) + a2 * Math.Cos(2 * twoPi * i / length) - a3 * Math.Cos(3 * twoPi * i / length);
                        }
                        break;
                    case WindowType.Blackman:
                        {
                            double a0 = 0.42;
                            double a1 = 0.5;
                            double a2 = 0.08;
                            double a3 = 0.0;
                            w[i] *= a0 - a1 * Math.Cos(twoPi * i / length) + a2 * Math.Cos(2 * twoPi * i / length) - a3 * Math.Cos(3 * twoPi * i / length);
                        }
                        break;
                    case WindowType.BlackmanHarris4:
                        {
                            double a0 = 0.35875;
                            double a1 = 0.48829;
                            double a2 = 0.14128;
                            double a3 = 0.01168;
                            w[i] *= a0 - a1 * Math.Cos(twoPi * i / length) + a2 * Math.Cos(2 * twoPi * i / length) - a3 * Math.Cos(3 * twoPi * i / length);
                        }
                        break;
                    case WindowType.BlackmanHarris7:
                        {
                            var a0 = 0.27105140069342;
                            var a1 = 0.43329793923448;
                            var a2 = 0.21812299954311;
                            var a3 = 0.06592544638803;
                            var a4 = 0.01081174209837;
                            var a5 = 0.00077658482522;
                            var a6 = 0.00001388721735;

                            w[i] *= a0
                                  - a1 * Math.Cos(twoPi * i / length)
                                  + a2 * Math.Cos(2 * twoPi * i / length)
                                  - a3 * Math.Cos(3 * twoPi * i / length)
                                  + a4 * Math.Cos(4 * twoPi * i / length)
                                  - a5 * Math.Cos(5 * twoPi * i / length)
                                  + a6 * Math.Cos(6 * twoPi * i / length);
                        }
                        break;

                    case WindowType.HannPoisson:
                        {
                            // a is the offset from the centre; the Hann shape is multiplied by an
                            // exponential that decays with |a| at rate alpha.
                            var a = i - length / 2.0;
                            var alpha = 0.005; // (0, 1]  less is smoother, but reduce detection of two close signals
                            w[i] *= 0.5 * (1.0 + Math.Cos(twoPi * a / length)) * Math.Exp((-2.0 * alpha * Math.Abs(a)) / length);
                        }
                        break;

                    case WindowType.Youssef:
                        {
                            var a0= 0.35875;
                            var a1= 0.48829;
                            var a2= 0.14128;
                            var a3= 0.01168;
                            var a = i - length / 2.0;
                            var alpha = 0.005; // (0, 1]  less is smoother, but reduce detection of two close signals
                            // Applies the four-term Blackman-Harris shape, then the same
                            // exponential decay as HannPoisson.
                            w[i] *= a0 - a1 * Math.Cos(twoPi * i / length)
                                  + a2 * Math.Cos(2 * twoPi * i / length)
                                  - a3 * Math.Cos(3 * twoPi * i / length);
                            w[i] *=  Math.Exp(((-2.0 * alpha * Math.Abs(a)) / length));
                        }
                        break;

                    case WindowType.FlatTop:
                        {
                            var a0 = 1;
                            var a1 = 1.93;
                            var a2 = 1.29;
                            var a3 = 0.388;
                            var a4 = 0.028;
                            // Divides by length + 1, the requested N, unlike the other cases. With
                            // a0 = 1 the centre reaches 1 + 1.93 + 1.29 + 0.388 + 0.028 ≈ 4.64,
                            // which ApplyWindow rescales.
                            w[i] *= a0
                                    - a1 * Math.Cos(1 * twoPi * i / (length + 1))
                                    + a2 * Math.Cos(2 * twoPi * i / (length + 1))
                                    - a3 * Math.Cos(3 * twoPi * i / (length + 1))
                                    + a4 * Math.Cos(4 * twoPi * i / (length + 1));
                        }
                        break;

                    case WindowType.Triangular:
                        var t = length;
                        // Falls linearly from 1 at the centre to 0 at both ends; for N = 5 it
                        // gives 0, 0.5, 1, 0.5, 0.
                        w[i] *= 1.0 - Math.Abs((i - (length / 2.0)) / (t / 2.0));
                        break;

                    // Other values leave every sample at 1, the same as Rectangular.
                    default:
                        break;
                }
            }
            return w;
        }

        public static void ApplyWindow(complex[] vector, WindowType wndType)
        {
            var dBuff = MakeWindow(wndType, vector.Length);
            // Rescales the window so its samples sum to N, averaging 1, before multiplying. The
            // Hann window of 5 sums to 2, so it becomes 0, 1.25, 2.5, 1.25, 0.
            Scale(dBuff, vector.Length / dBuff.Sum());
            Multiply(vector, dBuff);
        }

        public static int GetPOT(int size)
        {
            // Returns the smallest power of two not below size. For 1000, log2 ≈ 9.97, the ceiling
            // is 10 and the result is 1024; an input of 1 gives 1.
            var zpot = (int)Math.Ceiling(Math.Log10(size) / Math.Log10(2));
            return (int)Math.Pow(2, zpot);
        }
    }
}
