/*
 * Collects the settings for importing barriers: a .shp or .hbf source file, a target barrier
 * series name and time step, and west/south edge offsets. On load the series list is filled from
 * the workspace's barriers manager. Choosing or validating a series refills the step list, and
 * each series or step change recomputes the category pair shown. The offset boxes appear only for
 * .shp sources. Import sets DialogResult to OK only after every check passes, and callers then
 * read the public properties.
 */
using HexSimDomain;
using HexSimGUI;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using HexSimGUIUtils;
using System.ComponentModel;
using System.Linq;
using System.Drawing;

namespace HexSimGUI
{
    public class ImportBarrierDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Button _btnBrowse;
        private Button _btnOK;
        private Button _btnCancel;
        private ComboBox _cbxSeries;
        private ComboBox _cbxStep;
        private Label _lblSeries;
        private Label _lblStep;
        private TableLayoutPanel _tlp;
        private Label _lblPrimaryCat;
        private Label _lblCompanionCat;
        private TextBox _tbxPrimaryCat;
        private TextBox _tbxCompanionCat;
        private Label _lblXoffset;
        private Label _lblYoffset;
        private NumDoubleBox _nbxXoffset;
        private NumDoubleBox _nbxYoffset;
        private TextBox _tbxFileName;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places every control in a 4-column, 10-row table; the two category boxes are read-only
        /// and skipped by Tab because they only show values computed by UpdateCategories.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportBarrierDialog));
            this._btnBrowse = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._cbxSeries = new System.Windows.Forms.ComboBox();
            this._cbxStep = new System.Windows.Forms.ComboBox();
            this._lblSeries = new System.Windows.Forms.Label();
            this._lblStep = new System.Windows.Forms.Label();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblXoffset = new System.Windows.Forms.Label();
            this._nbxYoffset = new HexSimGUIUtils.NumDoubleBox();
            this._lblYoffset = new System.Windows.Forms.Label();
            this._lblPrimaryCat = new System.Windows.Forms.Label();
            this._lblCompanionCat = new System.Windows.Forms.Label();
            this._tbxPrimaryCat = new System.Windows.Forms.TextBox();
            this._tbxCompanionCat = new System.Windows.Forms.TextBox();
            this._tbxFileName = new System.Windows.Forms.TextBox();
            this._nbxXoffset = new HexSimGUIUtils.NumDoubleBox();
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnBrowse.Location = new System.Drawing.Point(3, 15);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(104, 23);
            this._btnBrowse.TabIndex = 0;
            this._btnBrowse.Text = "Set Data Source";
            this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._tlp.SetColumnSpan(this._btnOK, 2);
            this._btnOK.Location = new System.Drawing.Point(3, 171);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "Import";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(366, 171);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _cbxSeries
            // 
            this._cbxSeries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._cbxSeries, 3);
            this._cbxSeries.FormattingEnabled = true;
            this._cbxSeries.Location = new System.Drawing.Point(3, 69);
            this._cbxSeries.Name = "_cbxSeries";
            this._cbxSeries.Size = new System.Drawing.Size(357, 21);
            this._cbxSeries.TabIndex = 1;
            this._cbxSeries.SelectedIndexChanged += new System.EventHandler(this._cbxSeries_SelectedIndexChanged);
            this._cbxSeries.Validated += new System.EventHandler(this._cbxSeries_Validated);
            // 
            // _cbxStep
            // 
            this._cbxStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxStep.FormattingEnabled = true;
            this._cbxStep.Location = new System.Drawing.Point(366, 69);
            this._cbxStep.Name = "_cbxStep";
            this._cbxStep.Size = new System.Drawing.Size(75, 21);
            this._cbxStep.TabIndex = 2;
            this._cbxStep.SelectedIndexChanged += new System.EventHandler(this._cbxStep_SelectedIndexChanged);
            this._cbxStep.Validated += new System.EventHandler(this._cbxStep_Validated);
            // 
            // _lblSeries
            // 
            this._lblSeries.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblSeries.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblSeries, 2);
            this._lblSeries.Location = new System.Drawing.Point(3, 53);
            this._lblSeries.Name = "_lblSeries";
            this._lblSeries.Size = new System.Drawing.Size(67, 13);
            this._lblSeries.TabIndex = 12;
            this._lblSeries.Text = "Series Name";
            // 
            // _lblStep
            // 
            this._lblStep.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStep.AutoSize = true;
            this._lblStep.Location = new System.Drawing.Point(366, 53);
            this._lblStep.Name = "_lblStep";
            this._lblStep.Size = new System.Drawing.Size(61, 13);
            this._lblStep.TabIndex = 13;
            this._lblStep.Text = "Series Step";
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 4;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.Controls.Add(this._lblSeries, 0, 3);
            this._tlp.Controls.Add(this._btnOK, 0, 9);
            this._tlp.Controls.Add(this._btnCancel, 3, 9);
            this._tlp.Controls.Add(this._cbxStep, 3, 4);
            this._tlp.Controls.Add(this._lblStep, 3, 3);
            this._tlp.Controls.Add(this._cbxSeries, 0, 4);
            this._tlp.Controls.Add(this._lblPrimaryCat, 2, 5);
            this._tlp.Controls.Add(this._lblCompanionCat, 2, 6);
            this._tlp.Controls.Add(this._tbxPrimaryCat, 3, 5);
            this._tlp.Controls.Add(this._tbxCompanionCat, 3, 6);
            this._tlp.Controls.Add(this._tbxFileName, 1, 1);
            this._tlp.Controls.Add(this._btnBrowse, 0, 1);
            this._tlp.Controls.Add(this._lblXoffset, 0, 5);
            this._tlp.Controls.Add(this._nbxXoffset, 1, 5);
            this._tlp.Controls.Add(this._lblYoffset, 0, 6);
            this._tlp.Controls.Add(this._nbxYoffset, 1, 6);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 10;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp.Size = new System.Drawing.Size(444, 197);
            this._tlp.TabIndex = 17;
            // 
            // _lblXoffset
            // 
            this._lblXoffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblXoffset.AutoSize = true;
            this._lblXoffset.Location = new System.Drawing.Point(3, 99);
            this._lblXoffset.Margin = new System.Windows.Forms.Padding(3);
            this._lblXoffset.Name = "_lblXoffset";
            this._lblXoffset.Size = new System.Drawing.Size(117, 13);
            this._lblXoffset.TabIndex = 19;
            this._lblXoffset.Text = "West Edge ( in meters )";
            this._lblXoffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxYoffset
            // 
            this._nbxYoffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxYoffset.AutoFormat = true;
            this._nbxYoffset.Decimals = 4;
            this._nbxYoffset.Location = new System.Drawing.Point(129, 122);
            this._nbxYoffset.Name = "_nbxYoffset";
            this._nbxYoffset.Number = 0;
            this._nbxYoffset.Size = new System.Drawing.Size(80, 20);
            this._nbxYoffset.TabIndex = 4;
            this._nbxYoffset.Text = "0.00000000";
            // 
            // _lblYoffset
            // 
            this._lblYoffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblYoffset.AutoSize = true;
            this._lblYoffset.Location = new System.Drawing.Point(3, 125);
            this._lblYoffset.Name = "_lblYoffset";
            this._lblYoffset.Size = new System.Drawing.Size(120, 13);
            this._lblYoffset.TabIndex = 20;
            this._lblYoffset.Text = "South Edge ( in meters )";
            this._lblYoffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblPrimaryCat
            // 
            this._lblPrimaryCat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPrimaryCat.AutoSize = true;
            this._lblPrimaryCat.Location = new System.Drawing.Point(230, 99);
            this._lblPrimaryCat.Name = "_lblPrimaryCat";
            this._lblPrimaryCat.Size = new System.Drawing.Size(111, 13);
            this._lblPrimaryCat.TabIndex = 14;
            this._lblPrimaryCat.Text = "New Primary Category";
            // 
            // _lblCompanionCat
            // 
            this._lblCompanionCat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCompanionCat.AutoSize = true;
            this._lblCompanionCat.Location = new System.Drawing.Point(230, 125);
            this._lblCompanionCat.Name = "_lblCompanionCat";
            this._lblCompanionCat.Size = new System.Drawing.Size(130, 13);
            this._lblCompanionCat.TabIndex = 15;
            this._lblCompanionCat.Text = "New Companion Category";
            // 
            // _tbxPrimaryCat
            // 
            this._tbxPrimaryCat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxPrimaryCat.Location = new System.Drawing.Point(366, 96);
            this._tbxPrimaryCat.Name = "_tbxPrimaryCat";
            this._tbxPrimaryCat.ReadOnly = true;
            this._tbxPrimaryCat.Size = new System.Drawing.Size(75, 20);
            this._tbxPrimaryCat.TabIndex = 16;
            this._tbxPrimaryCat.TabStop = false;
            // 
            // _tbxCompanionCat
            // 
            this._tbxCompanionCat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxCompanionCat.Location = new System.Drawing.Point(366, 122);
            this._tbxCompanionCat.Name = "_tbxCompanionCat";
            this._tbxCompanionCat.ReadOnly = true;
            this._tbxCompanionCat.Size = new System.Drawing.Size(75, 20);
            this._tbxCompanionCat.TabIndex = 17;
            this._tbxCompanionCat.TabStop = false;
            // 
            // _tbxFileName
            // 
            this._tbxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlp.SetColumnSpan(this._tbxFileName, 3);
            this._tbxFileName.Location = new System.Drawing.Point(129, 16);
            this._tbxFileName.Name = "_tbxFileName";
            this._tbxFileName.ReadOnly = true;
            this._tbxFileName.Size = new System.Drawing.Size(312, 20);
            this._tbxFileName.TabIndex = 7;
            // 
            // _nbxXoffset
            // 
            this._nbxXoffset.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxXoffset.AutoFormat = true;
            this._nbxXoffset.Decimals = 4;
            this._nbxXoffset.Location = new System.Drawing.Point(129, 96);
            this._nbxXoffset.Name = "_nbxXoffset";
            this._nbxXoffset.Number = 0;
            this._nbxXoffset.Size = new System.Drawing.Size(80, 20);
            this._nbxXoffset.TabIndex = 3;
            this._nbxXoffset.Text = "0.00000000";
            // 
            // ImportBarrierDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 197);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportBarrierDialog";
            this.Text = "Set Import Source and Destination Barrier";
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);

        }
        
        /// <summary>
        /// Assigning through this setter, as the browse handler does, keeps the offset controls'
        /// visibility in step with the file extension.
        /// </summary>
        public string SourceFullName
        {
            get { return _tbxFileName.Text; }
            set
            {
                _tbxFileName.Text = value;
                ToggleXyOffsetCtrlsState();
            }
        }
        
        public string SeriesName
        {
            get  {  return _cbxSeries.Text;  }  
        }

        /// <summary>
        /// Returns uint.MaxValue as a "no step" marker whenever the text is not an unsigned
        /// integer, e.g. "", "abc" or "-3"; the Import check and step validation both test for it.
        /// </summary>
        public uint SeriesStep
        {
            get
            {
                uint result = uint.MaxValue;
                uint step;
                if (uint.TryParse(_cbxStep.Text, out step)) { result = step; }
                return result;
            }
        }

        public sbyte Category
        {
            get { return _category; }
        }

        public double Xoffset
        {
            get { return _nbxXoffset.Number; }
        }

        public double Yoffset
        {
            get { return _nbxYoffset.Number; }
        }

        WorkspaceManager _wsm;
        sbyte _category;
        List<KeyValuePair<string, uint>> _addedSteps;

        /// <summary>
        /// The offsets are zeroed after the controls exist, and with an empty file name the toggle
        /// hides them; MinimumSize is taken from the designed size so the layout cannot shrink
        /// below it.
        /// </summary>
        public ImportBarrierDialog(WorkspaceManager wsm)
        {
            _wsm = wsm;
            _addedSteps = new List<KeyValuePair<string, uint>>();
            InitializeComponent();
            _nbxXoffset.Number = 0.0;
            _nbxYoffset.Number = 0.0;
            ToggleXyOffsetCtrlsState();
            MinimumSize = Size;
        }

        private void InitializeCbxNames()
        {
            BarriersManager bMgr = _wsm.BMgr;
            _cbxSeries.Items.Clear();
            _cbxSeries.Items.AddRange(bMgr.SeriesNames);
        }

        /// <summary>
        /// A known series lists its existing time steps; any other name is treated as a new series
        /// whose only offered step is 1.
        /// </summary>
        private void UpdateCbxSteps()
        {
            BarriersManager bMgr = _wsm.BMgr;
            _cbxStep.BeginUpdate();
            _cbxStep.Items.Clear();
            if (bMgr.ContainsKey(SeriesName))
            {
                foreach (uint step in bMgr[SeriesName].TimeSteps)
                {
                    _cbxStep.Items.Add(step);
                }
            }
            else
            {
                _cbxStep.Items.Add(1);
            }
            _cbxStep.EndUpdate();
        }

        /// <summary>
        /// Picks the first odd category above the largest one seen in the chosen step. For
        /// categories {1, 2, 3, 4}: start at 1, 2 raises it to 3, 4 raises it to 5, and 5 is odd,
        /// so primary is 5 and companion 6. An unknown series or step falls back to 1 and 2.
        /// </summary>
        private void UpdateCategories()
        {
            BarriersManager bMgr = _wsm.BMgr;

            if (bMgr.ContainsKey(SeriesName))
            {
                BarrierSeries bSeries = bMgr[SeriesName];
                if (bSeries.TimeSequence.ContainsKey(SeriesStep))
                {
                    EdgeBarriers eBarriers = bSeries.TimeSequence[SeriesStep];
                    _category = 1;
                    byte CatVal;
                    foreach (sbyte cat in eBarriers.Categories)
                    {
                        CatVal = (byte)cat;
                        if (_category < CatVal) { _category = (sbyte)(CatVal + 1); }
                    }
                    // An even result is bumped so the primary category is always odd and the
                    // companion is the even value after it.
                    if (_category % 2 == 0) { _category++; }
                }
                else
                {
                    _category = 1;
                }
            }
            else
            {
                _category = 1;
            }
           _tbxPrimaryCat.Text = String.Format( "{0}", _category );
           _tbxCompanionCat.Text = String.Format( "{0}", (sbyte) (_category + 1) );
        }

        /// <summary>
        /// The extension test ignores case, so ".SHP" also shows the offsets, while ".hbf" files
        /// and an empty name hide them.
        /// </summary>
        private void ToggleXyOffsetCtrlsState()
        {
            bool visible = SourceFullName != "";
            visible = visible && Path.GetExtension(SourceFullName).ToLower() == ".shp";
            _lblXoffset.Visible = visible;
            _nbxXoffset.Visible = visible;
            _lblYoffset.Visible = visible;
            _nbxYoffset.Visible = visible;
        }

        private void _cbxSeries_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCbxSteps();
            UpdateCategories();
        }

        private void _cbxStep_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCategories();
        }

        /// <summary>
        /// The step box becomes free-text only for a series the manager already contains; for other
        /// names it stays a fixed list.
        /// </summary>
        private void _cbxSeries_Validated(object sender, EventArgs e)
        {
            ComboBox cbx = (ComboBox)sender;
            _cbxStep.DropDownStyle = ComboBoxStyle.DropDownList;
            if ( _wsm.BMgr.Contains(cbx.Text) ) { _cbxStep.DropDownStyle = ComboBoxStyle.DropDown; }
            UpdateCbxSteps();
        }

        /// <summary>
        /// Invalid step text is cleared before categories are recomputed, so the display never
        /// rests on unparsable input.
        /// </summary>
        private void _cbxStep_Validated(object sender, EventArgs e)
        {
            if (SeriesStep == uint.MaxValue)
            {
                _cbxStep.Text = "";
            }
            UpdateCategories();
        }

        /// <summary>
        /// Starts browsing in the workspace's spatial data folder when the workspace is valid;
        /// cancelling leaves the current source unchanged.
        /// </summary>
        private void _btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Title = "Specify ESRI Shapefile Data Source";
            dlgOpen.Filter = "Barrier Files (*.shp;*.hbf)|*.shp;*.hbf";
            if (_wsm.CurrentWorkspaceIsValid)
            {
                dlgOpen.InitialDirectory = _wsm.CurrentWorkspace.SpatialDataDir.FullName;
            }
            DialogResult result = dlgOpen.ShowDialog();
            if (result != DialogResult.OK) { return; }
            SourceFullName = dlgOpen.FileName;
        }

        /// <summary>
        /// Gathers every problem into one message before showing it; step 0 is rejected separately
        /// from a missing step. Setting DialogResult closes the modal dialog.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            string caption = "Invalid Data";
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Hand;
            StringBuilder sb = new StringBuilder();

            if (SourceFullName == "") { sb.Append("\nNo data source specified."); }
            if (SeriesName == "") { sb.Append("\nNo series name specified."); }
            if (SeriesStep == uint.MaxValue) { sb.Append("\nNo series step specified."); }
            else if( SeriesStep == 0) { sb.Append("\nZero is not a valid series step."); }

            if (sb.Length > 0) {
                MessageBox.Show(sb.ToString(), caption, buttons, icon);
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Series names are read at load time rather than in the constructor, so they reflect the
        /// manager's state when the dialog opens.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            InitializeCbxNames();
            base.OnLoad(e);
        }
    }
}
