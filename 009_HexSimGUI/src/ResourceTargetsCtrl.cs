/*
 * Lets the user edit a ResourceTargets object against a PopParameters population. The population's
 * trait names appear in a checked list, with those already in the source checked, and the source's
 * ComboData is shown in a grid. SetDataSource stores both objects and calls UpdateState, which
 * rebuilds the list and grid and attaches validation results to controls through the tooltip.
 * Checking traits writes the selection back through SetState only when the checked set actually
 * changes. Hovering a control shows its stored validation message, if there is one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    public partial class ResourceTargetsCtrl : UserControl
    {
        /// <summary>
        /// The event handlers read these fields without null checks, so SetDataSource must run
        /// before the user interacts with the list or grid.
        /// </summary>
        private PopParameters _curPop;
        private ResourceTargets _curSrc;

        public string TitleText
        {
            get { return _lblTitle.Text; }
            set { _lblTitle.Text = value; }
        }
        public Color TitleBackColor
        {
            get { return _lblTitle.BackColor; }
            set { _lblTitle.BackColor = value; }
        }
        public bool TitleVisible
        {
            get { return _lblTitle.Visible; }
            set { _lblTitle.Visible = value; }
        }
        public bool SubtitlesVisible
        {
            get { return _lblTraits.Visible; }
            set
            {
                _lblTraits.Visible = value;
                _lblCombos.Visible = value;
            }
        }

        public ResourceTargetsCtrl()
        {
            InitializeComponent();
        }

        public void SetDataSource(ResourceTargets rtData, PopParameters popSource)
        {
            _curSrc = rtData;
            _curPop = popSource;
            UpdateState();
        }

        /// <summary>
        /// Does nothing until a source is set. Rebinding the grid relies on ComboData having
        /// columns named Combo, Name, Rank and Target.
        /// </summary>
        public void UpdateState()
        {
            if (_curSrc == null) { return; }
            // Traits
            UpdateTraitsState();

            // Combos
            _dgv.DataSource = _curSrc.ComboData;
            _dgv.Columns["Combo"].ReadOnly = true;
            _dgv.Columns["Combo"].Visible = false;
            _dgv.Columns["Name"].ReadOnly = true;

            // Sorting is turned off so grid row indices stay equal to ComboData row indices, which
            // _dgv_CellParsing depends on.
            _dgv.Columns["Combo"].SortMode = DataGridViewColumnSortMode.NotSortable;
            _dgv.Columns["Name"].SortMode = DataGridViewColumnSortMode.NotSortable;
            _dgv.Columns["Rank"].SortMode = DataGridViewColumnSortMode.NotSortable;
            _dgv.Columns["Target"].SortMode = DataGridViewColumnSortMode.NotSortable;
            _dgv.Columns["Name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _dgv.Columns["Rank"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _dgv.Columns["Target"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _dgv.Columns["Name"].FillWeight = 60f;
            _dgv.Columns["Rank"].FillWeight = 20f;
            _dgv.Columns["Target"].FillWeight = 20f;

            // The header reads "(No Combinations)" when the source has no traits or the grid has
            // no rows.
            _lblCombos.Text = (_curSrc.Traits.Count == 0 || _dgv.RowCount == 0) ? "(No Combinations)" : "Combinations";

            MethodResult res = _curSrc.ValidTraitCombinationIndices(_curPop);
            _vtt.SetValidation(_lblCombos, res);
            // The title passes validation only when the population offers at least one trait.
            res = new MethodResult(_ckbTraits.Items.Count > 0, "", "At least one trait must be available and specified.");
            _vtt.SetValidation(_lblTitle, res);
        }

        private void UpdateTraitsState()
        {
            // The list is cleared before the null check, so it ends up empty when either source is
            // missing.
            _ckbTraits.Items.Clear();
            if (_curSrc == null || _curPop == null) { return; }

            _ckbTraits.BeginUpdate();
            bool check;
            foreach (String trait in _curPop.TraitsData.TraitNames)
            {
                check = _curSrc.Traits.Contains(trait);
                _ckbTraits.Items.Add(trait, check);
            }
            _ckbTraits.EndUpdate();
            _lblTraits.Text = (_ckbTraits.Items.Count == 0) ? "(No Traits)" : "Traits";
            MethodResult res = _curSrc.ValidTraits(_curPop);

            _vtt.SetValidation(_ckbTraits, res);
            _vtt.SetValidation(_lblTraits, res);
        }

        /// <summary>
        /// Collects the checked names and calls SetState with 0d only when they differ from the
        /// current traits.
        /// </summary>
        private void TraitsStateWriteback()
        {
            List<String> traits = new List<string>();
            foreach (String trait in _ckbTraits.CheckedItems)
            { traits.Add(trait); }
            if (!SameContents(_curSrc.Traits, traits))
            { _curSrc.SetState(traits, _curPop, 0d); }
        }
        /// <summary>
        /// Ignores order: the counts must match and every src item must appear in tgt. Duplicates
        /// can mislead it; for example, src [a,a] and tgt [a,b] have equal counts and both a's are
        /// found, so it returns true.
        /// </summary>
        private bool SameContents(IList<String> src, IList<String> tgt)
        {
            bool found = (src.Count == tgt.Count);
            if (found)
            {
                foreach (String str in src)
                {
                    if (!tgt.Contains(str))
                    {
                        found = false;
                        break;
                    }
                }
            }
            return found;

        }

        private void _ckbTraits_SelectedIndexChanged(object sender, EventArgs e)
        {
            TraitsStateWriteback();
            MethodResult res = _curSrc.ValidTraits(_curPop);
            _vtt.SetValidation(_ckbTraits, res);
        }

        /// <summary>
        /// A double-click runs the same writeback and revalidation as a selection change.
        /// </summary>
        private void _ckbTraits_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            _ckbTraits_SelectedIndexChanged(sender, e);
        }

        private void _dgv_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0) { return; }
            // Blank input is replaced by the value already stored in that ComboData row, so
            // clearing a cell restores its old value.
            if (e.Value.ToString() == "")
            {
                e.Value = _curSrc.ComboData.Rows[e.RowIndex][e.ColumnIndex];
                e.ParsingApplied = true;
                return;
            }

        }

        private void _dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Cancelling the event stops the grid from raising the exception or showing its
            // default error dialog.
            e.Cancel = true;
        }

        /// <summary>
        /// The tooltip is activated only while the pointer is over a control that has a non-empty
        /// message.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctl = (Control)sender;
            string msg = _vtt.GetToolTip(ctl);
            if (msg != "")
            {
                _vtt.Active = true;
                _vtt.Show(msg, ctl);
            }
        }
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctl = (Control)sender;
            if (_vtt.Active) { _vtt.Hide(ctl); }
            _vtt.Active = false;
        }

    }
}
