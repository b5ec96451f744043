/*
 * Chooses a hex map window from the arguments: none opens the generator dialog, one selects that
 * workspace and then opens the generator, and two or more select the second argument's workspace
 * and open the builder form, which switches workspaces later through a delegate into this class.
 */
using System;
using System.Windows.Forms;
using HexSimGUI;
using HexSimDomain;

namespace HexMapBuilder
{
    class Program
    {
        private WorkspaceManager _SDMgr;

        public Program(WorkspaceManager SDMgr)
        {
            _SDMgr = SDMgr;
        }

        [STAThread]
        static void Main(string[] args)
        {
            WorkspaceManager SDMgr = new WorkspaceManager();

            if (args.Length < 1)
            {
                new HexagonGeneratorDialog(SDMgr).ShowDialog();
            }
            else
            {
                string name;
                // With two or more arguments args[0] is skipped, so "a b" selects workspace b.
                if (args.Length < 2)
                    name = args[0];
                else
                    name = args[1];

                // On failure only a console message is printed and no window opens.
                if (!SDMgr.SetWorkspace(new WorkspaceInfo(name)))
                    Console.WriteLine("Cannot set workspace to {0}.", name);
                else
                {
                    if (args.Length < 2)
                    {
                        new HexagonGeneratorDialog(SDMgr).ShowDialog();
                    }
                    else
                    {
                        HexagonBuilderForm form = new HexagonBuilderForm(SDMgr);
                        // Gives the delegate a target holding the same manager the form uses.
                        Program pgm = new Program(SDMgr);
                        form.WorkspaceSetter = new SetWorkspaceDelegate(pgm.SetWorkspace);

                        form.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Reports the result of SetWorkspace, as Main checks it, so
        /// the builder form can tell whether the switch worked and show why it failed.
        /// </summary>
        public MethodResult SetWorkspace(string workspaceFullName)
        {
            return _SDMgr.SetWorkspace(new WorkspaceInfo(workspaceFullName));
        }
    }
}
