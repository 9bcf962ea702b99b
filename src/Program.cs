/*
 * Starts the Windows Forms application with visual styles and GDI+ text rendering, then runs
 * MainForm's message loop.
 */
using System;
using System.Windows.Forms;

namespace NanoVNA
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // CatchException sends unhandled UI-thread exceptions to Application.ThreadException
            // instead of ending the process.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            Application.Run(new MainForm());
        }
    }
}
