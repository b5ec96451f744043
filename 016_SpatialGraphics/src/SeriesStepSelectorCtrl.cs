using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using HexSimDomain;


namespace SpatialGraphics
{
    /// <summary>
    /// This series step selector control allows the user to select a series step from all available series in the
    /// workspace. The selector control displays all available series by name and step in two columns in a
    /// datagridview along with checkboxes. The user may select only one series step to be returned in this control.
    /// The selector control retains the property of the last selected row. If no rows have been checked, this
    /// control returns a name and step that are invalid.
    /// </summary>
    public class SeriesStepSelectorCtrl : UserControl
    {
        private IContainer components;
        private DataGridView _dgv;
        private Label _lblNoData;
        private DataGridViewCheckBoxColumn CheckBox;
        private DataGridViewTextBoxColumn SeriesName;
        private DataGridViewTextBoxColumn SeriesStep;

        // The name of the selected series which is a property of the selector.
        public string SelectedSeriesName
        {
            get { return GetSeriesName(GetCheckedRow()); }
            // Checks the first row with this name, which after sorting may be any of its steps. A
            // null or unknown name leaves the current check unchanged.
            set { SetCheckBox(GetRow(value), true); }
        }

        // The step of the selected series which is a property of the selector.
        public uint SelectedSeriesStep
        {
            get { return GetSeriesStep(GetCheckedRow()); }
        }

        // Whether or not the series step selector contains any data in the datagridview.
        public bool Empty
        {
            get { return _dgv.Rows.Count < 1; }
        }

        public SeriesStepSelectorCtrl()
        {
            InitializeComponent();
            // GetSeriesStep casts the cell value straight to uint, so step cells must hold uint
            // values; Rows.Add in SetDgvData supplies them as uint.
            _dgv.Columns["SeriesStep"].ValueType = typeof (uint);
        }


        // Set the selector's data to the contents of the given series type in the workspace.
        public void SetDgvData(WorkspaceManager wsm, SeriesType mgrType)
        {
            string mgrDesc = AttributeUtils.GetDescription(mgrType);

            // Clearing the rows also drops any earlier selection.
            _dgv.Rows.Clear();
            foreach (string sName in wsm.GetManager(mgrType).SeriesNames)        // Series names:
            {
                var bSeries = wsm.GetSeries(sName, mgrType);
                foreach (uint uStep in bSeries.TimeSteps)                       // Series time steps:
                {
                    _dgv.Rows.Add(false, sName, uStep);
                }
            }

            _dgv.Columns["SeriesName"].HeaderText = string.Format("{0} Series Name", mgrDesc);
            // Programmatic sorting works even though the column is marked NotSortable, which only
            // blocks header clicks.
            _dgv.Sort(_dgv.Columns["SeriesName"], ListSortDirection.Ascending);

            _lblNoData.Text = string.Format("( No {0} Series Data Available )", mgrDesc);
        }


        // Set the selector's given series name and step checkbox as selected.
        public void SelectSeriesStep(string seriesName, uint seriesStep)
        {
            SetCheckBox(GetRow(seriesName, seriesStep), true);
        }


        // Whether or not the user has checked the row corresponding to a series step row.
        private bool IsChecked(DataGridViewRow row)
        {
            // The cast assumes a non-null value, which holds because every row is added with false
            // in its checkbox cell.
            return (row != null) && (((bool) row.Cells["CheckBox"].Value));
        }

        // Set the selector's checkbox for the given series step row.
        private void SetCheckBox(DataGridViewRow row, bool bVal)
        {
            // A missing row leaves the existing check as it was.
            if (row == null) return;

            // First un-check all row checkboxes:
            foreach (DataGridViewRow row2 in _dgv.Rows) row2.Cells["CheckBox"].Value = false;
            // Then set our given row with the given bool value:
            row.Cells["CheckBox"].Value = bVal;
        }

        // Retrieve the series name associated with the given row.
        private string GetSeriesName(DataGridViewRow row)
        {
            // With no checked row, the name is empty and the step is uint.MaxValue; callers must
            // treat these as no selection.
            return row != null ? ((string) row.Cells["SeriesName"].Value) : "";
        }

        // Retrieve the series step associated with the given row.
        private uint GetSeriesStep(DataGridViewRow row)
        {
            return row != null ? ((uint) row.Cells["SeriesStep"].Value) : uint.MaxValue;
        }

