using System;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment. The main window works on one
        /// workspace manager for the whole session.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new BaseForm(new WorkspaceManager()));
        }
    }
}
