/*
 * Defines the plot kinds as enum members. Each member carries a System.ComponentModel Description
 * attribute that gives it a readable label, such as "Logmag S11&S21" for Logmag_S11_S21.
 */
using System.ComponentModel;

namespace NanoVNA
{
    public enum PlotType
    {
        [Description("Logmag S11")] Logmag_S11,
        [Description("Logmag S21")] Logmag_S21,
        [Description("Logmag S11&S21")] Logmag_S11_S21,
        [Description("Linear S11")] Linear_S11,
        [Description("Linear S21")] Linear_S21,
        [Description("Linear S11&S21")] Linear_S11_S21,
        [Description("Phase S11")] Phase_S11,
        [Description("Phase S21")] Phase_S21,
        [Description("Phase S11&S21")] Phase_S11_S21,
        /// <summary>
        /// PhaseUnwrap and PhaseDelay (below) exist only in the combined S11&amp;S21 form, with no
        /// single-parameter members.
        /// </summary>
        [Description("PhaseUnwrap S11&S21")] PhaseUnwrap_S11_S21,
        [Description("VSWR S11")] VSWR_S11,
        [Description("Smith S11")] Smith_S11,
        [Description("Admittance S11")] Admittance_S11,
        [Description("Polar S11")] Polar_S11,
        [Description("GroupDelay S11")] GroupDelay_S11,
        [Description("GroupDelay S21")] GroupDelay_S21,
        [Description("GroupDelay S11&S21")] GroupDelay_S11_S21,
        [Description("PhaseDelay S11&S21")] PhaseDelay_S11_S21,
        /// <summary>
        /// The RLC and TDR members name no S-parameter, in either the identifier or the label.
        /// </summary>
        [Description("Series RLC")] Series_RLC,
        [Description("Parallel RLC")] Parallel_RLC,
        [Description("TDR")] TDR,
        [Description("TDR VSWR")] TDR_VSWR,
    }
}
