using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using HexSimDomain;
using HexSimGUIUtils;


namespace HexSimGUI
{
    /// <summary>
    /// We want a little more modal dialog functionality than what's offered
    /// by the existing EditableHexmap Control.  In particular, we want to 
    /// surface the ability to generate CSV files as well as hexmaps, and
    /// the possibility that we will want to copy a given tally type to multiple
    /// trait combinations for a particular file.  Ultimately, we want to be 
    /// able to push the requested tally data into a batch for reporting.
    /// 
    /// This control will provide UI for generating tally CSV and/or hexmap files
    /// for a selected log file and tally configuration.  The user may choose
    /// to either generate the file(s) immediately, or to add them to a batch file
    /// to be called up later.
    /// The batch file is a new XML format that gets pushed to "batchReports.xml"
    /// in the workspace directory.  If file exists, the new batch is added to the
    /// existing file.  If file does not exist, a new batchReports.xml file is created
    /// and the new batch added to that.
    /// </summary>

    public partial class TallySelectorDialog : Form
    {
        // define tally mode descriptions so they'll be consistent throughout...
        public enum OutputFormat
        {
            [Description("HexMap Data")]
            hexMap = 0,
            [Description("CSV Data")]
            csvFile = 1,
        }

        public enum ActionRequest
        {
            [Description("Generate")]
            Generate = 0,
            [Description("Batch")]
            Batch = 1
        }


        public enum TallyMode
        {
            [Description(">>> Unspecified <<<")]
            unspecified = 0,
            [Description("Births")]
            births = 1,
            [Description("Deaths")]
            deaths = 2,
            [Description("Births Minus Deaths")]
            birthsMinusDeaths = 3,
            [Description("Barrier Deaths")]
            barrierDeaths = 4,
            [Description("Barrier Transmissions")]
            barrierTransmissions = 5,
            [Description("Barrier Deflections")]
            barrierReflections = 6,
            [Description("Dispersal Flux")]
            dispersalFlux = 7,
            [Description("Interactions")]
            interactions = 8,
            [Description("Occupancy")]
            occupancy = 9,
            [Description("Trait Counts")]
            traitCounts = 10,
        }

        public enum TallyTarget
        {
            [Description("Floaters (single site)")]
            floaters = 0,
            [Description("Groups (range average)")]
            groups = 1,
            [Description("Floaters and Groups (single site)")]
            floatersAndGroups = 2,
        }

        private ActionRequest _requestedAction;

        // members related to data to generate/work with
        LogFile _logFile;
        WorkspaceManager _sdMgr;
        List<string> _availableTraits;
        List<string> _selectedTraits;
        ProgressDialog _progressDialog;

