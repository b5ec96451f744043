/*
 * Keeps trait names in a list box whose item order is the result. SetDataSource copies the names
 * in and selects the first one. Up and Down call MoveSelected to shift the selection by one place,
 * and OrderedTraitNames reads the items back. Button enabling follows the selection through
 * SelectedIndexChanged. OK and Cancel close the form through their DialogResult settings, so a
 * caller reads OrderedTraitNames after OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace HexSimGUI
{
    /// <summary>
    /// Lets the user change the order of the row traits of a trait-stratified grid. The traits
    /// are listed in their current order; Up and Down move the selected trait.
    /// </summary>
    public class TraitOrderDialog : Form
    {
        private ListBox _lbxTraits;
        private Button _btnUp;
        private Button _btnDown;
        private Button _btnOK;
        private Button _btnCancel;

        public TraitOrderDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the traits in the given order. The caller's list is not changed.
        /// </summary>
        public void SetDataSource(List<string> traitNames)
        {
            _lbxTraits.Items.Clear();
            foreach (string traitName in traitNames)
                _lbxTraits.Items.Add(traitName);
            // With no traits nothing is selected, and UpdateButtons then disables both moves.
            if (_lbxTraits.Items.Count > 0)
                _lbxTraits.SelectedIndex = 0;
            UpdateButtons();
        }

        /// <summary>
        /// The traits in the order now shown.
        /// </summary>
        public List<string> OrderedTraitNames
        {
            get
            {
                List<string> names = new List<string>();
                // Each item is cast back to string, since SetDataSource adds only strings.
                foreach (object item in _lbxTraits.Items)
                    names.Add((string)item);
                return names;
            }
        }

        /// <summary>
        /// Moves the selected item by step places. For example, with A,B,C and B selected (index
        /// 1), step -1 gives newIndex 0, and B is removed and inserted at 0, giving B,A,C. A move
        /// past either end, or with nothing selected, does nothing.
        /// </summary>
        private void MoveSelected(int step)
        {
            int index = _lbxTraits.SelectedIndex;
            int newIndex = index + step;
            if (index < 0 || newIndex < 0 || newIndex >= _lbxTraits.Items.Count)
                return;
            object item = _lbxTraits.Items[index];
            _lbxTraits.Items.RemoveAt(index);
            _lbxTraits.Items.Insert(newIndex, item);
            // Reselecting the moved trait keeps it selected, so repeated presses keep moving the
            // same trait.
            _lbxTraits.SelectedIndex = newIndex;
        }

        private void UpdateButtons()
        {
            int index = _lbxTraits.SelectedIndex;
            // Up needs a selection past the first item, which also rules out -1 for none. Down
            // needs a selection that is not the last item.
            _btnUp.Enabled = index > 0;
            _btnDown.Enabled = index >= 0 && index < _lbxTraits.Items.Count - 1;
        }

        private void _btnUp_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void _btnDown_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        private void _lbxTraits_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void InitializeComponent()
        {
            this._lbxTraits = new ListBox();
            this._btnUp = new Button();
            this._btnDown = new Button();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this.SuspendLayout();
            // 
            // _lbxTraits
            // 
            this._lbxTraits.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._lbxTraits.IntegralHeight = false;
            this._lbxTraits.Location = new Point(8, 8);
            this._lbxTraits.Name = "_lbxTraits";
            this._lbxTraits.Size = new Size(200, 180);
            this._lbxTraits.TabIndex = 0;
            this._lbxTraits.SelectedIndexChanged += new EventHandler(this._lbxTraits_SelectedIndexChanged);
            // 
            // _btnUp
            // 
            this._btnUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._btnUp.Location = new Point(216, 8);
            this._btnUp.Name = "_btnUp";
            this._btnUp.Size = new Size(75, 23);
            this._btnUp.TabIndex = 1;
            this._btnUp.Text = "Up";
            this._btnUp.Click += new EventHandler(this._btnUp_Click);
            // 
            // _btnDown
            // 
            this._btnDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._btnDown.Location = new Point(216, 37);
            this._btnDown.Name = "_btnDown";
            this._btnDown.Size = new Size(75, 23);
            this._btnDown.TabIndex = 2;
            this._btnDown.Text = "Down";
            this._btnDown.Click += new EventHandler(this._btnDown_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Location = new Point(135, 196);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new Size(75, 23);
            this._btnOK.TabIndex = 3;
            this._btnOK.Text = "OK";
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new Point(216, 196);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.TabIndex = 4;
            this._btnCancel.Text = "Cancel";
            // 
            // TraitOrderDialog
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new Size(299, 227);
            this.Controls.Add(this._lbxTraits);
            this.Controls.Add(this._btnUp);
            this.Controls.Add(this._btnDown);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TraitOrderDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Order Rows by Traits";
            this.ResumeLayout(false);
        }
    }
}
