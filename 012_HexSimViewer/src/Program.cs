using System;
using System.IO;
using System.Windows.Forms;

namespace HexSimViewer
{
    static class Program
    {
        /// <summary>
        /// Argument: the results .log to replay; without one, a file dialog asks for it.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string logFile = args.Length < 1 ? "" : args[0];
            if (logFile == "")
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "Log files (*.log)|*.log";
                if (ofd.ShowDialog() != DialogResult.OK) return 0;
                logFile = ofd.FileName;
            }
            SimViewerForm form;
            try
            {
                form = new SimViewerForm(logFile);
            }
            catch (IOException error)
            {
                // A missing log, or one without a header, is reported in LogFile's own words.
                MessageBox.Show(error.Message, "Visualization Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
            Application.Run(form);
            return 0;
        }
    }
}
