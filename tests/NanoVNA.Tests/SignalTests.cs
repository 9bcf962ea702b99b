/*
 * Checks the NanoVNA.Signal routines directly, with no window or device: the FFT pair and window
 * shapes in DSP, the VSWR, impedance, group delay and unwrap rules in VNA, and the number parsing
 * and chart clamping in Helper.
 */
using System;
using System.Linq;
using NanoVNA.Signal;
using Xunit;

namespace NanoVNA.Tests
{
    public class SignalTests
    {
        [Fact]
        public void DspTransformsAndWindows()
        {
            var x = Enumerable.Range(0, 8).Select(i => new complex(i, 7 - 2 * i)).ToArray();
            // An 8-point FFT followed by IFFT must return the input to 9 decimals, so their
            // combined scaling is 1.
            var back = DSP.IFFT(DSP.FFT(x));
            for (var i = 0; i < x.Length; i++)
            {
                Assert.Equal(x[i].re, back[i].re, 9);
                Assert.Equal(x[i].im, back[i].im, 9);
            }

            // A 5-point Hann window is symmetric, with 0 at both ends and 1 in the middle.
            Assert.Equal(new[] { 0, 0.5, 1, 0.5, 0 }, DSP.MakeWindow(WindowType.Hann, 5).Select(v => Math.Round(v, 12)));

            var constant = Enumerable.Repeat(new complex(2, 0), 64).ToArray();
            DSP.ApplyWindow(constant, WindowType.Blackman);
            // The mean staying at 2 shows that ApplyWindow scales the Blackman window to an
            // average gain of 1.
            Assert.Equal(2, constant.Average().re, 9);
        }

        [Fact]
        public void VnaRules()
        {
            Assert.Equal(3, VNA.VSWR(0.5), 9);
            // A magnitude of 1 would give an infinite ratio; VSWR returns 5000 instead.
            Assert.Equal(5000, VNA.VSWR(1));

            double rs, xs, zs, rp, xp, zp;
            VNA.SeriesRX(0.4, 60, 50, out rs, out xs, out zs);
            VNA.ParallelRX(0.4, 60, 50, out rp, out xp, out zp);
            // The series and parallel forms share |Z|, with Rp = |Z|²/Rs and Xp = |Z|²/Xs.
            Assert.Equal(zs, zp, 9);
            Assert.Equal(zs * zs / rs, rp, 9);
            Assert.Equal(zs * zs / xs, xp, 9);

            // A -36 degree step over 1 MHz is 100 ns, also when the phase wraps between the points.
            Assert.Equal(100, VNA.GroupDelay(-170, 1e6, 154, 2e6), 9);

            // -170 follows 170 by a +20 degree step across the wrap, so 360 is added, and -150
            // carries the same offset to 210.
            Assert.Equal(new double[] { 170, 190, 210 }, VNA.Unwrap(new double[] { 170, -170, -150 }));
        }

        [Fact]
        public void HelperParsesAndLimits()
        {
            double value;
            // -nan reads as negative infinity rather than NaN, and the call still returns true.
            Assert.True(Helper.GetNanoFloat("-nan", out value));
            Assert.Equal(double.NegativeInfinity, value);
            Assert.True(Helper.GetNanoFloat("inf", out value));
            Assert.Equal(double.PositiveInfinity, value);
            Assert.True(Helper.GetNanoFloat("-1.25e-3", out value));
            Assert.Equal(-0.00125, value);

            // Exponent notation is accepted, while non-numeric text throws FormatException.
            Assert.Equal(1500000000UL, Helper.ImportUInt64("1.5E+9"));
            Assert.Throws<FormatException>(() => Helper.ImportUInt64("abc"));

            // Values a chart cannot draw are clamped to ±1e50, with NaN going to the low end.
            Assert.Equal(-1e50, Helper.LimitChart(double.NaN));
            Assert.Equal(-1e50, Helper.LimitChart(double.NegativeInfinity));
            Assert.Equal(1e50, Helper.LimitChart(double.PositiveInfinity));
        }
    }
}
