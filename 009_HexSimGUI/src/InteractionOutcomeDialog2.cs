/*
 * Edits one interaction outcome in place, with one column of controls for the primary interactor
 * and one for the secondary. SetDataSource stores the instance and outcome, finds one population
 * per side, and fills each side's combination label, accumulator choices and change list, so it
 * has to run before the user acts. Every per-side control sits in a two-slot array and carries its
 * side index in Tag, so one handler serves both sides through SideOf. Adds and removals go
 * straight into the outcome's change lists, and the editors write the selected accumulator change
 * back on every edit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Edits one outcome of an interaction instance in place: its likelihood and the changes
    /// applied to the primary and to the secondary interactor. The caller hands in a copy and
    /// keeps it only on OK.
    /// </summary>
    public class InteractionOutcomeDialog2 : Form
    {
        private InteractionInstance _instance;
        private InteractionOutcome _outcome;
        // Index 0 is the primary interactor, index 1 the secondary (InteractionOutcome.SelectorMode).
        private PopParameters[] _pops = new PopParameters[2];
        /// <summary>
        /// Set while code loads the editors or relabels a list entry, so the events this raises
        /// neither write back into the change nor reload the editors.
        /// </summary>
        private bool _updating = false;

        private Label _lblLikelihood;
        private NumDoubleBox _nbxLikelihood;
        private GroupBox[] _grpSide = new GroupBox[2];
        private Label[] _lblCombo = new Label[2];
        private ListBox[] _lbxChanges = new ListBox[2];
        private Button[] _btnAddChange = new Button[2];
        private Button[] _btnAddDeath = new Button[2];
        private Button[] _btnAddJoinGroup = new Button[2];
        private Button[] _btnRemove = new Button[2];
        private DropDownStringSelectorCtrl[] _cbxAccumulator = new DropDownStringSelectorCtrl[2];
        private DropDownEnumSelectorCtrl[] _cbxUpdater = new DropDownEnumSelectorCtrl[2];
        private TextBox[] _tbxValue = new TextBox[2];
        private Button _btnOK;
        private Button _btnCancel;

        public InteractionOutcomeDialog2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The primary interactor belongs to the instance's interaction, the secondary to the
        /// instance itself.
        /// </summary>
        public void SetDataSource(InteractionInstance instance, InteractionOutcome outcome)
        {
            _instance = instance;
            _outcome = outcome;
            // With no parent interaction the primary side has no population, so its combination
            // label stays empty and its accumulator list has no names.
            _pops[0] = (instance.Parent != null) ? instance.Parent.Population : null;
            _pops[1] = instance.Population;

            _nbxLikelihood.Number = outcome.OutcomeLikelihood;
            _lblCombo[0].Text = "Combination: " + ComboText(_pops[0], instance.P1TraitsList, outcome.P1ComboIndex);
            _lblCombo[1].Text = "Combination: " + ComboText(_pops[1], instance.P2TraitsList, outcome.P2ComboIndex);
            for (int side = 0; side < 2; side++)
            {
                string[] names = (_pops[side] != null) ? _pops[side].AccumulatorData.AccumulatorNames : new string[0];
                _cbxAccumulator[side].InitSelectionItems(names, true);
                FillChangesList(side, 0);
            }
        }

        /// <summary>
        /// Gives an empty text when there is no population and "(All)" when the trait list is
        /// empty; otherwise it gives the combination at the index. With three combinations, an
        /// index of 3 or -1 also gives an empty text.
        /// </summary>
        private static string ComboText(PopParameters pop, List<string> traits, int index)
        {
            if (pop == null)
                return "";
            if (traits.Count == 0)
                return "(All)";
            List<string> combos = pop.TraitsData.GetTraitCombinations(traits);
            return (index >= 0 && index < combos.Count) ? combos[index] : "";
        }

        private List<IInteractionChange> Changes(int side)
        {
            // Returns the outcome's own list, so Add and RemoveAt on it change the outcome at
            // once.
            return _outcome.GetChangesList((InteractionOutcome.SelectorMode)side);
        }

        /// <summary>
        /// An accumulator change is shown as updater, accumulator and value, a death as "Death",
        /// and any other change as "Join Group".
        /// </summary>
        private static string ChangeText(IInteractionChange change)
        {
            InteractionChange ic = change as InteractionChange;
            if (ic != null)
                return string.Format("{0} {1} {2}", AttributeUtils.GetDescription(ic.Updater), ic.AccumulatorName, ic.Value).Trim();
            if (change is InteractionDeath)
                return "Death";
            return "Join Group";
        }

        private void FillChangesList(int side, int selectIndex)
        {
            ListBox lbx = _lbxChanges[side];
            lbx.BeginUpdate();
            lbx.Items.Clear();
            foreach (IInteractionChange change in Changes(side))
                lbx.Items.Add(ChangeText(change));
            lbx.EndUpdate();
            // Clamps the wanted selection to the last entry. Removing the third of three entries
            // asks for index 2 of a two-entry list and selects index 1. An empty list gives -1,
            // which clears the selection.
            if (selectIndex >= lbx.Items.Count)
                selectIndex = lbx.Items.Count - 1;
            lbx.SelectedIndex = selectIndex;
            // Refreshes the editors whatever events the assignment raised, because the entry at an
            // unchanged index may now be a different change.
            UpdateChangeEditors(side);
        }

        /// <summary>
        /// The accumulator, updater and value boxes edit the selected change; only an accumulator
        /// change has them.
        /// </summary>
        private void UpdateChangeEditors(int side)
        {
            int index = _lbxChanges[side].SelectedIndex;
            // Death and join-group entries become null here, so their editors are disabled and
            // only Remove stays usable.
            InteractionChange ic = (index >= 0) ? Changes(side)[index] as InteractionChange : null;
            _btnRemove[side].Enabled = index >= 0;
            _cbxAccumulator[side].Enabled = ic != null;
            _cbxUpdater[side].Enabled = ic != null;
            _tbxValue[side].Enabled = ic != null;
            // Loading the selectors and the text box raises ChangeEditor_Changed. Without the
            // flag, the first assignment would copy the other, still stale editors into the
            // change.
            _updating = true;
            if (ic != null)
            {
                _cbxAccumulator[side].SetSelection(ic.AccumulatorName, true);
                _cbxUpdater[side].SetSelection(ic.Updater);
                _tbxValue[side].Text = ic.Value;
            }
            else
            {
                _tbxValue[side].Text = "";
            }
            _updating = false;
        }

        private void AddChange(int side, IInteractionChange change)
        {
            Changes(side).Add(change);
            FillChangesList(side, Changes(side).Count - 1);
        }

        private void SelectedChangeEdited(int side)
        {
            int index = _lbxChanges[side].SelectedIndex;
            InteractionChange ic = (index >= 0) ? Changes(side)[index] as InteractionChange : null;
            if (_updating || ic == null)
                return;
            // Any single edit copies all three editors, so they must already show the selected
            // change, which UpdateChangeEditors ensures. A null updater selection leaves the
            // stored updater as it was.
            ic.AccumulatorName = _cbxAccumulator[side].GetSelectionText();
            Enum updater = _cbxUpdater[side].GetSelectionValue();
            if (updater != null)
                ic.Updater = (InteractionUpdaterMode)updater;
            ic.Value = _tbxValue[side].Text;
            // Replacing the entry text can raise the list's SelectedIndexChanged, and the flag
            // stops that handler from reloading the editors mid-edit.
            _updating = true;
            _lbxChanges[side].Items[index] = ChangeText(ic);
            _updating = false;
        }

        private int SideOf(object sender)
        {
            // The Tag is the int side set in InitializeComponent, and a control wired to these
            // handlers without one makes the cast throw.
            return (int)((Control)sender).Tag;
        }

        private void _btnAddChange_Click(object sender, EventArgs e)
        {
            AddChange(SideOf(sender), new InteractionChange());
        }

        private void _btnAddDeath_Click(object sender, EventArgs e)
        {
            AddChange(SideOf(sender), new InteractionDeath());
        }

        private void _btnAddJoinGroup_Click(object sender, EventArgs e)
        {
            AddChange(SideOf(sender), new InteractionJoinGroup());
        }

        private void _btnRemove_Click(object sender, EventArgs e)
        {
            int side = SideOf(sender);
            int index = _lbxChanges[side].SelectedIndex;
            if (index < 0)
                return;
            Changes(side).RemoveAt(index);
            // Asks for the same index so the entry after the removed one becomes selected, and
            // FillChangesList clamps it when the last entry was removed.
            FillChangesList(side, index);
        }

        private void _lbxChanges_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_updating)
                UpdateChangeEditors(SideOf(sender));
        }

        private void ChangeEditor_Changed(object sender, EventArgs e)
        {
            SelectedChangeEdited(SideOf(sender));
        }

        /// <summary>
        /// The likelihood is written back only when the outcome accepts it; the changes are
        /// already in the outcome.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Moving the focus lets the number box parse text typed just before Enter.
            _btnOK.Focus();
            // The value is stored before the check because ValidOutcomeLikelihood tests the
            // outcome's own field. The old value is kept so it can be restored on failure, and the
            // dialog then stays open.
            double oldLikelihood = _outcome.OutcomeLikelihood;
            _outcome.OutcomeLikelihood = _nbxLikelihood.Number;
            MethodResult result = _outcome.ValidOutcomeLikelihood();
            if (!result)
            {
                _outcome.OutcomeLikelihood = oldLikelihood;
                MessageBox.Show(this, result.Text, "Interaction Outcome", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this._lblLikelihood = new Label();
            this._nbxLikelihood = new NumDoubleBox();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this.SuspendLayout();
            // 
            // _lblLikelihood
            // 
            this._lblLikelihood.AutoSize = true;
            this._lblLikelihood.Location = new Point(8, 12);
            this._lblLikelihood.Name = "_lblLikelihood";
            this._lblLikelihood.Text = "Outcome Likelihood (%)";
            // 
            // _nbxLikelihood
            // 
            this._nbxLikelihood.Location = new Point(150, 9);
            this._nbxLikelihood.Name = "_nbxLikelihood";
            this._nbxLikelihood.Size = new Size(80, 20);
            this._nbxLikelihood.TabIndex = 0;
            this.Controls.Add(this._lblLikelihood);
            this.Controls.Add(this._nbxLikelihood);
            // 
            // one group per interactor
            // 
            for (int side = 0; side < 2; side++)
            {
                GroupBox grp = new GroupBox();
                grp.Location = new Point(8 + side * 300, 40);
                grp.Size = new Size(292, 300);
                grp.Name = (side == 0) ? "_grpPrimary" : "_grpSecondary";
                grp.Text = AttributeUtils.GetDescription((InteractionOutcome.SelectorMode)side);
                _grpSide[side] = grp;

                _lblCombo[side] = new Label();
                _lblCombo[side].Location = new Point(8, 18);
                _lblCombo[side].Size = new Size(276, 16);
                grp.Controls.Add(_lblCombo[side]);

                _lbxChanges[side] = new ListBox();
                _lbxChanges[side].IntegralHeight = false;
                _lbxChanges[side].Location = new Point(8, 38);
                _lbxChanges[side].Size = new Size(180, 150);
                _lbxChanges[side].Tag = side;
                _lbxChanges[side].SelectedIndexChanged += new EventHandler(this._lbxChanges_SelectedIndexChanged);
                grp.Controls.Add(_lbxChanges[side]);

                _btnAddChange[side] = NewSideButton(grp, side, "Add Change", 38, this._btnAddChange_Click);
                _btnAddDeath[side] = NewSideButton(grp, side, "Add Death", 67, this._btnAddDeath_Click);
                _btnAddJoinGroup[side] = NewSideButton(grp, side, "Add Join Group", 96, this._btnAddJoinGroup_Click);
                _btnRemove[side] = NewSideButton(grp, side, "Remove", 125, this._btnRemove_Click);

                Label lbl = new Label();
                lbl.AutoSize = true;
                lbl.Location = new Point(8, 200);
                lbl.Text = "Accumulator";
                grp.Controls.Add(lbl);
                _cbxAccumulator[side] = new DropDownStringSelectorCtrl();
                _cbxAccumulator[side].DropDownStyle = ComboBoxStyle.DropDownList;
                _cbxAccumulator[side].EmptyStringText = ">>> None Selected <<<";
                _cbxAccumulator[side].Location = new Point(90, 196);
                _cbxAccumulator[side].Size = new Size(194, 21);
                _cbxAccumulator[side].Tag = side;
                _cbxAccumulator[side].SelectedIndexChanged += new EventHandler(this.ChangeEditor_Changed);
                grp.Controls.Add(_cbxAccumulator[side]);

                lbl = new Label();
                lbl.AutoSize = true;
                lbl.Location = new Point(8, 230);
                lbl.Text = "Updater";
                grp.Controls.Add(lbl);
                _cbxUpdater[side] = new DropDownEnumSelectorCtrl();
                _cbxUpdater[side].DropDownStyle = ComboBoxStyle.DropDownList;
                _cbxUpdater[side].InitSelectionItems(typeof(InteractionUpdaterMode));
                _cbxUpdater[side].Location = new Point(90, 226);
                _cbxUpdater[side].Size = new Size(194, 21);
                _cbxUpdater[side].Tag = side;
                _cbxUpdater[side].SelectedIndexChanged += new EventHandler(this.ChangeEditor_Changed);
                grp.Controls.Add(_cbxUpdater[side]);

                lbl = new Label();
                lbl.AutoSize = true;
                lbl.Location = new Point(8, 260);
                lbl.Text = "Value";
                grp.Controls.Add(lbl);
                _tbxValue[side] = new TextBox();
                _tbxValue[side].Location = new Point(90, 256);
                _tbxValue[side].Size = new Size(194, 20);
                _tbxValue[side].Tag = side;
                _tbxValue[side].TextChanged += new EventHandler(this.ChangeEditor_Changed);
                grp.Controls.Add(_tbxValue[side]);

                this.Controls.Add(grp);
            }
            // 
            // _btnOK
            // 
            this._btnOK.Location = new Point(444, 348);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new Size(75, 23);
            this._btnOK.Text = "OK";
            this._btnOK.Click += new EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new Point(525, 348);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.Text = "Cancel";
            // 
            // InteractionOutcomeDialog2
            // 
            this.CancelButton = this._btnCancel;
            this.ClientSize = new Size(608, 380);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InteractionOutcomeDialog2";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Interaction Outcome";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Places a side button in the column to the right of the change list at the given top,
        /// tags it with the side and wires its click.
        /// </summary>
        private static Button NewSideButton(GroupBox grp, int side, string text, int top, EventHandler click)
        {
            Button btn = new Button();
            btn.Location = new Point(194, top);
            btn.Size = new Size(90, 23);
            btn.Tag = side;
            btn.Text = text;
            btn.Click += click;
            grp.Controls.Add(btn);
            return btn;
        }
    }
}
