/*
 * Edits the data points of a piecewise function, with integer X keys and double Y values, in a
 * two-column grid under a title label. SetDataSource binds a PiecewiseFunctionData, and
 * UpdateState rebuilds the rows from its Xvalues and getY, then flags the title through the
 * validation tooltip. Edits go back the other way: value cells are parsed in CellValidated and
 * stored with setDataPoint, and the right-click menu adds, deletes, imports and exports points,
 * with the grid refreshed after each. The CellValidated handler is detached while rows or columns
 * are rebuilt. TheScenario must be set before import or export.
 */
namespace HexSimGUI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using HexSimGUI.Properties;
    using HexSimDomain;

    public class PiecewiseFunctionDataCtrl : UserControl
    {
        #region Constants

        /// <summary>
        /// Grid column names, used to find the key and value columns by name rather than by
        /// position.
        /// </summary>
        private const string COL_KEY_NAME = "_colKey";

        private const string COL_VAL_NAME = "_colVal";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Header texts are kept here because the columns may not exist yet when a header is set;
        /// ConfigureDgv copies them into the columns it creates.
        /// </summary>
        private string _colKeyHeaderText = "";

        private string _colValHeaderText = "";

        /// <summary>
        /// Defaults to false, so the grid stays empty until the host sets Enabled to true and
        /// refreshes.
        /// </summary>
        private bool _enabled;

        /// <summary>
        /// Null until SetDataSource is called; UpdateState, the menu handlers and the helpers
        /// dereference it without a check, while only the two grid event handlers test for null.
        /// </summary>
        private PiecewiseFunctionData _pfd;
        private Scenario _scenario;

        /// <summary>
        /// Owns the tooltip and context menu created in InitializeComponent, and is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ValidationToolTip _vtt;
        private TableLayoutPanel _tlp;
        private Label _lblTitle;
        private DataGridView _dgv;
        private ContextMenuStrip _ctxMenu;
        private ToolStripMenuItem _ctxAdd;
        private ToolStripMenuItem _ctxDelete;
        private ToolStripMenuItem _ctxImport;
        private ToolStripMenuItem _ctxExport;

        #endregion Fields

        #region Constructors and Destructors

        public PiecewiseFunctionDataCtrl()
        {
            this.InitializeComponent();
            this.ConfigureDgv();
            this._dgv.ContextMenuStrip = this._ctxMenu;
        }

        #endregion Constructors and Destructors

        #region Public Properties

        /// <summary>
        /// Declared without override, so it only decides whether UpdateDgvState lists the points;
        /// setting it does not refresh the grid, so call UpdateState afterwards.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this._enabled;
            }

            set
            {
                this._enabled = value;
            }
        }

        public string KeyHeaderText
        {
            get
            {
                return this._colKeyHeaderText;
            }

            set
            {
                if (value != this._colKeyHeaderText)
                {
                    this._colKeyHeaderText = value;

                    // The guard lets the text be set before the column exists without throwing.
                    if (this._dgv.Columns.Contains(PiecewiseFunctionDataCtrl.COL_KEY_NAME))
                    {
                        this._dgv.Columns[PiecewiseFunctionDataCtrl.COL_KEY_NAME].HeaderText
                            = this._colKeyHeaderText;
                    }
                }
            }
        }

        public string Title
        {
            get
            {
                return this._lblTitle.Text;
            }

            set
            {
                this._lblTitle.Text = value;
            }
        }

        public string ValHeaderText
        {
            get
            {
                return this._colValHeaderText;
            }

            set
            {
                if (value != this._colValHeaderText)
                {
                    this._colValHeaderText = value;

                    if (this._dgv.Columns.Contains(PiecewiseFunctionDataCtrl.COL_VAL_NAME))
                    {
                        this._dgv.Columns[PiecewiseFunctionDataCtrl.COL_VAL_NAME].HeaderText
                            = this._colValHeaderText;
                    }
                }
            }
        }

        /// <summary>
        /// Its WSMgr.CurrentWorkspace sets the starting folder of the import and export dialogs, so
        /// it must be non-null before either menu item is used.
        /// </summary>
        public Scenario TheScenario
        {
            get { return _scenario; }
            set { _scenario = value; }
        }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Binds the data and refreshes at once, so this must come before any direct call to
        /// UpdateState.
        /// </summary>
        public void SetDataSource(PiecewiseFunctionData pfd)
        {
            this._pfd = pfd;
            this.UpdateState();
        }

        public void SetTopLeftCell(string text)
        {
            this._dgv.TopLeftHeaderCell.Value = text;
        }

        public string TopLeftCellFont()
        {
            // Gives the font of the column headers, which InitializeComponent sets to "Arial
            // Unicode MS".
            return this._dgv.ColumnHeadersDefaultCellStyle.Font.Name;
        }

        public void UpdateState()
        {
            this.UpdateDgvState();
            // The title's tooltip reflects whether the data holds an acceptable number of points,
            // as judged by ValidNumberOfDataPoints.
            this._vtt.SetValidation(this._lblTitle, this._pfd.ValidNumberOfDataPoints());
        }

        #endregion Public Methods and Operators

        #region Methods

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Proposes one past the last X as the new key, or 0 when there are no points; for Xvalues
        /// [0, 5, 10] the dialog opens with "11".
        /// </summary>
        private void _ctxAdd_Click(object sender, EventArgs e)
        {
            int newX = this._pfd.Xvalues.Count < 1 ? 0 : this._pfd.Xvalues[this._pfd.Xvalues.Count - 1] + 1;

            string newText = newX.ToString();
            StringChangerForm frm = new StringChangerForm(newText);
            frm.Text = "Pollen Density (count / hexagon)";
            frm.OldText = newText;
            frm.OldTextVisible = false;
            // IsValidAsXValue is passed to the form as its check for the entered text.
            frm.ValidNewText = this.IsValidAsXValue;

            DialogResult dr = frm.ShowDialog();
            if (dr != DialogResult.OK)
            {
                return;
            }

            newText = frm.NewText;
            // The new point starts with Y = 0; the user then edits the value cell to change it.
            newX = Int32.Parse(newText);
            this._pfd.setDataPoint(newX, 0);

            this.UpdateDgvState();
            this._vtt.SetValidation(this._lblTitle, this._pfd.ValidNumberOfDataPoints());
        }

        /// <summary>
        /// Rejects empty text, text that int.Parse cannot read, and an X already present; "5" when
        /// Xvalues contains 5 gives the duplicate error.
        /// </summary>
        private MethodResult IsValidAsXValue(string newText)
        {
            if (String.IsNullOrEmpty(newText))
            {
                return new MethodResult(MethodResult.FailLevel.Error, "Cannot leave value unspecified");
            }

            // string must be convertible to an integer
            MethodResult mrConvertibleToDouble = IsStringValidAsValue<Int32>(newText);
            int value = 0;
            try
            {
                value = int.Parse(newText);
            }
            catch (Exception)
            {
                return new MethodResult(MethodResult.FailLevel.Error, "Value entered is not an integer");
            }

            if (this._pfd.Xvalues.Contains(value))
            {
                return new MethodResult(MethodResult.FailLevel.Error, "Value already exist in set of data points");
            }

            return new MethodResult(true);
        }

        private void _ctxDelete_Click(object sender, EventArgs e)
        {
            // Without a current row nothing is removed, but the title validation is still
            // refreshed.
            if (this._dgv.CurrentRow != null)
            {
                int key = this.GetRowKey(this._dgv.CurrentRow);
                this._pfd.removeDataPoint(key);
                this.UpdateDgvState();
            }

            this._vtt.SetValidation(this._lblTitle, this._pfd.ValidNumberOfDataPoints());
        }

        private void _ctxExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.InitialDirectory = TheScenario.WSMgr.CurrentWorkspace.FullName;
            saveFileDialog1.Title = "Select file to export";
            saveFileDialog1.Filter = "Piecewise function files (*.txt)|*.txt";

            DialogResult dr = saveFileDialog1.ShowDialog();
            if (dr != DialogResult.OK)
            {
                return;
            }

            System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFileDialog1.FileName);

            double thisVal;
            // Writes one "x, y" line per point with invariant culture, so a point at 3 with value
            // 0.25 becomes "3, 0.25" whatever the user's locale.
            foreach (int thisX in this._pfd.Xvalues)
            {
                thisVal = this._pfd.getY(thisX, 0);
                sw.WriteLine(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}", thisX, thisVal));
            }
            sw.Close();

            MessageBox.Show(String.Format("Wrote {0} intervals", this._pfd.Xvalues.Count));
            return;
        }

        private void _ctxImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = TheScenario.WSMgr.CurrentWorkspace.FullName;
            openFileDialog1.Title = "Select file to import";
            openFileDialog1.Filter = "Piecewise function files (*.txt)|*.txt"; ;

            DialogResult dr = openFileDialog1.ShowDialog();
            if (dr != DialogResult.OK)
            {
                return;
            }

            // The whole file is parsed into newPoints before _pfd is touched, so a bad line leaves
            // the existing data unchanged.
            System.IO.StreamReader sr = new System.IO.StreamReader(openFileDialog1.FileName);

            string strLine;
            string[] split;
            int num = 0;
            List<KeyValuePair<int, double>> newPoints = new List<KeyValuePair<int, double>>();

            while ((strLine = sr.ReadLine()) != null)
            {
                split = strLine.Split(new char[] { ',' });
                // Each line must split into exactly two fields on the comma; a value with a comma
                // of its own, or a blank line, ends the import.
                if (split.Length != 2)
                {
                    MessageBox.Show("Inappropriate file format");
                    sr.Close();
                    return;
                }

                int thisX = 0;
                double thisVal = 0;
                // An empty field is not an error and keeps its default of 0, so ",2.5" imports as
                // (0, 2.5); the space after the comma in exported lines is accepted by both
                // parses, so exported files read back.
                if ((split[0] != "" && !int.TryParse(split[0], out thisX))
                    || (split[1] != "" && !double.TryParse(split[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out thisVal)))
                {
                    MessageBox.Show("Inappropriate file format");
                    sr.Close();
                    return;
                }

                newPoints.Add(new KeyValuePair<int, double>(thisX, thisVal));
                num++;
            }
            sr.Close();

            //clear the data points first
            this._pfd.clear();
            foreach (KeyValuePair<int, double> point in newPoints)
            {
                this._pfd.setDataPoint(point.Key, point.Value);
            }

            this.UpdateDgvState();

            MessageBox.Show(String.Format("Read {0} intervals", num));
        }

        private void _ctxMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A current cell in a header row has a negative row index and counts as no cell, so
            // Delete is disabled there.
            bool isNullCell = this._dgv.CurrentCell == null || this._dgv.CurrentCell.OwningRow.Index < 0;
            this._ctxDelete.Enabled = !isNullCell;
        }

        private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click moves selection and the current cell to the clicked cell, so Delete
            // removes the row under the pointer; header clicks have index -1 and are ignored.
            if (e.Button == MouseButtons.Right && e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                this._dgv.ClearSelection();
                this._dgv[e.ColumnIndex, e.RowIndex].Selected = true;
                this._dgv.CurrentCell = this._dgv[e.ColumnIndex, e.RowIndex];
            }
        }

        private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // With no data or no points there is nothing to write back.
            if (this._pfd == null || this._pfd.Xvalues.Count < 1)
            {
                return;
            }

            DataGridViewCell dgvc = this._dgv[e.ColumnIndex, e.RowIndex];
            // Skips the read-only key column, hidden cells and headers, so only the value column
            // is handled.
            if (dgvc.ReadOnly || !dgvc.Visible || dgvc.RowIndex < 0)
            {
                return;
            }

            if (dgvc.OwningColumn.Name == PiecewiseFunctionDataCtrl.COL_VAL_NAME)
            {
                // Parseable text is stored; anything else reverts the cell to the stored value, so
                // the grid and _pfd stay in step. The edited text is read, since Mono raises this
                // event before the edit is committed.
                string outValue = dgvc.EditedFormattedValue == null ? "" : dgvc.EditedFormattedValue.ToString();
                bool isParseable = this.IsStringValidAsValue<double>(outValue);
                int key = this.GetRowKey(dgvc.OwningRow);
                if (isParseable)
                {
                    this.SetValueFromString(key, outValue);
                }
                else
                {
                    dgvc.Value = this.GetValueAsString(key);
                }

                // Whether the text was stored or reverted, the cell's error text is refreshed from
                // the stored value for that key.
                dgvc.ErrorText = this._pfd.IsValidValue(key).Text;
            }
        }

        private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (this._pfd == null)
            {
                return;
            }

            // e.RowIndex is the first added row and e.RowCount the number added, so each new
            // visible row gets its value-cell error text from _pfd.
            for (int i = 0; i < e.RowCount; i++)
            {
                int rowIndex = e.RowIndex + i;
                DataGridViewRow dgvRow = this._dgv.Rows[rowIndex];
                if (!dgvRow.Visible)
                {
                    continue;
                }

                int key = this.GetRowKey(dgvRow);

                this._dgv[PiecewiseFunctionDataCtrl.COL_VAL_NAME, rowIndex].ErrorText = this
                    ._pfd.IsValidValue(key).Text;
            }
        }

        /// <summary>
        /// CellValidated is detached while columns are cleared and rebuilt, and the later += leaves
        /// exactly one subscription even though InitializeComponent already attached it.
        /// </summary>
        private void ConfigureDgv()
        {
            // Disable
            this._dgv.CellValidated -= this._dgv_CellValidated;

            // Set up the overall physical characteristics of the dgv
            this._dgv.RowHeadersVisible = false;

            // Set up the columns
            this._dgv.Columns.Clear();

            DataGridViewColumn column;

            column = new DataGridViewTextBoxColumn();
            column.Name = PiecewiseFunctionDataCtrl.COL_KEY_NAME;
            column.HeaderText = this._colKeyHeaderText;
            column.ValueType = typeof(string);
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Both columns use fill weight 50, so they split the grid width equally.
            column.FillWeight = 50;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            // Keys are edited only through the Add, Delete and Import commands; the grid edits
            // values alone.
            column.ReadOnly = true;
            this._dgv.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.Name = PiecewiseFunctionDataCtrl.COL_VAL_NAME;
            column.HeaderText = this._colValHeaderText;
            column.ValueType = typeof(string);
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            column.FillWeight = 50;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.ReadOnly = false;
            this._dgv.Columns.Add(column);

            // Enable
            this._dgv.CellValidated += this._dgv_CellValidated;
        }

        /// <summary>
        /// Calls double.Parse(string) through reflection, so the current culture applies; any
        /// failure is swallowed and yields 0.
        /// </summary>
        protected static double GetValueOfString(string sVal)
        {
            // string must be convertible to a value type
            double result = 0;
            try
            {
                var method = typeof(double).GetMethod("Parse", new System.Type[] { typeof(string) });
                result = (double)method.Invoke(null, new object[] { sVal });
            }
            catch
            {
            };
            return result;
        }

        /// <summary>
        /// The handler is detached so that clearing and refilling rows, which can move the current
        /// cell, does not run the write-back in _dgv_CellValidated against rows being rebuilt.
        /// </summary>
        private void UpdateDgvState()
        {
            // Disable
            this._dgv.CellValidated -= this._dgv_CellValidated;

            this._dgv.Rows.Clear();
            if (this._enabled)
            {
                foreach (int x in this._pfd.Xvalues)
                {
                    // The second argument to getY is 0, as at every other getY call.
                    var y = this._pfd.getY(x, 0);
                    HexSimGUIUtils.GridRows.Add(this._dgv, x, y);
                }
            }

            // Enable
            this._dgv.CellValidated += this._dgv_CellValidated;
        }

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            string text = this._vtt.GetToolTip(control);

            // The tooltip pops up on hover only when the label carries validation text; leaving
            // the label hides it and deactivates it again.
            if (text != "")
            {
                this._vtt.Active = true;
                this._vtt.Show(text, control);
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            if (this._vtt.Active)
            {
                this._vtt.Hide(control);
            }

            this._vtt.Active = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the title row at its natural height above a grid filling the rest, and wires
        /// the grid, label and menu events that the handlers above rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this._tlp = new TableLayoutPanel();
            this._lblTitle = new Label();
            this._dgv = new DataGridView();
            this._vtt = new ValidationToolTip(this.components);
            this._ctxMenu = new ContextMenuStrip(this.components);
            this._ctxAdd = new ToolStripMenuItem();
            this._ctxDelete = new ToolStripMenuItem();
            this._ctxImport = new ToolStripMenuItem();
            this._ctxExport = new ToolStripMenuItem();
            this._tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this._dgv).BeginInit();
            this._ctxMenu.SuspendLayout();
            this.SuspendLayout();

            // _tlp
            this._tlp.ColumnCount = 1;
            this._tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._tlp.Controls.Add(this._lblTitle, 0, 0);
            this._tlp.Controls.Add(this._dgv, 0, 1);
            this._tlp.Dock = DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Margin = new Padding(0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 2;
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._tlp.Size = new System.Drawing.Size(200, 300);
            this._tlp.TabIndex = 1;

            // _lblTitle
            this._lblTitle.Anchor = AnchorStyles.Left;
            this._lblTitle.AutoSize = true;
            this._lblTitle.Location = new System.Drawing.Point(3, 3);
            this._lblTitle.Margin = new Padding(3);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Size = new System.Drawing.Size(51, 13);
            this._lblTitle.TabIndex = 0;
            this._lblTitle.Text = "Title Text";
            this._lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblTitle.MouseEnter += new EventHandler(this.validation_MouseEnter);
            this._lblTitle.MouseLeave += new EventHandler(this.validation_MouseLeave);

            // _dgv
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeColumns = false;
            this._dgv.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this._dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this._dgv.DefaultCellStyle = dataGridViewCellStyle2;
            this._dgv.Dock = DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(3, 22);
            this._dgv.MultiSelect = false;
            this._dgv.Name = "_dgv";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this._dgv.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._dgv.RowHeadersWidth = 100;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this._dgv.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this._dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this._dgv.Size = new System.Drawing.Size(194, 275);
            this._dgv.TabIndex = 1;
            this._dgv.CellMouseDown += new DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.CellValidated += new DataGridViewCellEventHandler(this._dgv_CellValidated);
            this._dgv.RowsAdded += new DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);

            // _vtt
            this._vtt.Active = false;
            this._vtt.AutomaticDelay = 200;
            this._vtt.AutoPopDelay = 2000;
            this._vtt.InitialDelay = 200;
            this._vtt.ReshowDelay = 40;
            this._vtt.ToolTipIcon = ToolTipIcon.Error;
            this._vtt.ToolTipTitle = "Invalid Data";

            // _ctxMenu
            this._ctxMenu.Items.AddRange(new ToolStripItem[] {
                this._ctxAdd,
                this._ctxDelete,
                this._ctxImport,
                this._ctxExport});
            this._ctxMenu.Name = "_ctxMenuDgv";
            this._ctxMenu.ShowImageMargin = false;
            this._ctxMenu.Size = new System.Drawing.Size(171, 70);
            this._ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ctxMenu_Opening);

            // _ctxAdd
            this._ctxAdd.Name = "_ctxAdd";
            this._ctxAdd.Size = new System.Drawing.Size(170, 22);
            this._ctxAdd.Text = "Add a Data Point";
            this._ctxAdd.Click += new EventHandler(this._ctxAdd_Click);

            // _ctxDelete
            this._ctxDelete.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this._ctxDelete.Name = "_ctxDelete";
            this._ctxDelete.ShowShortcutKeys = false;
            this._ctxDelete.Size = new System.Drawing.Size(170, 22);
            this._ctxDelete.Text = "Delete Selected Data Point";
            this._ctxDelete.Click += new EventHandler(this._ctxDelete_Click);

            // _ctxImport
            this._ctxImport.Name = "_ctxImport";
            this._ctxImport.Size = new System.Drawing.Size(170, 22);
            this._ctxImport.Text = "Import Data Points";
            this._ctxImport.Click += new EventHandler(this._ctxImport_Click);

            // _ctxExport
            this._ctxExport.Name = "_ctxExport";
            this._ctxExport.Size = new System.Drawing.Size(170, 22);
            this._ctxExport.Text = "Export Data Points";
            this._ctxExport.Click += new EventHandler(this._ctxExport_Click);

            // PiecewiseFunctionDataCtrl
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this._tlp);
            this.Name = "PiecewiseFunctionDataCtrl";
            this.Size = new System.Drawing.Size(200, 300);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this._dgv).EndInit();
            this._ctxMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region utils

        // this method will take a string and convert it to a type
        // and set result accordingly and return an MethodResult indicating the
        // success or failure of the parse/convert
        public MethodResult IsStringValidAsValue<T>(string sVal)
        {
            // Starts as success and is set to error only if parsing throws; the parse is always
            // double.Parse on the current culture, and the message names the type double.
            MethodResult result = new MethodResult(true);
            // string must be convertible to a value type
            try
            {
                var method = typeof(double).GetMethod("Parse", new System.Type[] { typeof(string) });
                T x = (T)method.Invoke(null, new object[] { sVal });
            }
            catch (Exception e)
            {
                result.SetStatus(MethodResult.FailLevel.Error,
                    String.Format("Cannot parse type {0} from string \"{1}\"\n{2}",
                    typeof(double).ToString(), sVal, e.Message));
            };
            return result;
        }

        /// <summary>
        /// Returns -1 when the row or its key cell is null; otherwise the key cell's value is
        /// unboxed as an int.
        /// </summary>
        public int GetRowKey(DataGridViewRow dgvRow)
        {
            int key = -1;

            if (dgvRow != null)
            {
                int index = this._dgv.Columns[PiecewiseFunctionDataCtrl.COL_KEY_NAME].Index;

                object keyValue = dgvRow.Cells[index].Value;
                if (keyValue != null)
                {
                    key = (int)keyValue;
                }
            }

            return key;
        }

        /// <summary>
        /// Text that GetValueOfString cannot parse is stored as 0.
        /// </summary>
        public void SetValueFromString(int key, string sValue)
        {
            this._pfd.setDataPoint(key, GetValueOfString(sValue));
        }

        public string GetValueAsString(int key)
        {
            // Formats with the current culture; _dgv_CellValidated uses it to restore a cell after
            // unparseable input.
            return this._pfd.getY(key, 0).ToString();
        }

        #endregion

        #region Export and Import

        public MethodResult ExportValues(string fileFullName)
        {
            MethodResult mr = new MethodResult(true);
            mr.SetStatus(MethodResult.FailLevel.Error,
                "Export Values is not yet implemented");
            return mr;
        }

        public MethodResult ImportValues(string fileFullName)
        {
            MethodResult mr = new MethodResult(true);
            mr.SetStatus(MethodResult.FailLevel.Error,
                "Import Values is not yet implemented");
            return mr;
        }

        #endregion
    }
}
