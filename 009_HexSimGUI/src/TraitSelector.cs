using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Check list of a population's traits. SelectedTraits is the live list of checked names in
    /// list order; a caller that clears it calls UpdateState to clear the checks too.
    /// </summary>
    public class TraitSelector : UserControl
    {
        private GroupBox _gbxTraits;
        private CheckedListBox _clbTraits;
        private List<string> _selectedTraits;
        // True while the checks are set from the list, so ItemCheck does not write back.
        private bool _updating;

        public List<string> SelectedTraits
        {
            get { return _selectedTraits; }
        }

        public TraitSelector()
        {
            _selectedTraits = new List<string>();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._gbxTraits = new GroupBox();
            this._clbTraits = new CheckedListBox();
            this._gbxTraits.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gbxTraits
            // 
            this._gbxTraits.Controls.Add(this._clbTraits);
            this._gbxTraits.Dock = DockStyle.Fill;
            this._gbxTraits.Name = "_gbxTraits";
            this._gbxTraits.TabStop = false;
            this._gbxTraits.Text = "Traits";
            // 
            // _clbTraits
            // 
            this._clbTraits.CheckOnClick = true;
            this._clbTraits.Dock = DockStyle.Fill;
            this._clbTraits.IntegralHeight = false;
            this._clbTraits.Name = "_clbTraits";
            this._clbTraits.TabIndex = 0;
            this._clbTraits.ItemCheck += new ItemCheckEventHandler(this._clbTraits_ItemCheck);
            // 
            // TraitSelector
            // 
            this.Controls.Add(this._gbxTraits);
            this.Name = "TraitSelector";
            this.Size = new System.Drawing.Size(365, 153);
            this._gbxTraits.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Lists the population's traits; a null population empties the list. Selected names that
        /// the population does not have are dropped.
        /// </summary>
        public void SetDataSource(PopParameters pop)
        {
            _clbTraits.Items.Clear();
            if (pop != null)
                _clbTraits.Items.AddRange(pop.TraitsData.TraitNames);
            _selectedTraits.RemoveAll(name => !_clbTraits.Items.Contains(name));
            UpdateState();
        }

        public void UpdateState()
        {
            _updating = true;
            for (int i = 0; i < _clbTraits.Items.Count; i++)
                _clbTraits.SetItemChecked(i, _selectedTraits.Contains((string)_clbTraits.Items[i]));
            _updating = false;
        }

        private void _clbTraits_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_updating)
                return;
            // ItemCheck comes before the check changes, so the list is rebuilt from the new value.
            List<string> selected = new List<string>();
            for (int i = 0; i < _clbTraits.Items.Count; i++)
            {
                bool isChecked = (i == e.Index) ? (e.NewValue == CheckState.Checked) : _clbTraits.GetItemChecked(i);
                if (isChecked)
                    selected.Add((string)_clbTraits.Items[i]);
            }
            _selectedTraits.Clear();
            _selectedTraits.AddRange(selected);
        }
    }
}
