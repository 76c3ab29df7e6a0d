using System;
using System.Windows.Forms;

namespace SolviTix.Repository.LogAnalyzer
{
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Runs the main form on the STA thread that Windows Forms requires; the exit code is
            // always 0.
            Application.Run(new MainForm());
            return 0;
        }
    }
}
