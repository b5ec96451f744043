/*
 * Runs the toolkit standalone by giving a new workspace manager to a dialog set up for standalone
 * use.
 */
using System;
using System.Windows.Forms;
using HexSimGUI;
using HexSimDomain;

namespace CATToolkit
{
    class Program
    {
        [STAThread()]
        static void Main(string[] args)
        {
            WorkspaceManager wsm = new WorkspaceManager();

            CATDialog rdlg = new CATDialog(wsm);
            rdlg.SetupForStandAlone();
            // ShowDialog blocks until the dialog closes, after which Main returns and the program
            // exits.
            rdlg.ShowDialog();
        }
    }
}
