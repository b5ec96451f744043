/*
 * Lists, for one source object or for a whole scenario, the global data that the object's
 * parameters refer to, in six read-only grids with one grid per GlobalDataType. The constructor
 * maps each grid to its data type and gives every grid the same three columns, and SetDataSource
 * then sets the title and refills each grid from that map. Each object adds a block of rows in
 * which only the first row carries the item text. The highlighting code relies on that layout: a
 * blank Item cell marks a continuation row, so it finds the owning row by walking up and a whole
 * group by walking down.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using HexSimDomain;

namespace HexSimGUI
{
    public partial class UsageSummaryDialog : Form
    {
        /// <summary>
        /// Column names serve as keys for dgv.Columns lookups in the highlighting code, so they
        /// must match the names that ConfigureDgv assigns.
        /// </summary>
        private const string COL_ITEM = "_colItem";
        private const string COL_PARAMETER = "_colPropertyText";
        private const string COL_VALUE = "_colPropertyValue";
        private const string BASE_TITLE = "Usage Summary";
        /// <summary>
        /// Aquamarine marks the item and parameter highlights and is also the selection color. Gold
        /// marks matching values.
        /// </summary>
        private readonly Color _rowHighLightColor;
        private readonly Color _colHighLightColor;
        /// <summary>
        /// Taken from _dgvHexMaps before any cell is colored, and used to reset the cells of every
        /// grid.
        /// </summary>
        private readonly Color _defaultBackColor;
        /// <summary>
        /// Its keys decide which grids are configured, refilled and cleared on load, and its values
        /// give the data type each grid searches for. Each grid can be added only once, because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private Dictionary<DataGridView, GlobalDataType> _usageDgvs;


        public UsageSummaryDialog()
        {
            // The grids only exist after InitializeComponent, and _rowHighLightColor must be set
            // before ConfigureDgv reads it.
            InitializeComponent();
            _usageDgvs = new Dictionary<DataGridView, GlobalDataType>();
            _usageDgvs.Add(_dgvHexMaps, GlobalDataType.SpatialData);
            _usageDgvs.Add(_dgvBarriers, GlobalDataType.Barrier);
            _usageDgvs.Add(_dgvTraits, GlobalDataType.Trait);
            _usageDgvs.Add(_dgvAccumulators, GlobalDataType.Accumulator);
            _usageDgvs.Add(_dgvAffinities, GlobalDataType.Affinity);
            _usageDgvs.Add(_dgvGenetics, GlobalDataType.Locus );

            _rowHighLightColor = Color.Aquamarine;
            _colHighLightColor = Color.Gold;
            _defaultBackColor = _dgvHexMaps.DefaultCellStyle.BackColor;

            foreach (DataGridView dgv in _usageDgvs.Keys )
            {
                ConfigureDgv(dgv);
            }
            
        }

        public UsageSummaryDialog(Object sourceObj) : this()
        {
            SetDataSource(sourceObj);
        }

        /// <summary>
        /// A null source gives the plain title and empty grids. Calling this again replaces the
        /// earlier content, because UpdateDgv clears the rows first.
        /// </summary>
        public void SetDataSource(Object sourceObj)
        {
            string itemText = GetItemText(sourceObj);
            base.Text = itemText == "" ? 
                BASE_TITLE : string.Format("{0} for {1}", BASE_TITLE, itemText);

            foreach ( KeyValuePair<DataGridView, GlobalDataType> item in _usageDgvs )
            {
                UpdateDgv(item.Key, sourceObj, item.Value);                
            }
            
        }

        private void ConfigureDgv(DataGridView dgv)
        {
            // Any columns from the designer are dropped, so each grid has exactly the three
            // columns the lookups expect.
            dgv.Columns.Clear();

            DataGridViewColumn col = new DataGridViewTextBoxColumn();
            col.Name = COL_ITEM;
            col.HeaderText = "Item";
            dgv.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = COL_PARAMETER;
            col.HeaderText = "Parameter";
            dgv.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = COL_VALUE;
            col.HeaderText = "Current Value";
            dgv.Columns.Add(col);

            foreach (DataGridViewColumn column in dgv.Columns)
            {
                column.ReadOnly = true;
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // With three columns each weight is 1/3, so the columns share the width equally.
                column.FillWeight = 1.0f / dgv.Columns.Count;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // control read-only-ness both at the form level and the column level 
            dgv.ReadOnly = true;
            // Together with ReadOnly this stops the user from starting an edit; only code can
            // change cell values.
            dgv.EditMode = DataGridViewEditMode.EditProgrammatically;
            dgv.RowHeadersVisible = false;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToResizeRows = false;
            // Handlers are attached every time this runs, so running it twice on one grid would
            // fire each handler twice.
            dgv.CurrentCellChanged += new EventHandler(dgv_CurrentCellChanged);
            dgv.CellMouseDown += new DataGridViewCellMouseEventHandler(dgv_CellMouseDown);
            dgv.CellMouseUp += new DataGridViewCellMouseEventHandler(dgv_CellMouseUp);
            dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgv.MultiSelect = false;                        
            dgv.DefaultCellStyle.SelectionBackColor = _rowHighLightColor;
            dgv.DefaultCellStyle.SelectionForeColor = dgv.DefaultCellStyle.ForeColor;
        }

        /// <summary>
        /// A Scenario is expanded into its population parameters and then its events in Sequence
        /// order, each object as its own row block. Any other object becomes a single block.
        /// </summary>
        private void UpdateDgv(DataGridView dgv, Object sourceObj, GlobalDataType findType)
        {            
            dgv.Rows.Clear();

            if (sourceObj == null) return;
            if (sourceObj is Scenario)
            {
                Scenario scn = (Scenario)sourceObj;                

                // Populations
                foreach (PopParameters pp in scn.PopParams.Values)
                {
                     AddDgvRows(dgv, pp, findType);
                }

                // Events
                foreach (HexSimEvent evt in scn.Events.Sequence)
                {
                    AddDgvRows(dgv, evt, findType);
                }
                              
            }
            else
            {
                AddDgvRows(dgv, sourceObj, findType);
            }
        }

        /// <summary>
        /// An object with no matching properties adds no rows and so does not appear at all. For
        /// example, item "A" with properties p1=v1 and p2=v2 gives the rows ("A", p1, v1) and ("",
        /// p2, v2).
        /// </summary>
        private void AddDgvRows(DataGridView dgv, Object sourceObj, GlobalDataType findType)
        {
            if (sourceObj == null) return;            

            string itemText = GetItemText(sourceObj);

            // dynamically read in all global data property/value pairs
            List<KeyValuePair<string, string>> globalProps = ReflectionUtils.GetGlobalDataProperties(sourceObj, findType);
            string paramText, valueText;
            foreach (KeyValuePair<string, string> pair in globalProps)
            {
                paramText = pair.Key;
                valueText = pair.Value;
                dgv.Rows.Add(new Object[] { itemText, paramText, valueText }); 
                // Blanking the item text after the first row is what lets GetItemRowIndex and
                // GetAllParameterRowIndices find group boundaries.
                itemText = "";
            }
                        
        }

        /// <summary>
        /// Returns the qualified name for named components and the type's description in
        /// parentheses otherwise. Null gives "", which SetDataSource treats as meaning there is no
        /// item to show in the title.
        /// </summary>
        private string GetItemText(Object sourceObj)
        {
            string itemText = "";
            if (sourceObj != null)
            {
                if (sourceObj is INamedComponent)
                {
                    itemText = ((INamedComponent)sourceObj).QualifiedName;
                }
                else
                {
                    itemText = string.Format("( {0} )",
                        AttributeUtils.GetDescription(sourceObj));
                }
            }
            return itemText;
        }


        /// <summary>
        /// First every cell is reset, then the cells related to the new current cell are colored:
        /// gold for the value column, aquamarine otherwise. Clearing the selection afterwards keeps
        /// the selection color from hiding these back colors.
        /// </summary>
        private void dgv_CurrentCellChanged(object sender, EventArgs e)
        {
            DataGridView dgv = sender as DataGridView;

            // clear all background colorings
            SetAllCellsBackColor(dgv, _defaultBackColor);            

            // apply new highlighting
            if (dgv.CurrentCell != null)
            {
                bool isOwnedByValueCol = dgv.CurrentCell.OwningColumn == dgv.Columns[COL_VALUE];
                Color highLightColor = isOwnedByValueCol ? _colHighLightColor : _rowHighLightColor;

                SetRelatedCellsBackColor(dgv, dgv.CurrentCell, highLightColor);
              
            }
            dgv.ClearSelection();

        }

        private void dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        private void dgv_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        private void SetCellBackColor(DataGridViewCell dgvCell, Color backColor)
        {
            // Cells that are not visible are left unchanged.
            if (dgvCell != null && dgvCell.Visible)
            {
                dgvCell.Style.BackColor = backColor;
            }
        }

        private void SetAllCellsBackColor(DataGridView dgv, Color backColor)
        {
            if (dgv == null) return;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                foreach (DataGridViewCell dgvCell in row.Cells)
                {
                    SetCellBackColor(dgvCell, backColor);
                }
            }
        }

        /// <summary>
        /// The column of the source cell decides what is colored: the whole item group, a single
        /// parameter with its item and value, or every equal value in the grid.
        /// </summary>
        private void SetRelatedCellsBackColor(DataGridView dgv, DataGridViewCell srcCell, Color backColor)
        {
            if (dgv == null || srcCell == null) return;
            int srcRow = srcCell.RowIndex;            

            // source text for parameter group => highlight the item text and
            // the parameters and values of the entire group
            if (srcCell.OwningColumn == dgv.Columns[COL_ITEM])
            {
                int itemColIdx = dgv.Columns[COL_ITEM].Index;
                // Walks up to the first row of the group, so clicking an item cell in any row of a
                // block still finds the owning item.
                int itemRowIdx = GetItemRowIndex(dgv, srcRow);
                int paramColIdx = dgv.Columns[COL_PARAMETER].Index;
                int valueColIdx = dgv.Columns[COL_VALUE].Index;
                List<int> paramRowIndices = GetAllParameterRowIndices(dgv, itemRowIdx);

                // highlight item text
                SetCellBackColor(dgv[itemColIdx, itemRowIdx], backColor);                

                // highlight param group
                foreach (var rowIdx in paramRowIndices)
                {
                    SetCellBackColor(dgv[paramColIdx, rowIdx], backColor);
                    SetCellBackColor(dgv[valueColIdx, rowIdx], backColor);
                }

            }
            // source text for a parameter => highlight the item text,
            // the curr cell and its value
            else if (srcCell.OwningColumn == dgv.Columns[COL_PARAMETER])
            {
                int itemColIdx = dgv.Columns[COL_ITEM].Index;
                int itemRowIdx = GetItemRowIndex(dgv, srcRow);
                int valueColIdx = dgv.Columns[COL_VALUE].Index;

                // highlight item text
                SetCellBackColor(dgv[itemColIdx, itemRowIdx], backColor);

                // highlight param 
                SetCellBackColor(srcCell, backColor);
                SetCellBackColor(dgv[valueColIdx, srcRow], backColor);

            }
            // source text for a property value => highlight all instances of the value in the entire dgv
            else if (srcCell.OwningColumn == dgv.Columns[COL_VALUE])
            {
                // Values are compared as text across all items. For example, if "Trait1" appears
                // in rows 0 and 4, both cells are colored.
                string valueText = srcCell.Value.ToString();
                int valColIdx = dgv.Columns[COL_VALUE].Index;
                for (int rowIdx = 0; rowIdx < dgv.Rows.Count; rowIdx++)
                {
                    DataGridViewCell cell = dgv[valColIdx, rowIdx];
                    string cellText = cell.Value.ToString();
                    if ( cellText == valueText )
                    {
                        SetCellBackColor(cell, backColor);
                    }
                }
            }

        }

        /// <summary>
        /// Collects startRow and the rows after it whose Item cell is blank, stopping at the next
        /// item or at the end of the grid. For Item cells "A", "", "", "B" and startRow 0 it
        /// returns [0, 1, 2]. A negative startRow gives an empty list.
        /// </summary>
        private List<int> GetAllParameterRowIndices(DataGridView dgv, int startRow)
        {
            List<int> indices = new List<int>();
            if (startRow >= 0)
            {
                indices.Add(startRow);
                int itemColIdx = dgv.Columns[COL_ITEM].Index;
                for (int rowIdx = startRow + 1;
                    rowIdx < dgv.Rows.Count && dgv[itemColIdx, rowIdx].Value.ToString() == "";
                    rowIdx++)
                {
                    indices.Add(rowIdx);
                }
            }
            return indices;
        }

        /// <summary>
        /// Walks upward from srcRow to the nearest row with item text. From row 2 in "A", "", "" it
        /// returns 0, and it reaches -1 if no such row exists.
        /// </summary>
        private int GetItemRowIndex(DataGridView dgv, int srcRow)
        {
            int itemColIdx = dgv.Columns[COL_ITEM].Index;
            int itemRowIdx = srcRow;
            for ( ; itemRowIdx >= 0 && dgv[itemColIdx, itemRowIdx].Value.ToString()=="" ;
                itemRowIdx--);
            return itemRowIdx;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Clears the selection in every grid, so no cell looks selected when the dialog first
            // appears. This runs before base.OnLoad raises the Load event.
            foreach ( DataGridView dgv in _usageDgvs.Keys)
            {
                dgv.ClearSelection();
            }

            base.OnLoad(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }


    }
}