        // WinForms Designer Shit...
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
                typeof(TallySelectorDialog));
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblFile = new System.Windows.Forms.Label();
            this._tbxFile = new System.Windows.Forms.TextBox();
            this._btnBrowse = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._cbxPopulation = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._lblStepStart = new System.Windows.Forms.Label();
            this._lblStepStop = new System.Windows.Forms.Label();
            this._nbxStepStart = new HexSimGUIUtils.NumIntBox();
            this._nbxStepStop = new HexSimGUIUtils.NumIntBox();
            this._spl = new System.Windows.Forms.SplitContainer();
            this._tlpTraits = new System.Windows.Forms.TableLayoutPanel();
            this._ckbTraits = new HexSimGUIUtils.RestrictedCheckedListBox();
            this._lblTraits = new System.Windows.Forms.Label();
            this._tlpCombos = new System.Windows.Forms.TableLayoutPanel();
            this._lblCombos = new System.Windows.Forms.Label();
            this._dgv = new System.Windows.Forms.DataGridView();
            this._lblTally = new System.Windows.Forms.Label();
            this._cbxTallyType = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._lblTallyTarget = new System.Windows.Forms.Label();
            this._cbxTallyTarget = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._lblOutputFormat = new System.Windows.Forms.Label();
            this._cbxOutputFormat = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._btnOk = new System.Windows.Forms.Button();
            this._tlp.SuspendLayout();
            this._spl.Panel1.SuspendLayout();
            this._spl.Panel2.SuspendLayout();
            this._spl.SuspendLayout();
            this._tlpTraits.SuspendLayout();
            this._tlpCombos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.Controls.Add(this._lblFile, 0, 0);
            this._tlp.Controls.Add(this._tbxFile, 1, 0);
            this._tlp.Controls.Add(this._btnBrowse, 2, 0);
            this._tlp.Controls.Add(this._btnCancel, 2, 11);
            this._tlp.Controls.Add(this._lblPopulation, 0, 2);
            this._tlp.Controls.Add(this._cbxPopulation, 1, 2);
            this._tlp.Controls.Add(this._lblStepStart, 0, 5);
            this._tlp.Controls.Add(this._lblStepStop, 0, 6);
            this._tlp.Controls.Add(this._nbxStepStart, 1, 5);
            this._tlp.Controls.Add(this._nbxStepStop, 1, 6);
            this._tlp.Controls.Add(this._spl, 0, 8);
            this._tlp.Controls.Add(this._lblTally, 0, 3);
            this._tlp.Controls.Add(this._cbxTallyType, 1, 3);
            this._tlp.Controls.Add(this._lblTallyTarget, 0, 4);
            this._tlp.Controls.Add(this._cbxTallyTarget, 1, 4);
            this._tlp.Controls.Add(this._lblOutputFormat, 0, 10);
            this._tlp.Controls.Add(this._cbxOutputFormat, 1, 10);
            this._tlp.Controls.Add(this._btnOk, 0, 11);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 12;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(452, 434);
            this._tlp.TabIndex = 0;
            // 
            // _lblFile
            // 
            this._lblFile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblFile.AutoSize = true;
            this._lblFile.Location = new System.Drawing.Point(3, 8);
            this._lblFile.Name = "_lblFile";
            this._lblFile.Size = new System.Drawing.Size(54, 13);
            this._lblFile.TabIndex = 0;
            this._lblFile.Text = "File Name";
            // 
            // _tbxFile
            // 
            this._tbxFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxFile.Location = new System.Drawing.Point(84, 4);
            this._tbxFile.Name = "_tbxFile";
            this._tbxFile.Size = new System.Drawing.Size(284, 20);
            this._tbxFile.TabIndex = 1;
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnBrowse.Location = new System.Drawing.Point(374, 3);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnBrowse.TabIndex = 2;
            this._btnBrowse.Text = "Browse";
            this._btnBrowse.UseVisualStyleBackColor = true;
            this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.Location = new System.Drawing.Point(374, 408);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 4;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 48);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 5;
            this._lblPopulation.Text = "Population";
            // 
            // _cbxPopulation
            // 
            this._cbxPopulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.FormattingEnabled = true;
            this._cbxPopulation.Location = new System.Drawing.Point(84, 44);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(284, 21);
            this._cbxPopulation.TabIndex = 6;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            // 
            // _lblStepStart
            // 
            this._lblStepStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStepStart.AutoSize = true;
            this._lblStepStart.Location = new System.Drawing.Point(3, 131);
            this._lblStepStart.Name = "_lblStepStart";
            this._lblStepStart.Size = new System.Drawing.Size(67, 13);
            this._lblStepStart.TabIndex = 7;
            this._lblStepStart.Text = "Start At Step";
            // 
            // _lblStepStop
            // 
            this._lblStepStop.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStepStop.AutoSize = true;
            this._lblStepStop.Location = new System.Drawing.Point(3, 157);
            this._lblStepStop.Name = "_lblStepStop";
            this._lblStepStop.Size = new System.Drawing.Size(67, 13);
            this._lblStepStop.TabIndex = 8;
            this._lblStepStop.Text = "Stop At Step";
            // 
            // _nbxStepStart
            // 
            this._nbxStepStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxStepStart.Location = new System.Drawing.Point(84, 128);
            this._nbxStepStart.Name = "_nbxStepStart";
            this._nbxStepStart.Number = 0;
            this._nbxStepStart.Size = new System.Drawing.Size(100, 20);
            this._nbxStepStart.TabIndex = 9;
            this._nbxStepStart.Text = "0";
            this._nbxStepStart.Validated += new System.EventHandler(this._nbxStepStart_Validated);
            // 
            // _nbxStepStop
            // 
            this._nbxStepStop.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxStepStop.Location = new System.Drawing.Point(84, 154);
            this._nbxStepStop.Name = "_nbxStepStop";
            this._nbxStepStop.Number = 0;
            this._nbxStepStop.Size = new System.Drawing.Size(100, 20);
            this._nbxStepStop.TabIndex = 10;
            this._nbxStepStop.Text = "0";
            this._nbxStepStop.Validated += new System.EventHandler(this._nbxStepStop_Validated);
            // 
            // _spl
            // 
            this._tlp.SetColumnSpan(this._spl, 3);
            this._spl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._spl.Location = new System.Drawing.Point(3, 192);
            this._spl.Name = "_spl";
            // 
            // _spl.Panel1
            // 
            this._spl.Panel1.Controls.Add(this._tlpTraits);
            // 
            // _spl.Panel2
            // 
            this._spl.Panel2.Controls.Add(this._tlpCombos);
            this._spl.Size = new System.Drawing.Size(446, 175);
            this._spl.SplitterDistance = 148;
            this._spl.TabIndex = 11;
            // 
            // _tlpTraits
            // 
            this._tlpTraits.ColumnCount = 1;
            this._tlpTraits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.Controls.Add(this._ckbTraits, 0, 1);
            this._tlpTraits.Controls.Add(this._lblTraits, 0, 0);
            this._tlpTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpTraits.Location = new System.Drawing.Point(0, 0);
            this._tlpTraits.Name = "_tlpTraits";
            this._tlpTraits.RowCount = 2;
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.Size = new System.Drawing.Size(148, 175);
            this._tlpTraits.TabIndex = 1;
            // 
            // _ckbTraits
            // 
            this._ckbTraits.CheckOnClick = true;
            this._ckbTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ckbTraits.FormattingEnabled = true;
            this._ckbTraits.IntegralHeight = false;
            this._ckbTraits.Location = new System.Drawing.Point(3, 16);
            this._ckbTraits.Name = "_ckbTraits";
            this._ckbTraits.Size = new System.Drawing.Size(142, 156);
            this._ckbTraits.TabIndex = 0;
            this._ckbTraits.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._ckbTraits_ItemCheck);
            // 
            // _lblTraits
            // 
            this._lblTraits.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraits.AutoSize = true;
            this._lblTraits.Location = new System.Drawing.Point(3, 0);
            this._lblTraits.Name = "_lblTraits";
            this._lblTraits.Size = new System.Drawing.Size(33, 13);
            this._lblTraits.TabIndex = 1;
            this._lblTraits.Text = "Traits";
            // 
            // _tlpCombos
            // 
            this._tlpCombos.ColumnCount = 1;
            this._tlpCombos.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpCombos.Controls.Add(this._lblCombos, 0, 0);
            this._tlpCombos.Controls.Add(this._dgv, 0, 1);
            this._tlpCombos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpCombos.Location = new System.Drawing.Point(0, 0);
            this._tlpCombos.Name = "_tlpCombos";
            this._tlpCombos.RowCount = 2;
            this._tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpCombos.Size = new System.Drawing.Size(294, 175);
            this._tlpCombos.TabIndex = 2;
            // 
            // _lblCombos
            // 
            this._lblCombos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCombos.AutoSize = true;
            this._lblCombos.Location = new System.Drawing.Point(3, 0);
            this._lblCombos.Name = "_lblCombos";
            this._lblCombos.Size = new System.Drawing.Size(70, 13);
            this._lblCombos.TabIndex = 1;
            this._lblCombos.Text = "Combinations";
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeColumns = false;
            this._dgv.AllowUserToResizeRows = false;
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(3, 16);
            this._dgv.Name = "_dgv";
            this._dgv.ReadOnly = true;
            this._dgv.RowHeadersVisible = false;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgv.Size = new System.Drawing.Size(288, 156);
            this._dgv.TabIndex = 0;
            this._dgv.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellContentClick);
            this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.EnabledChanged += new System.EventHandler(this._dgv_EnabledChanged);
            // 
            // _lblTally
            // 
            this._lblTally.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTally.AutoSize = true;
            this._lblTally.Location = new System.Drawing.Point(3, 75);
            this._lblTally.Name = "_lblTally";
            this._lblTally.Size = new System.Drawing.Size(56, 13);
            this._lblTally.TabIndex = 12;
            this._lblTally.Text = "Tally Type";
            // 
            // _cbxTallyType
            // 
            this._cbxTallyType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxTallyType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxTallyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxTallyType.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxTallyType.FormattingEnabled = true;
            this._cbxTallyType.Location = new System.Drawing.Point(84, 71);
            this._cbxTallyType.Name = "_cbxTallyType";
            this._cbxTallyType.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxTallyType.Size = new System.Drawing.Size(284, 21);
            this._cbxTallyType.TabIndex = 13;
            this._cbxTallyType.SelectedIndexChanged += new System.EventHandler(this._cbxTallyType_SelectedIndexChanged);
            // 
            // _lblTallyTarget
            // 
            this._lblTallyTarget.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTallyTarget.AutoSize = true;
            this._lblTallyTarget.Location = new System.Drawing.Point(3, 103);
            this._lblTallyTarget.Name = "_lblTallyTarget";
            this._lblTallyTarget.Size = new System.Drawing.Size(63, 13);
            this._lblTallyTarget.TabIndex = 14;
            this._lblTallyTarget.Text = "Tally Target";
            // 
            // _cbxTallyTarget
            // 
            this._cbxTallyTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxTallyTarget.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxTallyTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxTallyTarget.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxTallyTarget.FormattingEnabled = true;
            this._cbxTallyTarget.Location = new System.Drawing.Point(84, 99);
            this._cbxTallyTarget.Name = "_cbxTallyTarget";
            this._cbxTallyTarget.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxTallyTarget.Size = new System.Drawing.Size(284, 21);
            this._cbxTallyTarget.TabIndex = 15;
            this._cbxTallyTarget.SelectedIndexChanged += new System.EventHandler(this._cbxTallyTarget_SelectedIndexChanged);
            // 
            // _lblOutputFormat
            // 
            this._lblOutputFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblOutputFormat.AutoSize = true;
            this._lblOutputFormat.Location = new System.Drawing.Point(3, 385);
            this._lblOutputFormat.Name = "_lblOutputFormat";
            this._lblOutputFormat.Size = new System.Drawing.Size(74, 13);
            this._lblOutputFormat.TabIndex = 16;
            this._lblOutputFormat.Text = "Output Format";
            this._lblOutputFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxOutputFormat
            // 
            this._cbxOutputFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._cbxOutputFormat.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxOutputFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxOutputFormat.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxOutputFormat.FormattingEnabled = true;
            this._cbxOutputFormat.Location = new System.Drawing.Point(84, 381);
            this._cbxOutputFormat.Name = "_cbxOutputFormat";
            this._cbxOutputFormat.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxOutputFormat.Size = new System.Drawing.Size(121, 21);
            this._cbxOutputFormat.TabIndex = 17;
            this._cbxOutputFormat.SelectedIndexChanged += new System.EventHandler(this._cbxOutputFormat_SelectedIndexChanged);
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnOk.Location = new System.Drawing.Point(3, 408);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            this._btnOk.TabIndex = 3;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // TallySelectorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 434);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TallySelectorDialog";
            this.Text = "Tally Generation Selection";
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this._spl.Panel1.ResumeLayout(false);
            this._spl.Panel2.ResumeLayout(false);
            this._spl.ResumeLayout(false);
            this._tlpTraits.ResumeLayout(false);
            this._tlpTraits.PerformLayout();
            this._tlpCombos.ResumeLayout(false);
            this._tlpCombos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TableLayoutPanel _tlp;
        private Label _lblFile;
        private TextBox _tbxFile;
        private Button _btnBrowse;
        private Button _btnOk;
        private Button _btnCancel;
        private Label _lblPopulation;
        private DropDownStringSelectorCtrl _cbxPopulation;
        private Label _lblStepStart;
        private Label _lblStepStop;
        private NumIntBox _nbxStepStart;
        private NumIntBox _nbxStepStop;
        private SplitContainer _spl;
        private RestrictedCheckedListBox _ckbTraits;
        private DataGridView _dgv;
        private TableLayoutPanel _tlpCombos;
        public const string COL_SELECTED = "colSelected";
        public const string COL_COMBO = "colCombination";

        public uint SelectedPopulationId
        {
            get
            {
                object o = _cbxPopulation.SelectedValue;
                if (o != null) return (uint)o;
                return (uint)0;
            }
        }

        public TallyMode SelectedTally { get 
        {
             object o = _cbxTallyType.GetSelectionValue();
             if (o != null) return (TallyMode)o;
             return TallyMode.unspecified;
        } }

        public TallyTarget Target
        {
            get 
            {
                object o = _cbxTallyTarget.GetSelectionValue(); 
                if (o != null) return (TallyTarget)o;
                return TallyTarget.floaters;
            }
        }

        public int StartStep
        {
            get { return _nbxStepStart.Number; }
        }

        public int StopStep
        {
            get { return _nbxStepStop.Number; }
        }

        public List<string> AvailableTraits
        {
            get { return _availableTraits; }
            set { _availableTraits = value; }
        }

        public List<string> SelectedTraits
        {
            get { return _selectedTraits; }
            set { _selectedTraits = value; }
        }

        public int ComboIndex
        {
            get
            {
                for (int i = 0; i < _dgv.Rows.Count; i++)
                {
                    bool b = (bool)_dgv[COL_SELECTED, i].Value;
                    if (b) return i;
                }
                return -1;
            }

            set
            {
                SetComboIndex(value);
            }
        }

        public OutputFormat SelectedOutputFormat
        {
            get { return (OutputFormat)_cbxOutputFormat.GetSelectionValue(); }
        }

        public ActionRequest RequestedAction { get { return _requestedAction; } }

 
        Label _lblTally;
        DropDownEnumSelectorCtrl _cbxTallyType;
        Label _lblTallyTarget;
        DropDownEnumSelectorCtrl _cbxTallyTarget;
        TableLayoutPanel _tlpTraits;
        Label _lblTraits;
        Label _lblCombos;
        Label _lblOutputFormat;
        DropDownEnumSelectorCtrl _cbxOutputFormat;
    }
}
