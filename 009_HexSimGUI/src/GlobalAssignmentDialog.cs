/*
 * Gathers values of one kind from across a scenario into a DataTable and binds it to a grid for
 * bulk editing. Each row stands for one owning object and property, and log settings get one row
 * per log parameter. Each SetDataSource overload first resets the table with CreateTable, then
 * fills the choice list, adds rows, and calls InitGrid to build the three visible columns and an
 * assign selector that suit the value kind. Values shown in combo form use a placeholder for an
 * empty name, which the caller turns back with FromComboText. The Assign button and in-grid edits
 * both write straight to the table, and OK commits pending edits before closing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Shows every scenario value of one kind (spatial data, barriers, stream networks,
    /// affinities, log parameters or descriptions) in one table, one row per owner and property.
    /// Values are edited in the table, or one value is assigned to all selected rows at once. On
    /// OK the caller writes the AssignmentTable rows back to their owners.
    /// </summary>
    public class GlobalAssignmentDialog : Form
    {
        /// <summary>
        /// Shown in place of an empty or null name, since a combo list needs a visible entry for no
        /// value; FromComboText turns it back into "".
        /// </summary>
        private const string EMPTY_COMBO_TEXT = ">>> None Selected <<<";
        /// <summary>
        /// Selector texts for log parameter rows; AssignHandler compares the selection with ON_TEXT
        /// to get the bool.
        /// </summary>
        private const string ON_TEXT = "On";
        private const string OFF_TEXT = "Off";

        private Label _lblAssign;
        private ComboBox _cbxAssign;
        private Button _btnAssign;
        private DataGridView _dgv;
        private Button _btnOK;
        private Button _btnCancel;

        private DataTable _table;
        // The value column holds bools for log parameters and text for everything else.
        private bool _boolValues;
        // Choices of the value column; null when the value is free text.
        private List<string> _choices;

        /// <summary>
        /// The column indices below match the order in which CreateTable adds columns: Object,
        /// Property, Key, Item, Field, Value. The caller uses Object and Property to write a value
        /// back, and Key for a row's log parameter.
        /// </summary>
        public DataTable AssignmentTable { get { return _table; } }
        public int ObjectColumnIndex { get { return 0; } }
        public int PropertyColumnIndex { get { return 1; } }
        public int KeyColumnIndex { get { return 2; } }
        public int ValueColumnIndex { get { return 5; } }

        public GlobalAssignmentDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._lblAssign = new Label();
            this._cbxAssign = new ComboBox();
            this._btnAssign = new Button();
            this._dgv = new DataGridView();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblAssign
            // 
            this._lblAssign.AutoSize = true;
            this._lblAssign.Location = new Point(8, 12);
            this._lblAssign.Name = "_lblAssign";
            this._lblAssign.Text = "Value";
            // 
            // _cbxAssign
            // 
            this._cbxAssign.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._cbxAssign.Location = new Point(52, 8);
            this._cbxAssign.Name = "_cbxAssign";
            this._cbxAssign.Size = new Size(380, 21);
            this._cbxAssign.TabIndex = 0;
            // 
            // _btnAssign
            // 
            this._btnAssign.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._btnAssign.Location = new Point(440, 7);
            this._btnAssign.Name = "_btnAssign";
            this._btnAssign.Size = new Size(112, 23);
            this._btnAssign.TabIndex = 1;
            this._btnAssign.Text = "Assign to Selected";
            this._btnAssign.Click += new EventHandler(this.AssignHandler);
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._dgv.AutoGenerateColumns = false;
            this._dgv.Location = new Point(8, 36);
            this._dgv.Name = "_dgv";
            this._dgv.RowHeadersWidth = 24;
            this._dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._dgv.Size = new Size(544, 320);
            this._dgv.TabIndex = 2;
            this._dgv.CurrentCellDirtyStateChanged += new EventHandler(this._dgv_CurrentCellDirtyStateChanged);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnOK.Location = new Point(396, 364);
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
            this._btnCancel.Location = new Point(477, 364);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.TabIndex = 4;
            this._btnCancel.Text = "Cancel";
            // 
            // GlobalAssignmentDialog
            // 
            this.CancelButton = this._btnCancel;
            this.ClientSize = new Size(560, 395);
            this.Controls.Add(this._lblAssign);
            this.Controls.Add(this._cbxAssign);
            this.Controls.Add(this._btnAssign);
            this.Controls.Add(this._dgv);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.MinimizeBox = false;
            this.Name = "GlobalAssignmentDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Global Assignments";
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Affinities, log parameters or descriptions of the whole scenario.
        /// </summary>
        public void SetDataSource(Scenario scenario, GlobalDataType type)
        {
            // CreateTable clears _choices, so it must run before the choice list is filled.
            CreateTable(type == GlobalDataType.LogParameter);
            Text = string.Format("Global Assignments - {0}", AttributeUtils.GetDescription(type));

            if (type == GlobalDataType.Affinity)
            {
                // The affinity names of every population, each listed once.
                _choices = new List<string>();
                foreach (PopParameters pop in scenario.PopParams.Values)
                {
                    foreach (string name in pop.AffinitiesData.AffinityNames)
                    {
                        if (!_choices.Contains(name))
                            _choices.Add(name);
                    }
                }
            }

            foreach (KeyValuePair<object, PropertyInfo> pair in GetGlobalDataAttributes(scenario, type))
            {
                // Read by reflection from the owner object; the caller writes back through the
                // same PropertyInfo.
                object value = pair.Value.GetValue(pair.Key, null);
                if (type == GlobalDataType.LogParameter)
                {
                    Dictionary<LogParams, bool> logParams = value as Dictionary<LogParams, bool>;
                    // A log property whose value is not a LogParams-to-bool dictionary adds no
                    // rows.
                    if (logParams == null)
                        continue;
                    foreach (KeyValuePair<LogParams, bool> logParam in logParams)
                        AddRow(pair.Key, pair.Value, logParam.Key, AttributeUtils.GetDescription(logParam.Key), logParam.Value);
                }
                else if (type == GlobalDataType.Affinity)
                {
                    AddRow(pair.Key, pair.Value, null, AttributeUtils.GetDescription(pair.Value), ToComboText((string)value));
                }
                else
                {
                    // Other kinds are free text, and null is shown as empty.
                    AddRow(pair.Key, pair.Value, null, AttributeUtils.GetDescription(pair.Value), (string)value ?? "");
                }
            }
            InitGrid();
        }

        /// <summary>
        /// Every use of a series of the given type: the scenario's spatial data sources of that
        /// type and, for hexmaps, properties that hold a hexmap name.
        /// </summary>
        public void SetDataSource(Scenario scenario, SeriesType seriesType)
        {
            CreateTable(false);
            Text = string.Format("Global Assignments - {0}", AttributeUtils.GetDescription(seriesType));

            // Choices are the series names known for this type; hexmap properties may also name
            // persistent data, so those names are offered too.
            _choices = new List<string>(scenario.WSMgr.GetManager(seriesType).SeriesNames);
            if (seriesType == SeriesType.HexMap)
                _choices.AddRange(scenario.GetPersistantDataNames());

            // Barrier series come from barrier properties; every other series type is looked up
            // among the spatial data properties and filtered by type below.
            GlobalDataType type = (seriesType == SeriesType.Barrier) ? GlobalDataType.Barrier : GlobalDataType.SpatialData;
            foreach (KeyValuePair<object, PropertyInfo> pair in GetGlobalDataAttributes(scenario, type))
            {
                object value = pair.Value.GetValue(pair.Key, null);
                SpatialDataSource sds = value as SpatialDataSource;
                // Only active sources of the requested series type are listed, and a plain string
                // property is listed only for hexmaps.
                if (sds != null && sds.IsActive && sds.SeriesType == seriesType)
                    AddRow(pair.Key, pair.Value, null, AttributeUtils.GetDescription(pair.Value), ToComboText(sds.SeriesName));
                else if (value is string && seriesType == SeriesType.HexMap)
                    AddRow(pair.Key, pair.Value, null, AttributeUtils.GetDescription(pair.Value), ToComboText((string)value));
            }
            InitGrid();
        }

        /// <summary>
        /// Turns the value column's text back into a name: the "none" entry stands for "".
        /// </summary>
        public string FromComboText(string comboText)
        {
            return (comboText == EMPTY_COMBO_TEXT) ? "" : comboText;
        }

        private string ToComboText(string name)
        {
            // Both null and "" become the placeholder, so FromComboText(ToComboText(null)) gives
            // "".
            return ((name ?? "") == "") ? EMPTY_COMBO_TEXT : name;
        }

        /// <summary>
        /// The scenario lists the properties of accumulate and interaction events twice; each is
        /// shown once.
        /// </summary>
        private List<KeyValuePair<object, PropertyInfo>> GetGlobalDataAttributes(Scenario scenario, GlobalDataType type)
        {
            List<KeyValuePair<object, PropertyInfo>> result = new List<KeyValuePair<object, PropertyInfo>>();
            foreach (KeyValuePair<object, PropertyInfo> pair in scenario.GetGlobalDataAttributes(type))
            {
                // Contains compares pairs by owner and property, so a second listing of the same
                // owner and property is dropped and the first order is kept.
                if (!result.Contains(pair))
                    result.Add(pair);
            }
            return result;
        }

        private void CreateTable(bool boolValues)
        {
            _boolValues = boolValues;
            _choices = null;
            _table = new DataTable("Assignments");
            _table.Columns.Add("Object", typeof(object));
            _table.Columns.Add("Property", typeof(PropertyInfo));
            _table.Columns.Add("Key", typeof(object));
            _table.Columns.Add("Item", typeof(string));
            _table.Columns.Add("Field", typeof(string));
            _table.Columns.Add("Value", boolValues ? typeof(bool) : typeof(string));
        }

        private void AddRow(object owner, PropertyInfo prop, object key, string field, object value)
        {
            // The Item column shows a component's qualified name, or ToString for any other owner.
            INamedComponent named = owner as INamedComponent;
            string item = (named != null) ? named.QualifiedName : owner.ToString();
            _table.Rows.Add(owner, prop, key, item, field, value);
        }

        /// <summary>
        /// Builds the grid columns and the assign selector for the kind of value shown.
        /// </summary>
        private void InitGrid()
        {
            // AutoGenerateColumns is off, so only Item, Field and Value appear; Object, Property
            // and Key stay in the table for the caller.
            DataGridViewTextBoxColumn colItem = new DataGridViewTextBoxColumn();
            colItem.DataPropertyName = "Item";
            colItem.HeaderText = "Used By";
            colItem.ReadOnly = true;
            colItem.Width = 200;
            DataGridViewTextBoxColumn colField = new DataGridViewTextBoxColumn();
            colField.DataPropertyName = "Field";
            colField.HeaderText = "Property";
            colField.ReadOnly = true;
            colField.Width = 130;

            DataGridViewColumn colValue;
            _cbxAssign.Items.Clear();
            if (_boolValues)
            {
                colValue = new DataGridViewCheckBoxColumn();
                _cbxAssign.DropDownStyle = ComboBoxStyle.DropDownList;
                _cbxAssign.Items.Add(ON_TEXT);
                _cbxAssign.Items.Add(OFF_TEXT);
            }
            else if (_choices != null)
            {
                // Values in use that are no longer offered stay selectable, so no row is lost.
                List<string> items = new List<string>();
                // The placeholder comes first, so SelectedIndex 0 below preselects it in the
                // assign selector; in the log case it preselects On.
                items.Add(EMPTY_COMBO_TEXT);
                items.AddRange(_choices);
                foreach (DataRow row in _table.Rows)
                {
                    // A combo cell whose value is not among its items makes the grid raise a data
                    // error, so every value already in the table is added to the list.
                    if (!items.Contains((string)row[ValueColumnIndex]))
                        items.Add((string)row[ValueColumnIndex]);
                }
                DataGridViewComboBoxColumn colCombo = new DataGridViewComboBoxColumn();
                colCombo.Items.AddRange(items.ToArray());
                colValue = colCombo;
                _cbxAssign.DropDownStyle = ComboBoxStyle.DropDownList;
                _cbxAssign.Items.AddRange(items.ToArray());
            }
            else
            {
                colValue = new DataGridViewTextBoxColumn();
                // For free text kinds the user may type any value to assign.
                _cbxAssign.DropDownStyle = ComboBoxStyle.DropDown;
            }
            if (!_boolValues)
                colValue.DefaultCellStyle.DataSourceNullValue = "";
            colValue.DataPropertyName = "Value";
            colValue.HeaderText = "Value";
            colValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Columns are rebuilt each time, so a second SetDataSource call does not stack
            // columns.
            _dgv.Columns.Clear();
            _dgv.Columns.AddRange(new DataGridViewColumn[] { colItem, colField, colValue });
            _dgv.DataSource = _table;
            if (_cbxAssign.Items.Count > 0)
                _cbxAssign.SelectedIndex = 0;
        }

        /// <summary>
        /// Writes the assign selector's value into every selected row.
        /// </summary>
        private void AssignHandler(object sender, EventArgs e)
        {
            // Finishes any cell edit first, so a pending edit cannot overwrite the assigned value
            // later.
            _dgv.EndEdit();
            // In combo form the placeholder text itself is stored, just as cell edits store it;
            // the caller maps it with FromComboText.
            object value = _boolValues ? (object)(_cbxAssign.Text == ON_TEXT) : _cbxAssign.Text;
            // With full-row selection, SelectedRows are the highlighted rows. Values are written
            // to the DataRow, and the bound grid shows them.
            foreach (DataGridViewRow gridRow in _dgv.SelectedRows)
            {
                DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                if (rowView != null)
                    rowView.Row[ValueColumnIndex] = value;
            }
        }

        /// <summary>
        /// Check box and combo edits are committed at once, so the table always holds them.
        /// </summary>
        private void _dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (_dgv.IsCurrentCellDirty)
                _dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // EndEdit pushes the cell's value into the row view, and EndCurrentEdit ends that
            // row's edit, so the last change is in the DataTable before the caller reads it.
            _dgv.EndEdit();
            BindingContext[_table].EndCurrentEdit();
            DialogResult = DialogResult.OK;
        }
    }
}
