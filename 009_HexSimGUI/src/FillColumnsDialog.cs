/*
 * Collects, for each trait combination of one matrix, whether its row should be filled and, for a
 * normal fill, a mean and standard deviation over column indices. SetDataSource builds a DataTable
 * from the matrix's current values and binds it to the grid. Binding completion and the Normal
 * radio button then decide which columns show. OK checks the ticked rows before closing, and the
 * caller reads the same table and the chosen mode afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Asks which rows of one matrix of a trait-stratified table are to be filled, and how: a
    /// uniform fill, or a normal curve over the columns with a mean and standard deviation per
    /// row. The caller does the filling from GetParametersTable and FillAlgorithm.
    /// </summary>
    public class FillColumnsDialog : Form
    {
        /// <summary>
        /// Chosen by the radio buttons; uniform is the start state because the Uniform button
        /// starts checked.
        /// </summary>
        public enum FillAlgorithmMode
        {
            uniform,
            normal
        }

        /// <summary>
        /// Rows of Set, Row (the TraitCombination itself), Combination text, Mean and Standard
        /// Deviation; null until SetDataSource, and the same object the caller gets from
        /// GetParametersTable.
        /// </summary>
        private DataTable _table;
        private RadioButton _rbnUniform;
        private RadioButton _rbnNormal;
        private DataGridView _dgv;
        private Button _btnOK;
        private Button _btnCancel;

        public FillColumnsDialog()
        {
            InitializeComponent();
        }

        public FillAlgorithmMode FillAlgorithm
        {
            get { return _rbnNormal.Checked ? FillAlgorithmMode.normal : FillAlgorithmMode.uniform; }
        }

        /// <summary>
        /// One row per trait combination, none ticked. Mean and standard deviation start from the
        /// row's current values in the matrix (columns weighted by their values), or from the
        /// middle column and 1 when the row is empty or the matrix does not exist yet.
        /// </summary>
        public void SetDataSource(uint matrixId, TraitStratifiedFloatData data)
        {
            _table = new DataTable();
            _table.Columns.Add("Set", typeof(bool));
            _table.Columns.Add("Row", typeof(TraitCombination));
            _table.Columns.Add("Combination", typeof(string));
            _table.Columns.Add("Mean", typeof(float));
            _table.Columns.Add("Standard Deviation", typeof(float));
            _table.Columns["Combination"].ReadOnly = true;

            // With no matrix yet there are no current values to start from.
            uint numCol = (matrixId < data.NumberOfMatrices) ? data.NumberOfColumns : 0;
            foreach (TraitCombination tc in data.RowCombinations)
            {
                // Weights are the cell values p and positions are the column indices j, so
                // sumJ/sum is the weighted mean and sumJJ/sum - mean² the variance. For p = 1 at
                // column 0 and p = 3 at column 2: sum 4, sumJ 6, sumJJ 12, mean 1.5, variance
                // 0.75, sd about 0.87.
                double sum = 0;
                double sumJ = 0;
                double sumJJ = 0;
                for (uint j = 0; j < numCol; j++)
                {
                    double p = data.GetValue(matrixId, tc, j);
                    sum += p;
                    sumJ += p * j;
                    sumJJ += p * j * j;
                }
                // Default for empty rows is the middle index, e.g. 2 for five columns or 1.5 for
                // four.
                float mean = (data.NumberOfColumns > 0) ? (data.NumberOfColumns - 1) / 2f : 0f;
                float sd = 1f;
                if (sum > 0)
                {
                    mean = (float)(sumJ / sum);
                    double variance = sumJJ / sum - mean * mean;
                    // All weight in one column gives variance 0, or slightly below from rounding,
                    // so sd keeps its default of 1 instead of 0, which OK would reject.
                    if (variance > 0)
                        sd = (float)Math.Sqrt(variance);
                }
                // Rows start unticked, so nothing is filled unless the user ticks it.
                _table.Rows.Add(false, tc, tc.GetCombinationText(true, data.PopTraits), mean, sd);
            }

            // Binding raises DataBindingComplete, which hides Row and sets whether Mean and
            // Standard Deviation are visible.
            _dgv.DataSource = _table;
            Text = string.Format("Fill Columns of Matrix {0}", matrixId);
        }

        public DataTable GetParametersTable()
        {
            return _table;
        }

        private void _dgv_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Row carries the TraitCombination object for the caller only; the Combination column
            // shows it as text.
            if (_dgv.Columns.Contains("Row"))
                _dgv.Columns["Row"].Visible = false;
            UpdateColumns();
        }

        private void _rbnNormal_CheckedChanged(object sender, EventArgs e)
        {
            UpdateColumns();
        }

        /// <summary>
        /// Mean and standard deviation are used only by the normal fill.
        /// </summary>
        private void UpdateColumns()
        {
            foreach (string name in new string[] { "Mean", "Standard Deviation" })
            {
                if (_dgv.Columns.Contains(name))
                    _dgv.Columns[name].Visible = _rbnNormal.Checked;
            }
        }

        /// <summary>
        /// A normal fill needs a positive standard deviation in every ticked row.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited, so its tick or number is in the table before the
            // check runs and before the caller reads it.
            _dgv.EndEdit();
            if (_table != null && _rbnNormal.Checked)
            {
                foreach (DataRow row in _table.Rows)
                {
                    // Unticked rows are not checked, and nothing is checked in uniform mode; the
                    // first failing row stops the loop.
                    if ((bool)row["Set"] && (float)row["Standard Deviation"] <= 0f)
                    {
                        MessageBox.Show(this, string.Format("The standard deviation of {0} must be greater than zero.", row["Combination"]),
                            "Fill Columns", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // DialogResult is left unset, so the dialog stays open for a correction.
                        return;
                    }
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this._rbnUniform = new RadioButton();
            this._rbnNormal = new RadioButton();
            this._dgv = new DataGridView();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _rbnUniform
            // 
            this._rbnUniform.AutoSize = true;
            this._rbnUniform.Checked = true;
            this._rbnUniform.Location = new Point(8, 8);
            this._rbnUniform.Name = "_rbnUniform";
            this._rbnUniform.TabIndex = 0;
            this._rbnUniform.TabStop = true;
            this._rbnUniform.Text = "Uniform";
            // 
            // _rbnNormal
            // 
            this._rbnNormal.AutoSize = true;
            this._rbnNormal.Location = new Point(100, 8);
            this._rbnNormal.Name = "_rbnNormal";
            this._rbnNormal.TabIndex = 1;
            this._rbnNormal.Text = "Normal";
            this._rbnNormal.CheckedChanged += new EventHandler(this._rbnNormal_CheckedChanged);
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this._dgv.Location = new Point(8, 36);
            this._dgv.Name = "_dgv";
            this._dgv.RowHeadersVisible = false;
            this._dgv.Size = new Size(384, 220);
            this._dgv.TabIndex = 2;
            this._dgv.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this._dgv_DataBindingComplete);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnOK.Location = new Point(236, 264);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new Size(75, 23);
            this._btnOK.TabIndex = 3;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new Point(317, 264);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.TabIndex = 4;
            this._btnCancel.Text = "Cancel";
            // 
            // FillColumnsDialog
            // 
            this.CancelButton = this._btnCancel;
            this.ClientSize = new Size(400, 295);
            this.Controls.Add(this._rbnUniform);
            this.Controls.Add(this._rbnNormal);
            this.Controls.Add(this._dgv);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.MinimizeBox = false;
            this.Name = "FillColumnsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Fill Columns";
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