        // Get the row containing the given name.
        private DataGridViewRow GetRow(string name)
        {
            foreach (DataGridViewRow row in _dgv.Rows)
            {
                if (GetSeriesName(row) == name) return row;
            }
            return null;
        }

        // Get the row containing the given name and step.
        private DataGridViewRow GetRow(string name, uint step)
        {
            foreach (DataGridViewRow row in _dgv.Rows)
            {
                if ((GetSeriesName(row) == name) && (GetSeriesStep(row) == step)) return row;
            }
            return null;
        }

        // Get the row that is checked.
        private DataGridViewRow GetCheckedRow()
        {
            foreach (DataGridViewRow row in _dgv.Rows)
            {
                if (IsChecked(row)) return row;
            }
            return null;
        }

        // Check the checkbox for the row of the clicked cell.
        private void _dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var dgv = (DataGridView) sender;
            var col = dgv.Columns[e.ColumnIndex];

            if (col is DataGridViewCheckBoxColumn)
            {
                var row = _dgv.Rows[e.RowIndex];
                // Clicking a checked box unchecks it, so the control can end up with no checked
                // row.
                SetCheckBox(row, !IsChecked(row));
            }
        }


        // Enable/disable the data and the no-data controls when loading this control.
        protected override void OnLoad(EventArgs e)
        {
            // Visibility is set only at load, so data must be set before the control loads for the
            // grid or the notice to show correctly.
            _dgv.Enabled = !Empty;
            _dgv.Visible = !Empty;

            _lblNoData.Enabled = Empty;
            _lblNoData.Visible = Empty;

            base.OnLoad(e);
        }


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
            var checkBoxStyle = new DataGridViewCellStyle();
            _dgv = new DataGridView();
            _lblNoData = new Label();
            CheckBox = new DataGridViewCheckBoxColumn();
            SeriesName = new DataGridViewTextBoxColumn();
            SeriesStep = new DataGridViewTextBoxColumn();
            ((ISupportInitialize) _dgv).BeginInit();
            SuspendLayout();
            // 
            // _dgv
            // 
            _dgv.AllowUserToAddRows = false;
            _dgv.AllowUserToDeleteRows = false;
            _dgv.AllowUserToResizeColumns = false;
            _dgv.AllowUserToResizeRows = false;
            _dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dgv.Columns.AddRange(new DataGridViewColumn[] { CheckBox, SeriesName, SeriesStep });
            _dgv.Dock = DockStyle.Fill;
            _dgv.Location = new Point(0, 0);
            _dgv.MultiSelect = false;
            _dgv.Name = "_dgv";
            _dgv.RowHeadersVisible = false;
            _dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _dgv.Size = new Size(492, 150);
            _dgv.TabIndex = 0;
            _dgv.CellContentClick += new DataGridViewCellEventHandler(_dgv_CellContentClick);
            // 
            // _lblNoData
            // 
            _lblNoData.BorderStyle = BorderStyle.FixedSingle;
            _lblNoData.Dock = DockStyle.Fill;
            _lblNoData.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
            _lblNoData.ForeColor = Color.FromArgb(0, 0, 192);
            _lblNoData.Location = new Point(0, 0);
            _lblNoData.Name = "_lblNoData";
            _lblNoData.Size = new Size(492, 150);
            _lblNoData.TabIndex = 1;
            _lblNoData.Text = "( No Series Data Available )";
            _lblNoData.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // CheckBox
            // 
            checkBoxStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            checkBoxStyle.BackColor = Color.FromArgb(255, 255, 192);
            checkBoxStyle.NullValue = false;
            CheckBox.DefaultCellStyle = checkBoxStyle;
            CheckBox.HeaderText = "";
            CheckBox.Name = "CheckBox";
            CheckBox.Width = 50;
            // 
            // SeriesName
            // 
            SeriesName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            SeriesName.HeaderText = "Series Name";
            SeriesName.Name = "SeriesName";
            SeriesName.ReadOnly = true;
            SeriesName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // SeriesStep
            // 
            SeriesStep.HeaderText = "Step";
            SeriesStep.Name = "SeriesStep";
            SeriesStep.ReadOnly = true;
            SeriesStep.SortMode = DataGridViewColumnSortMode.NotSortable;
            SeriesStep.Width = 50;
            // 
            // SeriesStepSelectorCtrl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_lblNoData);
            Controls.Add(_dgv);
            Name = "BarriersSelectorCtrl";
            Size = new Size(492, 150);
            ((ISupportInitialize) _dgv).EndInit();
            ResumeLayout(false);
        }
    }
}
