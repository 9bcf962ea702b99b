/*
 * Links the form to one NanoVnaDevice: the Connect button starts or stops the link on the chosen
 * port, and the device's Open, Close and Error events keep _started, _connected and the status bar
 * in step. While connected, every timer tick sends "frequencies", "data 0" and "data 1".
 * Device_Response holds the first two replies in _readFrequencies and _readS11, and the third
 * completes a sweep only when all three lengths agree. ShowSweep is the single entry for new data,
 * whether from the device or from OpenFile, and it redraws through DrawGraph, which reads both
 * combo boxes. SaveFile writes the current Frequencies, S11 and S21 back out as Touchstone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NanoVNA.Signal;
using ZedGraph;

namespace NanoVNA
{
    /// <summary>
    /// The main window: connects to the device, reads its sweeps continuously, plots them and
    /// saves or opens them as Touchstone files.
    /// </summary>
    partial class MainForm : Form
    {
        /// <summary>
        /// Reference impedance in ohms for the admittance and RLC conversions; it matches the "R
        /// 50" that SaveFile writes in the header.
        /// </summary>
        const double Z0 = 50;
        /// <summary>
        /// Normalised resistance and reactance values for the Smith grid; 0 gives the outer circle
        /// and the real axis.
        /// </summary>
        static readonly double[] GridValues = { 0, 0.2, 0.5, 1, 2, 5 };

        /// <summary>
        /// One device object serves the form for its whole life: its handlers are attached once in
        /// the constructor and it is disposed with the form.
        /// </summary>
        readonly NanoVnaDevice _device = new NanoVnaDevice();
        /// <summary>
        /// _started becomes true as soon as Connect is clicked, and the button caption follows it;
        /// _connected becomes true only once the device raises Open. The two differ while a port is
        /// still opening.
        /// </summary>
        bool _started;
        bool _connected;
        /// <summary>
        /// Parts of a sweep that is still being assembled. They are kept between replies until
        /// "data 1" arrives, and they start empty so the length check in Device_Response never
        /// meets null.
        /// </summary>
        ulong[] _readFrequencies = new ulong[0];
        complex[] _readS11 = new complex[0];

        #region properties
        /// <summary>
        /// The sweep shown: its frequencies in Hz and S11 and S21 at each of them.
        /// </summary>
        internal ulong[] Frequencies { get; private set; }

        /// <summary>
        /// Parallel to Frequencies. The device path checks the lengths and OpenFile adds one entry
        /// per line, and SaveFile indexes S11 and S21 by Frequencies.Length on that basis.
        /// </summary>
        internal complex[] S11 { get; private set; }

        internal complex[] S21 { get; private set; }
        #endregion

        public MainForm()
        {
            InitializeComponent();
            // These must be set before SelectedIndex is assigned below, because that assignment
            // runs DrawGraph, which reads Frequencies.
            Frequencies = new ulong[0];
            S11 = new complex[0];
            S21 = new complex[0];
            _device.Open += Device_Open;
            _device.Close += Device_Close;
            _device.Error += Device_Error;
            _device.Response += Device_Response;
            FillPorts();
            // Items are added in the order Enum.GetValues returns, and DrawGraph casts
            // SelectedIndex straight back to PlotType. That mapping holds only while the values
            // run 0, 1, 2 and so on. A member without a DescriptionAttribute makes [0] throw.
            foreach (PlotType plot in Enum.GetValues(typeof(PlotType)))
            {
                var field = typeof(PlotType).GetField(plot.ToString());
                comboBoxPlot.Items.Add(((DescriptionAttribute)field.GetCustomAttributes(typeof(DescriptionAttribute), false)[0]).Description);
            }
            // DrawGraph casts the window index to WindowType in the same way.
            comboBoxWindow.Items.AddRange(Enum.GetNames(typeof(WindowType)));
            // Each assignment raises SelectedIndexChanged, and both combos share the handler, so
            // the graph is drawn twice during construction.
            comboBoxPlot.SelectedIndex = (int)PlotType.Logmag_S11;
            comboBoxWindow.SelectedIndex = (int)WindowType.Blackman;
        }

        #region sweep
        /// <summary>
        /// Takes a sweep in, from the device or from a file, and draws it.
        /// </summary>
        internal void ShowSweep(ulong[] frequencies, complex[] s11, complex[] s21)
        {
            // The arrays are kept by reference as passed in, so later changes to them by the
            // caller show on the next redraw.
            Frequencies = frequencies;
            S11 = s11;
            S21 = s21;
            DrawGraph();
        }

        /// <summary>
        /// Reads each line as at least two words, real then imaginary, split on spaces or tabs. A
        /// line that is too short or whose first two words fail GetNanoFloat is skipped without
        /// notice, so the result can be shorter than the reply. The length check in Device_Response
        /// catches that.
        /// </summary>
        private static complex[] ParseComplex(string[] lines)
        {
            var values = new List<complex>();
            foreach (var line in lines)
            {
                var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                double re, im;
                if (words.Length >= 2 && Helper.GetNanoFloat(words[0], out re) && Helper.GetNanoFloat(words[1], out im))
                    values.Add(new complex(re, im));
            }
            return values.ToArray();
        }
        #endregion

        #region device events
        private void Device_Open(object sender, EventArgs e)
        {
            _connected = true;
            statusLabel.Text = "Connected";
        }

        private void Device_Close(object sender, EventArgs e)
        {
            _connected = false;
            SetStarted(false);
            statusLabel.Text = "Disconnected";
        }

        private void Device_Error(object sender, NanoVnaErrorEventArgs e)
        {
            // An error before Open means the port did not open, and the worker has ended.
            if (!_connected)
                SetStarted(false);
            statusLabel.Text = e.Message;
        }

        private void Device_Response(object sender, NanoVnaResponseEventArgs e)
        {
            // Splitting on both CR and LF with empty entries dropped gives one entry per line for
            // either line ending.
            var lines = Encoding.ASCII.GetString(e.Data).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // The command is trimmed so that surrounding whitespace does not stop it from matching
            // a case.
            switch (e.Command.Trim())
            {
                case "frequencies":
                    var frequencies = new List<ulong>();
                    foreach (var line in lines)
                    {
                        ulong frequency;
                        if (Helper.GetNanoUInt64(line.Trim(), out frequency))
                            frequencies.Add(frequency);
                    }
                    // Replaces the whole previous list. Lines that GetNanoUInt64 rejects are
                    // dropped, so the count can fall short of the device's point count.
                    _readFrequencies = frequencies.ToArray();
                    break;
                case "data 0":
                    _readS11 = ParseComplex(lines);
                    break;
                case "data 1":
                    var s21 = ParseComplex(lines);
                    // A sweep is shown only when all three counts agree. For example, 101
                    // frequencies, 101 S11 values and 100 S21 values draw nothing, and the
                    // previous sweep stays on screen. Three empty arrays pass the check and clear
                    // the graph.
                    if (_readFrequencies.Length == _readS11.Length && s21.Length == _readS11.Length)
                        ShowSweep(_readFrequencies, _readS11, s21);
                    break;
            }
        }
        #endregion

        #region control events
        private void FillPorts()
        {
            // The current text survives the refresh, so a chosen or typed port is kept even if it
            // is no longer listed. The first port is picked only when the text is empty and at
            // least one port exists.
            var text = comboBoxPort.Text;
            comboBoxPort.Items.Clear();
            comboBoxPort.Items.AddRange(NanoVnaDevice.GetPortNames().ToArray());
            comboBoxPort.Text = text.Length == 0 && comboBoxPort.Items.Count > 0 ? (string)comboBoxPort.Items[0] : text;
        }

        /// <summary>
        /// Changes only the flag and the caption; it never calls the device.
        /// </summary>
        private void SetStarted(bool started)
        {
            _started = started;
            buttonConnect.Text = started ? "Disconnect" : "Connect";
        }

        private void comboBoxPort_DropDown(object sender, EventArgs e)
        {
            FillPorts();
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // Stopping may also raise Close, whose handler calls SetStarted(false) again; doing so
            // twice is harmless.
            if (_started)
            {
                _device.Stop();
                SetStarted(false);
            }
            else
            {
                statusLabel.Text = "Connecting to " + comboBoxPort.Text;
                // The flag is set before Start so that an Error raised by a failed open can still
                // reset it to false afterwards, instead of being overwritten by this line.
                SetStarted(true);
                _device.Start(comboBoxPort.Text);
            }
        }

        private void buttonSweep_Click(object sender, EventArgs e)
        {
            ulong start, stop;
            // Both values are parsed before anything is sent, so an exception from either leaves
            // the device untouched and only updates the status text.
            try
            {
                start = Helper.ImportUInt64(textBoxStart.Text);
                stop = Helper.ImportUInt64(textBoxStop.Text);
            }
            catch (Exception ex)
            {
                statusLabel.Text = "Sweep not set: " + ex.Message;
                return;
            }
            // The numbers are sent in ExportUInt64's format rather than as typed. The new range
            // appears in the graph through the next "frequencies" reply.
            _device.Send(string.Format("sweep {0} {1}", Helper.ExportUInt64(start), Helper.ExportUInt64(stop)));
        }

        private void comboBoxPlot_SelectedIndexChanged(object sender, EventArgs e)
        {
            DrawGraph();
        }

        /// <summary>
        /// Shows the byte counts and, while connected, asks for the next sweep. Under Mono, whose
        /// SerialPort raises no DataReceived, these commands are also what wakes the worker to
        /// read the replies to the previous ones.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // The counters refresh on every tick, even when not connected.
            statusLabelTx.Text = "TX: " + _device.TX;
            statusLabelRx.Text = "RX: " + _device.RX;
            // Polling waits for Open rather than _started, so nothing is queued while the port is
            // still opening.
            if (_connected)
            {
                // The order matters: Device_Response builds the sweep when "data 1" arrives, using
                // the frequencies and S11 from the replies before it.
                _device.Send("frequencies");
                _device.Send("data 0");
                _device.Send("data 1");
            }
        }
        #endregion

        #region files
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                OpenFile(openFileDialog.FileName);
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                SaveFile(saveFileDialog.FileName);
        }

        /// <summary>
        /// Writes the sweep as Touchstone: S11, S21, S12, S22 as re im; the device measures
        /// neither S12 nor S22, so they are zeros.
        /// </summary>
        internal void SaveFile(string fileName)
        {
            var text = new StringBuilder();
            // The Touchstone option line gives units of Hz, S parameters, real and imaginary
            // format and a 50 ohm reference. Each row that follows has nine columns: frequency,
            // then the S11, S21, S12 and S22 pairs.
            text.AppendLine("# Hz S RI R 50");
            // Formatted once and reused for all four S12 and S22 columns.
            var zero = Helper.ExportDoubleV(0);
            // An empty sweep writes only the header line.
            for (var i = 0; i < Frequencies.Length; i++)
            {
                text.AppendLine(string.Join(" ", Helper.ExportUInt64(Frequencies[i]),
                    Helper.ExportDoubleV(S11[i].re), Helper.ExportDoubleV(S11[i].im),
                    Helper.ExportDoubleV(S21[i].re), Helper.ExportDoubleV(S21[i].im), zero, zero, zero, zero));
            }
            // An I/O failure is not caught here and leaves this method before the status text is
            // set.
            File.WriteAllText(fileName, text.ToString());
            statusLabel.Text = "Saved " + fileName;
        }

        /// <summary>
        /// Reads a Touchstone .s1p or .s2p file into the sweep; one that does not parse leaves the
        /// sweep as it was and is reported in the status bar.
        /// </summary>
        internal void OpenFile(string fileName)
        {
            // Values are collected in local lists and shown only after the whole file parses, so
            // an exception partway through discards everything.
            var frequencies = new List<ulong>();
            var s11 = new List<complex>();
            var s21 = new List<complex>();
            try
            {
                foreach (var line in File.ReadAllLines(fileName).Select(l => l.Trim()))
                {
                    // Blank lines, "!" comments and the "#" option line are skipped. The option
                    // line is not interpreted, so values are always read as Hz with real and
                    // imaginary pairs.
                    if (line.Length == 0 || line.StartsWith("!") || line.StartsWith("#"))
                        continue;
                    var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    // A row needs at least three words; a shorter one throws
                    // IndexOutOfRangeException, which the catch below reports. An .s1p row of
                    // three words gets a zero S21, while an .s2p row takes columns 3 and 4 as S21.
                    frequencies.Add(Helper.ImportUInt64(words[0]));
                    s11.Add(new complex(Helper.ImportDouble(words[1]), Helper.ImportDouble(words[2])));
                    s21.Add(words.Length >= 5 ? new complex(Helper.ImportDouble(words[3]), Helper.ImportDouble(words[4])) : complex.Zero);
                }
            }
            catch (Exception ex)
            {
                statusLabel.Text = "Cannot read " + fileName + ": " + ex.Message;
                return;
            }
            ShowSweep(frequencies.ToArray(), s11.ToArray(), s21.ToArray());
            statusLabel.Text = "Opened " + fileName;
        }
        #endregion

        #region plots
        /// <summary>
        /// Draws the sweep in the chosen plot type.
        /// </summary>
        private void DrawGraph()
        {
            // Each call rebuilds the pane from scratch. Auto scaling is turned back on because the
            // unit-circle plots fix both axes.
            var pane = zedGraph.GraphPane;
            var plot = (PlotType)comboBoxPlot.SelectedIndex;
            pane.CurveList.Clear();
            pane.Title.Text = comboBoxPlot.Text;
            pane.XAxis.Title.Text = "MHz";
            pane.YAxis.Title.Text = "";
            pane.Y2Axis.IsVisible = false;
            foreach (var scale in new[] { pane.XAxis.Scale, pane.YAxis.Scale })
            {
                scale.MinAuto = true;
                scale.MaxAuto = true;
            }
            var f = Frequencies;
            // Fewer than two points draws only empty axes, since TDR needs f[1] − f[0] and group
            // delay needs pairs. plot >= 0 excludes SelectedIndex −1.
            if (f.Length >= 2 && plot >= 0)
            {
                // Hz to MHz, for example 145000000 becomes 145.
                var mhz = f.Select(v => v / 1e6).ToArray();
                double[] mag11, ang11, mag21, ang21;
                ToPolar(S11, out mag11, out ang11);
                ToPolar(S21, out mag21, out ang21);
                // The flags come from the enum name. Logmag_S11_S21 sets both, Logmag_S21 sets
                // only s21, and VSWR_S11 sets only s11.
                var s11 = plot.ToString().Contains("S11");
                var s21 = plot.ToString().EndsWith("S21");
                switch (plot)
                {
                    case PlotType.Logmag_S11:
                    case PlotType.Logmag_S21:
                    case PlotType.Logmag_S11_S21:
                        pane.YAxis.Title.Text = "dB";
                        // 20·log10 of the magnitude: 0.5 gives about −6.02 dB, and a magnitude of
                        // 0 becomes negative infinity before AddCurve limits it.
                        AddSParameters(s11, s21, mhz, mag11.Select(m => 20 * Math.Log10(m)), mag21.Select(m => 20 * Math.Log10(m)));
                        break;
                    case PlotType.Linear_S11:
                    case PlotType.Linear_S21:
                    case PlotType.Linear_S11_S21:
                        pane.YAxis.Title.Text = "|S|";
                        AddSParameters(s11, s21, mhz, mag11, mag21);
                        break;
                    case PlotType.Phase_S11:
                    case PlotType.Phase_S21:
                    case PlotType.Phase_S11_S21:
                        pane.YAxis.Title.Text = "degrees";
                        AddSParameters(s11, s21, mhz, ang11, ang21);
                        break;
                    case PlotType.PhaseUnwrap_S11_S21:
                        pane.YAxis.Title.Text = "degrees";
                        AddSParameters(s11, s21, mhz, VNA.Unwrap(ang11), VNA.Unwrap(ang21));
                        break;
                    case PlotType.VSWR_S11:
                        pane.YAxis.Title.Text = "VSWR";
                        // Passing null for S21 is fine here, because s21 is false for this plot
                        // and AddSParameters then never reads y21.
                        AddSParameters(s11, s21, mhz, mag11.Select(VNA.VSWR), null);
                        break;
                    case PlotType.Smith_S11:
                        // The first call draws a constant-resistance circle for each value v, from
                        // z = v + j·tan(t) as t runs over ±π/2. The other two draw the ±v
                        // reactance arcs, with resistance tan(t) running from 0 towards infinity.
                        foreach (var v in GridValues)
                        {
                            AddGrid(v, -Math.PI / 2, Math.PI / 2, (g, t) => SmithPoint(new complex(g, Math.Tan(t))));
                            AddGrid(v, 0, Math.PI / 2, (g, t) => SmithPoint(new complex(Math.Tan(t), g)));
                            AddGrid(-v, 0, Math.PI / 2, (g, t) => SmithPoint(new complex(Math.Tan(t), g)));
                        }
                        AddUnitCircleCurve();
                        break;
                    case PlotType.Admittance_S11:
                        {
                            pane.YAxis.Title.Text = "S";
                            // Each point yields a triple of G, B and |Y| from S11's magnitude and
                            // angle; the three curves read one element each.
                            var y = Enumerable.Range(0, f.Length).Select(i =>
                            {
                                double g, b, abs;
                                VNA.Admittance(mag11[i], ang11[i], Z0, out g, out b, out abs);
                                return new[] { g, b, abs };
                            }).ToArray();
                            AddCurve("G", Color.Red, mhz, y.Select(v => v[0]));
                            AddCurve("B", Color.Blue, mhz, y.Select(v => v[1]));
                            AddCurve("|Y|", Color.Green, mhz, y.Select(v => v[2]));
                        }
                        break;
                    case PlotType.Polar_S11:
                        // Circles of radius 0.2 to 1.0. The 1.01 bound keeps the last circle even
                        // when repeated addition of 0.2 lands slightly above 1. The spokes below
                        // use the same 0-to-360 angle range, one every 30.
                        for (var r = 0.2; r <= 1.01; r += 0.2)
                            AddGrid(r, 0, 360, (m, a) => PolarPoint(m, a));
                        for (var a = 0; a < 360; a += 30)
                            AddGrid(a, 0, 1, (phi, m) => PolarPoint(m, phi));
                        AddUnitCircleCurve();
                        break;
                    case PlotType.GroupDelay_S11:
                    case PlotType.GroupDelay_S21:
                    case PlotType.GroupDelay_S11_S21:
                        pane.YAxis.Title.Text = "ns";
                        // GroupDelays yields one value fewer than there are frequencies, and
                        // AddCurve stops when y runs out, so the last frequency has no point.
                        AddSParameters(s11, s21, mhz, GroupDelays(f, ang11), GroupDelays(f, ang21));
                        break;
                    case PlotType.PhaseDelay_S11_S21:
                        pane.YAxis.Title.Text = "ns";
                        AddSParameters(s11, s21, mhz, ang11.Select((a, i) => VNA.PhaseDelay(a, f[i])), ang21.Select((a, i) => VNA.PhaseDelay(a, f[i])));
                        break;
                    case PlotType.Series_RLC:
                    case PlotType.Parallel_RLC:
                        AddRlc(plot == PlotType.Series_RLC, f, mhz, mag11, ang11);
                        break;
                    case PlotType.TDR:
                    case PlotType.TDR_VSWR:
                        {
                            // Only the first half of h is plotted. Bin i is placed at i/(m·df)
                            // seconds, shown in ns. For example, m = 256 and df = 1 MHz put bin 1
                            // at about 3.9 ns. The spacing is taken from the first two frequencies
                            // alone.
                            var h = VNA.TDR(S11, (WindowType)comboBoxWindow.SelectedIndex);
                            var m = h.Length;
                            var df = (double)(f[1] - f[0]);
                            var ns = Enumerable.Range(0, m / 2).Select(i => i / (m * df) * 1e9).ToArray();
                            var abs = h.Take(m / 2).Select(v => v.Modulus());
                            pane.XAxis.Title.Text = "ns";
                            pane.YAxis.Title.Text = plot == PlotType.TDR ? "|h|" : "VSWR";
                            AddCurve("S11", Color.Red, ns, plot == PlotType.TDR ? abs : abs.Select(VNA.VSWR));
                        }
                        break;
                }
            }
            zedGraph.AxisChange();
            zedGraph.Invalidate();
        }

        /// <summary>
        /// Converts each point into magnitude and angle arrays of the same length as s.
        /// </summary>
        private static void ToPolar(complex[] s, out double[] mag, out double[] ang)
        {
            mag = new double[s.Length];
            ang = new double[s.Length];
            for (var i = 0; i < s.Length; i++)
                PolarHelper.CartesianToPolar(s[i].re, s[i].im, out mag[i], out ang[i]);
        }

        /// <summary>
        /// Evaluated lazily. Each delay uses a neighbouring pair, i and i + 1, and is plotted at
        /// the lower frequency of the pair.
        /// </summary>
        private static IEnumerable<double> GroupDelays(ulong[] f, double[] ang)
        {
            for (var i = 0; i + 1 < f.Length; i++)
                yield return VNA.GroupDelay(ang[i], f[i], ang[i + 1], f[i + 1]);
        }

        /// <summary>
        /// The flags choose which curves appear; S11 is always red and S21 always blue.
        /// </summary>
        private void AddSParameters(bool s11, bool s21, double[] x, IEnumerable<double> y11, IEnumerable<double> y21)
        {
            if (s11)
                AddCurve("S11", Color.Red, x, y11);
            if (s21)
                AddCurve("S21", Color.Blue, x, y21);
        }

        /// <summary>
        /// Rs (Rp), Xs (Xp) and |Z| in ohms, and on the second Y axis the inductance where the
        /// reactance is positive and the capacitance where it is negative.
        /// </summary>
        private void AddRlc(bool series, ulong[] f, double[] mhz, double[] mag, double[] ang)
        {
            var pane = zedGraph.GraphPane;
            var r = new double[f.Length];
            var x = new double[f.Length];
            var z = new double[f.Length];
            for (var i = 0; i < f.Length; i++)
            {
                // Both conversions work from the S11 magnitude and angle with Z0 and fill r, x and
                // |Z| for point i.
                if (series)
                    VNA.SeriesRX(mag[i], ang[i], Z0, out r[i], out x[i], out z[i]);
                else
                    VNA.ParallelRX(mag[i], ang[i], Z0, out r[i], out x[i], out z[i]);
            }
            var suffix = series ? "s" : "p";
            pane.YAxis.Title.Text = "ohm";
            pane.Y2Axis.IsVisible = true;
            pane.Y2Axis.Title.Text = "uH, pF";
            AddCurve("R" + suffix, Color.Red, mhz, r);
            AddCurve("X" + suffix, Color.Blue, mhz, x);
            AddCurve("|Z|", Color.Green, mhz, z);
            // PointPair.Missing leaves gaps where the reactance has the wrong sign for the curve.
            // Capacitance receives −v, so x2pF always gets a positive reactance. IsY2Axis is set
            // on the returned curve.
            AddCurve("L uH", Color.Orange, mhz, x.Select((v, i) => v > 0 ? VNA.x2uH(f[i], v) : PointPair.Missing)).IsY2Axis = true;
            AddCurve("C pF", Color.Purple, mhz, x.Select((v, i) => v < 0 ? VNA.x2pF(f[i], -v) : PointPair.Missing)).IsY2Axis = true;
        }

        /// <summary>
        /// Adds a curve whose x and y values pass through Helper.LimitChart; PointPair.Missing leaves a
        /// point out.
        /// </summary>
        private LineItem AddCurve(string label, Color color, double[] x, IEnumerable<double> y)
        {
            var points = new PointPairList();
            var i = 0;
            foreach (var v in y)
            {
                // x is indexed by y's position, so y may be shorter than x but never longer.
                // Missing values bypass LimitChart so that they stay recognisable as gaps.
                points.Add(Helper.LimitChart(x[i++]), v == PointPair.Missing ? v : Helper.LimitChart(v));
            }
            return zedGraph.GraphPane.AddCurve(label, points, color, SymbolType.None);
        }

        /// <summary>
        /// S11 as x = re, y = im over the grid already drawn, with both axes fixed around the unit
        /// circle.
        /// </summary>
        private void AddUnitCircleCurve()
        {
            var pane = zedGraph.GraphPane;
            pane.XAxis.Title.Text = "re";
            pane.YAxis.Title.Text = "im";
            foreach (var scale in new[] { pane.XAxis.Scale, pane.YAxis.Scale })
            {
                // Fixed at ±1.1 to leave a margin around the unit circle; DrawGraph turns auto
                // scaling back on at its next run.
                scale.Min = -1.1;
                scale.Max = 1.1;
            }
            AddCurve("S11", Color.Red, S11.Select(v => v.re).ToArray(), S11.Select(v => v.im));
        }

        /// <summary>
        /// Adds a grey grid line of the points that point(value, t) gives for t from..to.
        /// </summary>
        private void AddGrid(double value, double from, double to, Func<double, double, PointPair> point)
        {
            // 180 steps give 181 points, with both ends of from..to included.
            const int steps = 180;
            var points = new PointPairList();
            for (var i = 0; i <= steps; i++)
                points.Add(point(value, from + (to - from) * i / steps));
            var curve = zedGraph.GraphPane.AddCurve("", points, Color.LightGray, SymbolType.None);
            curve.Label.IsVisible = false;
        }

        private static PointPair SmithPoint(complex z)
        {
            // Reflection coefficient Γ = (z − 1)/(z + 1): z = 1 maps to the centre, z = 0 to −1,
            // and very large z approaches +1.
            var g = (z - 1) / (z + 1);
            return new PointPair(g.re, g.im);
        }

        private static PointPair PolarPoint(double magnitude, double angle)
        {
            double x, y;
            PolarHelper.PolarToCartesian(magnitude, angle, out x, out y);
            return new PointPair(x, y);
        }
        #endregion
    }
}
