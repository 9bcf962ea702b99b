/*
 * Tests MainForm end to end through its public controls. Each test shows the window, sets text or
 * a combo selection, clicks buttons, then reads back Frequencies, S11, S21, the status label or
 * the ZedGraph curves. Device work arrives through the Windows Forms message loop, so Pump keeps
 * processing events until a condition holds or a timeout passes. Every device test starts with
 * Connected, which connects to the port named by NANOVNA_PORT and waits for the first sweep.
 * Offline tests instead feed a synthetic sweep with known magnitudes and delays, so plot values
 * and Touchstone round trips can be checked against exact numbers.
 */
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Threading;
using System.Windows.Forms;
using NanoVNA.Signal;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NanoVNA.Tests
{
    /// <summary>
    /// Drives the main window as the program makes it; the device tests talk to the stand-in on
    /// NANOVNA_PORT (stubs/with-device).
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Read once; every device test connects to this port through Connected.
        /// </summary>
        static readonly string Port = Environment.GetEnvironmentVariable("NANOVNA_PORT");

        /// <summary>
        /// Returns when done() is true or the time runs out, and does not fail on timeout, so the
        /// assertion that follows reports what went wrong; the 10 ms sleep keeps the loop from
        /// spinning.
        /// </summary>
        static void Pump(Func<bool> done, double seconds = 15)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Leaves the form shown and connected with the caller owning disposal; the wait ends once
        /// the first sweep has filled Frequencies, or after the default 15 s.
        /// </summary>
        static MainForm Connected()
        {
            var form = new MainForm();
            form.Show();
            form.comboBoxPort.Text = Port;
            form.buttonConnect.PerformClick();
            Pump(() => form.Frequencies.Length > 0);
            return form;
        }

        /// <summary>
        /// A sweep of 1..101 MHz: S11 = 0.5 delayed by 20 ns, S21 = 0.9 delayed by 5 ns.
        /// </summary>
        static void ShowTestSweep(MainForm form, double s11 = 0.5)
        {
            // f runs from 1 MHz to 101 MHz in 1 MHz steps; a phase of -2·π·f·τ is a pure delay τ,
            // which gives the group delay and TDR plots a known answer.
            var f = Enumerable.Range(1, 101).Select(i => (ulong)i * 1000000).ToArray();
            form.ShowSweep(f, f.Select(v => complex.FromPolar(s11, -2 * Math.PI * v * 20e-9)).ToArray(),
                f.Select(v => complex.FromPolar(0.9, -2 * Math.PI * v * 5e-9)).ToArray());
        }

        static ZedGraph.CurveItem Curve(MainForm form, PlotType plot, string label)
        {
            // Setting the index redraws the pane for that plot before the curve is looked up by
            // its label; First throws if no curve has that label.
            form.comboBoxPlot.SelectedIndex = (int)plot;
            return form.zedGraph.GraphPane.CurveList.First(c => c.Label.Text == label);
        }

        [Fact]
        public void ConnectReadsTheStandInSweep()
        {
            using (var form = Connected())
            {
                Assert.Equal("Connected", form.statusLabel.Text);
                Assert.Equal(101, form.Frequencies.Length);
                // The stand-in's series R-L-C: 25 ohm, 1 uH, 10 pF, against 50 ohm.
                var w = 2 * Math.PI * form.Frequencies[7];
                // The reactance is ωL - 1/(ωC), and S11 = (Z - 50)/(Z + 50) at index 7 (8 MHz) is
                // compared to 6 decimal places.
                var z = new Complex(25, w * 1e-6 - 1 / (w * 10e-12));
                var s11 = (z - 50) / (z + 50);
                Assert.Equal(s11.Real, form.S11[7].re, 6);
                Assert.Equal(s11.Imaginary, form.S11[7].im, 6);
                // A second click on the same button disconnects.
                form.buttonConnect.PerformClick();
                Pump(() => form.statusLabel.Text == "Disconnected");
                Assert.Equal("Disconnected", form.statusLabel.Text);
            }
        }

        [Fact]
        public void SetSweepRangeSendsOnlyNumbers()
        {
            using (var form = Connected())
            {
                var first = form.Frequencies[0];
                // A non-numeric start must be refused before anything is sent; the 1.5 s pump
                // gives any sweep that was sent anyway time to arrive and change Frequencies[0].
                form.textBoxStart.Text = "abc";
                form.buttonSweep.PerformClick();
                Assert.StartsWith("Sweep not set", form.statusLabel.Text);
                Pump(() => false, 1.5);
                Assert.Equal(first, form.Frequencies[0]);

                form.textBoxStart.Text = "10000000";
                form.textBoxStop.Text = "100000000";
                form.buttonSweep.PerformClick();
                // With 101 points, index 0 and index 100 hold the new start and stop.
                Pump(() => form.Frequencies[0] == 10000000 && form.Frequencies[100] == 100000000);
                Assert.Equal(100000000UL, form.Frequencies[100]);
                Assert.Equal(10000000UL, form.Frequencies[0]);
            }
        }

        [Fact]
        public void PortThatCannotOpenIsReported()
        {
            using (var form = new MainForm())
            {
                form.Show();
                // A device path that cannot exist makes the open fail; the button text going back
                // to Connect shows that the attempt has ended.
                form.comboBoxPort.Text = "/dev/ttyACM-none";
                form.buttonConnect.PerformClick();
                Pump(() => form.buttonConnect.Text == "Connect");
                Assert.Contains("Exception", form.statusLabel.Text);
            }
        }

        [Fact]
        public void EveryPlotDrawsTheSweep()
        {
            using (var form = new MainForm())
            {
                form.Show();
                ShowTestSweep(form);
                foreach (PlotType plot in Enum.GetValues(typeof(PlotType)))
                {
                    form.comboBoxPlot.SelectedIndex = (int)plot;
                    // Flattens every curve of the current plot into one sequence; summing X and Y
                    // catches NaN or infinity in either coordinate.
                    var points = form.zedGraph.GraphPane.CurveList.SelectMany(c => Enumerable.Range(0, c.Points.Count).Select(i => c.Points[i]));
                    Assert.NotEmpty(points);
                    Assert.All(points, p => Assert.True(!double.IsNaN(p.X + p.Y) && !double.IsInfinity(p.X + p.Y), plot.ToString()));
                }

                // A magnitude of 0.5 gives 20·log10(0.5) ≈ -6.0206 dB and VSWR (1 + 0.5)/(1 - 0.5)
                // = 3. S21 was built with a 5 ns delay and S11 with 20 ns, which is where the TDR
                // peak must sit.
                Assert.Equal(-6.0206, Curve(form, PlotType.Logmag_S11, "S11").Points[0].Y, 4);
                Assert.Equal(3, Curve(form, PlotType.VSWR_S11, "S11").Points[0].Y, 9);
                Assert.Equal(5, Curve(form, PlotType.GroupDelay_S21, "S21").Points[0].Y, 6);
                var tdr = Curve(form, PlotType.TDR, "S11");
                var peak = Enumerable.Range(0, tdr.Points.Count).OrderByDescending(i => tdr.Points[i].Y).First();
                Assert.Equal(20, tdr.Points[peak].X, 1);

                // With S11 = 0 the load matches the 50 ohm reference, so the series model gives Rs
                // = 50 and Xs = 0.
                ShowTestSweep(form, 0);
                Assert.Equal(50, Curve(form, PlotType.Series_RLC, "Rs").Points[0].Y, 9);
                Assert.Equal(0, Curve(form, PlotType.Series_RLC, "Xs").Points[0].Y, 9);
            }
        }

        [Fact]
        public void SaveAndOpenTouchstone()
        {
            var path = Path.GetTempFileName();
            using (var form = new MainForm())
            {
                form.Show();
                ShowTestSweep(form);
                // Kept so it can be compared against after the reload replaces the form's arrays.
                var s11 = form.S11;
                form.SaveFile(path);
                form.OpenFile(path);
                Assert.Equal(Enumerable.Range(1, 101).Select(i => (ulong)i * 1000000), form.Frequencies);
                // Reloaded imaginary parts must equal the originals rounded to 9 decimals, and S21
                // must keep its 0.9 magnitude.
                Assert.Equal(s11.Select(c => Math.Round(c.im, 9)), form.S11.Select(c => c.im));
                Assert.Equal(0.9, form.S21[50].Modulus(), 8);

                // A file with a comment, an option line and one row of three columns yields a
                // single point with S21 set to zero.
                File.WriteAllText(path, "! other tool\n# MHz S RI R 50\n1.5E+9 0.5 -0.25\n");
                form.OpenFile(path);
                Assert.Equal(1500000000UL, form.Frequencies.Single());
                Assert.Equal(complex.Zero, form.S21.Single());

                var frequencies = form.Frequencies;
                // The second row has too few columns, so the read fails and the form must keep the
                // very same Frequencies array rather than a partial one.
                File.WriteAllText(path, "1000000 0.5 -0.25\n2000000 0.5\n");
                form.OpenFile(path);
                Assert.StartsWith("Cannot read", form.statusLabel.Text);
                Assert.Same(frequencies, form.Frequencies);
            }
            File.Delete(path);
        }
    }
}
