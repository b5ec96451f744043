using System;
using System.Windows.Forms;

namespace SensitivityAnalysis
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment. The one argument -normal opens the
        /// dialog for normal draws; otherwise it is the range mode.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SensitivityAnalysisDialog(args.Length == 1 && args[0] == "-normal"));
        }
    }
}
