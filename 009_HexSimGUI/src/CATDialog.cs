/*
 * Builds the main window of the connectivity toolkit: a tab control with HexMaps, Graphs,
 * Connectivity and Output pages, where each file page hosts a control whose messages are routed to
 * the Output page through OutputString. The constructor takes a WorkspaceManager, builds the
 * designer controls, points each control's output at this form, builds the menus, and seeds
 * starting folders from the workspace's analysis directory. Menu handlers open a hexagon generator
 * dialog, convert a HexMap and a cost HexMap into a graph file, show an About box, or open a local
 * help page. OnLoad opens on the Connectivity tab and fixes the minimum window size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using HexSimDomain;

namespace HexSimGUI
{
    public class CATDialog : Form
    {
        #region Fields
        private IContainer components;
        private MenuStrip _mnu;
        private ToolStripMenuItem _mnuOtherFunctions;
        /// <summary>
        /// Created inactive with an error icon; the mouse enter and leave handlers switch Active on
        /// and off, so a tip shows only while the pointer is over a control that has tip text.
        /// </summary>
        private ValidationToolTip _vtt;
        private TabControl _tabCtrl;
        private TabPage _tabConnectivity;
        private TabPage _tabOutput;
        private RichTextBox _rbxOutput;
        private CatFileCtrl _catFileCtrl;
        private TabPage _tabGraphs;
        private LgfFileCtrl _lgfFileCtrl;
        private TabPage _tabHexMaps;
        private HxnAsciiFileCtrl _hxnFileCtrl;
        /// <summary>
        /// Supplied by the constructor and shared with the connectivity control and the hexagon
        /// generator dialog; read for the workspace's analysis directory.
        /// </summary>
        private WorkspaceManager _wsMgr;
        private ToolStripMenuItem _mnuGenHxn;
        private ToolStripMenuItem _mnuGenLgf;
        private ToolStripMenuItem _mnuHelp;
        private ToolStripMenuItem _mnuCATHelp;
        private ToolStripMenuItem _mnuAbout;
        private ToolStripMenuItem _mnuDisplayAbout;
        #endregion Fields

        #region Constructors
        
        public CATDialog(WorkspaceManager wsmgr)
        {
            _wsMgr = wsmgr;
            InitializeComponent();
            // Must follow InitializeComponent, since the child controls do not exist before it
            // runs.
            _catFileCtrl.OutputString = this.OutputString;
            _hxnFileCtrl.OutputString = this.OutputString;
            _lgfFileCtrl.OutputString = this.OutputString;
            // Also needs the designer controls, because it fills _mnuOtherFunctions and may add to
            // _mnu.
            InitializateMenu();
            // Without a valid workspace the starting folder is an empty string.
            _hxnFileCtrl.InitialDirectory = _wsMgr.CurrentWorkspaceIsValid ? _wsMgr.CurrentWorkspace.AnalysisDir.FullName : "";
            _lgfFileCtrl.InitialDirectory = _wsMgr.CurrentWorkspaceIsValid ? _wsMgr.CurrentWorkspace.AnalysisDir.FullName : "";
            _catFileCtrl.SetDataSource(_wsMgr);
        }
        #endregion Constructors

        #region Designer
        /// <summary>
        /// Disposing the container also disposes _vtt, which was created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CATDialog));
            this._mnu = new System.Windows.Forms.MenuStrip();
            this._mnuOtherFunctions = new System.Windows.Forms.ToolStripMenuItem();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabGraphs = new System.Windows.Forms.TabPage();
            this._lgfFileCtrl = new LgfFileCtrl();
            this._tabConnectivity = new System.Windows.Forms.TabPage();
            this._catFileCtrl = new CatFileCtrl();
            this._tabOutput = new System.Windows.Forms.TabPage();
            this._rbxOutput = new System.Windows.Forms.RichTextBox();
            this._vtt = new ValidationToolTip(this.components);
            this._tabHexMaps = new System.Windows.Forms.TabPage();
            this._hxnFileCtrl = new HxnAsciiFileCtrl();
            this._mnu.SuspendLayout();
            this._tabCtrl.SuspendLayout();
            this._tabGraphs.SuspendLayout();
            this._tabConnectivity.SuspendLayout();
            this._tabOutput.SuspendLayout();
            this._tabHexMaps.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mnu
            // 
            this._mnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuOtherFunctions});
            this._mnu.Location = new System.Drawing.Point(0, 0);
            this._mnu.Name = "_mnu";
            this._mnu.Size = new System.Drawing.Size(432, 24);
            this._mnu.TabIndex = 1;
            this._mnu.Text = "menuStrip1";
            // 
            // _mnuOtherFunctions
            // 
            this._mnuOtherFunctions.Name = "_mnuOtherFunctions";
            this._mnuOtherFunctions.Size = new System.Drawing.Size(96, 20);
            this._mnuOtherFunctions.Text = "Other Functions";
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabHexMaps);
            this._tabCtrl.Controls.Add(this._tabGraphs);
            this._tabCtrl.Controls.Add(this._tabConnectivity);
            this._tabCtrl.Controls.Add(this._tabOutput);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 24);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(432, 422);
            this._tabCtrl.TabIndex = 2;
            // 
            // _tabGraphs
            // 
            this._tabGraphs.Controls.Add(this._lgfFileCtrl);
            this._tabGraphs.Location = new System.Drawing.Point(4, 22);
            this._tabGraphs.Name = "_tabGraphs";
            this._tabGraphs.Padding = new System.Windows.Forms.Padding(3);
            this._tabGraphs.Size = new System.Drawing.Size(424, 396);
            this._tabGraphs.TabIndex = 2;
            this._tabGraphs.Text = "Graphs";
            this._tabGraphs.UseVisualStyleBackColor = true;
            // 
            // _lgfFileCtrl
            // 
            this._lgfFileCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lgfFileCtrl.InitialDirectory = "";
            this._lgfFileCtrl.Location = new System.Drawing.Point(3, 3);
            this._lgfFileCtrl.MinimumSize = new System.Drawing.Size(392, 284);
            this._lgfFileCtrl.Name = "_lgfFileCtrl";
            this._lgfFileCtrl.Size = new System.Drawing.Size(418, 390);
            this._lgfFileCtrl.TabIndex = 0;
            // 
            // _tabConnectivity
            // 
            this._tabConnectivity.Controls.Add(this._catFileCtrl);
            this._tabConnectivity.Location = new System.Drawing.Point(4, 22);
            this._tabConnectivity.Name = "_tabConnectivity";
            this._tabConnectivity.Padding = new System.Windows.Forms.Padding(3);
            this._tabConnectivity.Size = new System.Drawing.Size(424, 396);
            this._tabConnectivity.TabIndex = 0;
            this._tabConnectivity.Text = "Connectivity";
            this._tabConnectivity.UseVisualStyleBackColor = true;
            // 
            // _catFileCtrl
            // 
            this._catFileCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._catFileCtrl.Location = new System.Drawing.Point(3, 3);
            this._catFileCtrl.Name = "_catFileCtrl";
            this._catFileCtrl.Size = new System.Drawing.Size(418, 390);
            this._catFileCtrl.TabIndex = 0;
            // 
            // _tabOutput
            // 
            this._tabOutput.Controls.Add(this._rbxOutput);
            this._tabOutput.Location = new System.Drawing.Point(4, 22);
            this._tabOutput.Name = "_tabOutput";
            this._tabOutput.Padding = new System.Windows.Forms.Padding(3);
            this._tabOutput.Size = new System.Drawing.Size(424, 396);
            this._tabOutput.TabIndex = 1;
            this._tabOutput.Text = "Output";
            this._tabOutput.UseVisualStyleBackColor = true;
            // 
            // _rbxOutput
            // 
            this._rbxOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._rbxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rbxOutput.HideSelection = false;
            this._rbxOutput.Location = new System.Drawing.Point(3, 3);
            this._rbxOutput.Margin = new System.Windows.Forms.Padding(0);
            this._rbxOutput.Name = "_rbxOutput";
            this._rbxOutput.ReadOnly = true;
            this._rbxOutput.Size = new System.Drawing.Size(418, 390);
            this._rbxOutput.TabIndex = 1;
            this._rbxOutput.Text = "";
            // 
            // _vtt
            // 
            this._vtt.Active = false;
            this._vtt.AutomaticDelay = 200;
            this._vtt.AutoPopDelay = 2000;
            this._vtt.InitialDelay = 200;
            this._vtt.ReshowDelay = 40;
            this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            this._vtt.ToolTipTitle = "Invalid Data";
            // 
            // _tabHexMaps
            // 
            this._tabHexMaps.Controls.Add(this._hxnFileCtrl);
            this._tabHexMaps.Location = new System.Drawing.Point(4, 22);
            this._tabHexMaps.Name = "_tabHexMaps";
            this._tabHexMaps.Size = new System.Drawing.Size(424, 396);
            this._tabHexMaps.TabIndex = 3;
            this._tabHexMaps.Text = "HexMaps";
            this._tabHexMaps.UseVisualStyleBackColor = true;
            // 
            // _hxnFileCtrl
            // 
            this._hxnFileCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._hxnFileCtrl.Location = new System.Drawing.Point(0, 0);
            this._hxnFileCtrl.Name = "_hxnFileCtrl";
            this._hxnFileCtrl.Size = new System.Drawing.Size(424, 396);
            this._hxnFileCtrl.TabIndex = 0;
            // 
            // CATDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 446);
            this.Controls.Add(this._tabCtrl);
            this.Controls.Add(this._mnu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this._mnu;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "CATDialog";
            this.Text = "Connectivity Analysis Toolkit";
            this._mnu.ResumeLayout(false);
            this._mnu.PerformLayout();
            this._tabCtrl.ResumeLayout(false);
            this._tabGraphs.ResumeLayout(false);
            this._tabConnectivity.ResumeLayout(false);
            this._tabOutput.ResumeLayout(false);
            this._tabHexMaps.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Designer

        #region Methods
        /// <summary>
        /// Lets OutputString pass itself to Invoke when called off the UI thread.
        /// </summary>
        public delegate void OutputStringCallback(string str);

        // Caller can call this with output that needs to appear in the output textbox
        public void OutputString(string str)
        {
            // Calls that arrive after the form is disposed are ignored, so no disposed control is
            // touched.
            if (IsDisposed)
                return ;
            // From another thread the method re-enters itself on the UI thread through Invoke,
            // which waits until the text is appended; a null string from another thread is dropped
            // here.
            if (InvokeRequired)
            {
                if (str != null)
                {
                    OutputStringCallback dlgt = this.OutputString;
                    Invoke(dlgt, new object[] { str });
                }
            }
            else
            {
                // Every message brings the Output tab forward and focuses the box so the new text
                // is visible; a newline follows each message, so "done" is added as "done\n".
                _tabCtrl.SelectTab(_tabOutput);
                _rbxOutput.Select();
                _rbxOutput.AppendText(str);
                _rbxOutput.AppendText("\n");
            }
        }

        /// <summary>
        /// Call after construction, because _mnuAbout only exists once InitializateMenu has run;
        /// the strip then shows About in place of Other Functions.
        /// </summary>
        public void SetupForStandAlone()
        {
            _mnu.Items.Add(_mnuAbout);
            _mnu.Items.Remove(_mnuOtherFunctions);
        }
        #endregion Methods
        private void InitializateMenu()
        {
            // Clearing first means the drop-down holds only the items built here.
            _mnuOtherFunctions.DropDownItems.Clear();

            _mnuGenHxn = new ToolStripMenuItem();
            _mnuGenHxn.Name = "_mnuGenHxn";
            _mnuGenHxn.Text = "Generate HexMap";
            _mnuGenHxn.Click += this._mnuGenHxn_Click;
            _mnuOtherFunctions.DropDownItems.Add(_mnuGenHxn);

            _mnuGenLgf = new ToolStripMenuItem();
            _mnuGenLgf.Name = "_mnuGenLgf";
            _mnuGenLgf.Text = "Generate Graph";
            _mnuGenLgf.Click += this._mnuGenLgf_Click;

            
            // The About menu is built here but only reaches the strip through SetupForStandAlone.
            _mnuAbout = new ToolStripMenuItem("About");
            _mnuDisplayAbout = new ToolStripMenuItem("About CAT", null, _mnuAbout_Click);
            _mnuAbout.DropDownItems.Add(_mnuDisplayAbout);

            _mnuHelp = new ToolStripMenuItem("Help");
            _mnuCATHelp = new ToolStripMenuItem("CAT Help", null, this.HelpMenuItemHandler);
            _mnuHelp.DropDownItems.Add(_mnuCATHelp);

            // The help page sits in a Help folder beside the running assembly, so an assembly in
            // folder X gives X\Help\index.htm on Windows.
            string helpPath = String.Format("{0}{1}Help{1}index.htm",
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                    Path.DirectorySeparatorChar);
            // The Help menu appears only if the page exists when the dialog is built.
            if ( File.Exists( helpPath))
            {
                _mnu.Items.Add(_mnuHelp);
            }
        }

        /// <summary>
        /// Runs modally and hands the generator the same workspace manager.
        /// </summary>
        private void _mnuGenHxn_Click(object sender, EventArgs e)
        {
            HexagonGeneratorDialog dialog = new HexagonGeneratorDialog(_wsMgr);
            dialog.ShowDialog();
        }

        private void _mnuGenLgf_Click(object sender, EventArgs e)
        {
            SaveLgfFileDialog dialog = new SaveLgfFileDialog();
            // The current directory is the fallback, replaced only when the workspace is valid and
            // its analysis folder exists on disk.
            dialog.InitialDirectory = System.Environment.CurrentDirectory;
            if (_wsMgr.CurrentWorkspaceIsValid && _wsMgr.CurrentWorkspace.AnalysisDir.Exists)
            {
                dialog.InitialDirectory = _wsMgr.CurrentWorkspace.AnalysisDir.FullName;
            }
            DialogResult result = dialog.ShowDialog();
            // Any result other than OK leaves both HexMaps unread and writes nothing.
            if (result != DialogResult.OK)
            {
                return;
            }

            // read the HexMap to convert
            HexMap map = new HexMap();
            System.IO.FileStream fs = new System.IO.FileStream(dialog.HxnFullName, System.IO.FileMode.Open);
            System.IO.BinaryReader reader = new System.IO.BinaryReader(fs);
            map.ReadHxnHeader(reader);
            // HexCount from the header's geometry sets how many values are read after the header.
            GridGeometry grid = new GridGeometry(map.Rows, map.Columns, map.Narrow);
            float[] spatialValues = map.GetSpatialValues(reader, grid.HexCount);
            reader.Close();
            fs.Close();

            // read the Cost HexMap
            fs = new System.IO.FileStream(dialog.CostFullName, System.IO.FileMode.Open);
            reader = new System.IO.BinaryReader(fs);
            map.ReadHxnHeader(reader);
            grid = new GridGeometry(map.Rows, map.Columns, map.Narrow);
            float[] spatialCostValues = map.GetSpatialValues(reader, grid.HexCount);
            reader.Close();
            fs.Close();

            // Convert to LGF and save
            LgfFile.ConvertHexmapToLgf(spatialValues, spatialCostValues, dialog.LgfFullName, grid, dialog.GraphType, dialog.UseNoDataValue, dialog.NoDataValue, dialog.UseConversion, dialog.ConversionDecimals);
        }

        /// <summary>
        /// Shows fixed credit and license text in a message box with a single OK button.
        /// </summary>
        private void _mnuAbout_Click(object sender, EventArgs e)
        {
            string msg = "Connectivity Analysis Toolkit\nBug reports and suggestions to:\nbugs@toolkit-support.example\n\nModel design by Jordan Ellis and Sam Rivera\nSoftware development by Taylor Quinn, Casey Holt, Morgan Lane, and Jordan Ellis\n\nhttp://www.toolkit-home.example\n\nConnectivity Analysis Toolkit is based in part on portions of the following software modules:\nHexsim, developed by Morgan Lane et al.: http://www.simulator-home.example\nLEMON, developed by Egervary Combinatorial Optimization Research Group, http://lemon.cs.elte.hu/\nNetworkX, developed by Riley Stone et al.: http://networkx.lanl.gov/\n\nThose portions of the Connectivity Analysis Toolkit developed from the LEMON and NetworkX modules are licensed as follows:\n\nRedistribution and use in source and binary forms, with or without modification, are\npermitted provided that the following conditions are met:\n   1. Redistributions of source code must retain the above copyright notice, this list of\n      conditions and the following disclaimer.\n   2. Redistributions in binary form must reproduce the above copyright notice, this list\n      of conditions and the following disclaimer in the documentation and/or other materials\n      provided with the distribution.\n\nTHIS SOFTWARE IS PROVIDED BY THE DEVELOPERS ``AS IS'' AND ANY EXPRESS OR IMPLIED\nWARRANTIES, INCLUDING, BUT NOT LIMITED TO, THE IMPLIED WARRANTIES OF MERCHANTABILITY AND\nFITNESS FOR A PARTICULAR PURPOSE ARE DISCLAIMED. IN NO EVENT SHALL DEVELOPERS OR\nCONTRIBUTORS BE LIABLE FOR ANY DIRECT, INDIRECT, INCIDENTAL, SPECIAL, EXEMPLARY, OR\nCONSEQUENTIAL DAMAGES (INCLUDING, BUT NOT LIMITED TO, PROCUREMENT OF SUBSTITUTE GOODS\nOR SERVICES; LOSS OF USE, DATA, OR PROFITS; OR BUSINESS INTERRUPTION) HOWEVER CAUSED AND\nON ANY THEORY OF LIABILITY, WHETHER IN CONTRACT, STRICT LIABILITY, OR TORT (INCLUDING\nNEGLIGENCE OR OTHERWISE) ARISING IN ANY WAY OUT OF THE USE OF THIS SOFTWARE, EVEN IF\nADVISED OF THE POSSIBILITY OF SUCH DAMAGE.";
            MessageBox.Show(msg, "Connectivity Analysis Toolkit", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Checks the page again at click time, since it may have been removed after the menu was
        /// built; OpenLink opens it when found.
        /// </summary>
        private void HelpMenuItemHandler(object sender, EventArgs e)
        {
            string url = String.Format("{0}{1}Help{1}index.htm",
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                    Path.DirectorySeparatorChar);

            if (File.Exists(url))
            {
                IOutils.OpenLink(url);
            }
            else
            {
                MessageBox.Show("Help files not found.  Expecting file Help.htm in folder Help.");
            }
        }

        /// <summary>
        /// Shows the tip text registered for the hovered control, turning the tooltip on just
        /// before showing it; controls with empty tip text show nothing.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            string msg = _vtt.GetToolTip(ctrl);

            if (!(msg == ""))
            {
                _vtt.Active = true;
                _vtt.Show(msg, ctrl);
            }
        }

        /// <summary>
        /// Hides only an active tip, then always leaves the tooltip off for the next enter.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if (_vtt.Active)
                _vtt.Hide(ctrl);
            _vtt.Active = false;
        }

        /// <summary>
        /// The Connectivity tab is chosen before base.OnLoad raises Load, and MinimumSize is taken
        /// afterwards so the window can't be shrunk below its size as loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _tabCtrl.SelectedTab = _tabConnectivity;
            base.OnLoad(e);
            MinimumSize = this.Size;
        }
    }
}
