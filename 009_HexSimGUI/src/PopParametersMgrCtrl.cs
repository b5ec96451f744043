/*
 * Lists a scenario's populations and lets the user open, add, rename or delete them, keeping at
 * most one open parameters window per population. SetDataSource must come first; until then
 * UpdateState does nothing. Each change goes to the population manager, then UpdateState rebuilds
 * the list. PopulationsChanged then tells the owning scenario's event dialogs and the open
 * population windows to refresh their names. Open windows are tracked in _dialogs and dropped from
 * it when they close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// The population list of a scenario tab. New, Delete and Rename go through the scenario's
    /// PopParametersMgr; Open (or a double-click) shows the population's PopParametersDialog.
    /// </summary>
    public class PopParametersMgrCtrl : UserControl
    {
        private ListBox _lbxPopulations;
        private FlowLayoutPanel _flpButtons;
        private Button _btnOpen;
        private Button _btnNew;
        private Button _btnRename;
        private Button _btnDelete;
        /// <summary>
        /// Type menu shown under New; each item's Tag holds its population type, read back by
        /// NewPopulationOfTypeHandler.
        /// </summary>
        private ContextMenuStrip _ctxPopType;

        private PopParametersMgr _ppm;
        private ScenarioCtrl _owner;
        /// <summary>
        /// A window is added only when FindDialog finds none for its population and is removed in
        /// dlg_FormClosed, so each population has at most one entry.
        /// </summary>
        private List<PopParametersDialog> _dialogs;

        public PopParametersMgrCtrl()
        {
            _dialogs = new List<PopParametersDialog>();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._lbxPopulations = new ListBox();
            this._flpButtons = new FlowLayoutPanel();
            this._btnOpen = new Button();
            this._btnNew = new Button();
            this._btnRename = new Button();
            this._btnDelete = new Button();
            this._ctxPopType = new ContextMenuStrip();
            this._flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbxPopulations
            // 
            this._lbxPopulations.Dock = DockStyle.Fill;
            this._lbxPopulations.IntegralHeight = false;
            this._lbxPopulations.Name = "_lbxPopulations";
            this._lbxPopulations.TabIndex = 0;
            this._lbxPopulations.SelectedIndexChanged += new EventHandler(this._lbxPopulations_SelectedIndexChanged);
            this._lbxPopulations.DoubleClick += new EventHandler(this.OpenPopulationHandler);
            // 
            // _flpButtons
            // 
            this._flpButtons.AutoSize = true;
            this._flpButtons.Controls.Add(this._btnOpen);
            this._flpButtons.Controls.Add(this._btnNew);
            this._flpButtons.Controls.Add(this._btnRename);
            this._flpButtons.Controls.Add(this._btnDelete);
            this._flpButtons.Dock = DockStyle.Bottom;
            this._flpButtons.Name = "_flpButtons";
            this._flpButtons.TabIndex = 1;
            // 
            // _btnOpen
            // 
            this._btnOpen.Name = "_btnOpen";
            this._btnOpen.Size = new Size(60, 23);
            this._btnOpen.Text = "Open";
            this._btnOpen.Click += new EventHandler(this.OpenPopulationHandler);
            // 
            // _btnNew
            // 
            this._btnNew.Name = "_btnNew";
            this._btnNew.Size = new Size(60, 23);
            this._btnNew.Text = "New";
            this._btnNew.Click += new EventHandler(this.NewPopulationHandler);
            // 
            // _btnRename
            // 
            this._btnRename.Name = "_btnRename";
            this._btnRename.Size = new Size(60, 23);
            this._btnRename.Text = "Rename";
            this._btnRename.Click += new EventHandler(this.RenamePopulationHandler);
            // 
            // _btnDelete
            // 
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new Size(60, 23);
            this._btnDelete.Text = "Delete";
            this._btnDelete.Click += new EventHandler(this.DeletePopulationHandler);
            // 
            // _ctxPopType
            // 
            this._ctxPopType.Name = "_ctxPopType";
            foreach (PopParameters.PopulationType popType in Enum.GetValues(typeof(PopParameters.PopulationType)))
            {
                ToolStripMenuItem item = new ToolStripMenuItem(AttributeUtils.GetDescription(popType), null, this.NewPopulationOfTypeHandler);
                item.Tag = popType;
                this._ctxPopType.Items.Add(item);
            }
            // 
            // PopParametersMgrCtrl
            // 
            this.Controls.Add(this._lbxPopulations);
            this.Controls.Add(this._flpButtons);
            this.Name = "PopParametersMgrCtrl";
            this.Size = new Size(268, 87);
            this._flpButtons.ResumeLayout(false);
            this._flpButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void SetDataSource(PopParametersMgr ppm, ScenarioCtrl owner)
        {
            _ppm = ppm;
            _owner = owner;
            UpdateState();
        }

        /// <summary>
        /// Rebuilds the list, keeping the selected name, and refreshes open population windows.
        /// </summary>
        public void UpdateState()
        {
            if (_ppm == null)
                return;
            // The name is read before Clear drops the selection. After refilling, IndexOf gives -1
            // when the name is gone or was empty, and setting -1 leaves nothing selected.
            string selected = SelectedPopulationName;
            _lbxPopulations.BeginUpdate();
            _lbxPopulations.Items.Clear();
            _lbxPopulations.Items.AddRange(_ppm.GetPopParametersNames());
            _lbxPopulations.SelectedIndex = _lbxPopulations.Items.IndexOf(selected);
            _lbxPopulations.EndUpdate();
            UpdateButtons();
            // Open windows refresh too, since their population's data or name may have changed.
            foreach (PopParametersDialog dlg in _dialogs)
                dlg.UpdateState();
        }

        public void RefreshAllDialogTitles()
        {
            foreach (PopParametersDialog dlg in _dialogs)
                dlg.RefreshDialogTitle();
        }

        public void CloseAllDialogForms()
        {
            // Closing removes the dialog from _dialogs, so a copy is walked.
            foreach (PopParametersDialog dlg in new List<PopParametersDialog>(_dialogs))
                dlg.Close();
        }

        /// <summary>
        /// Adds a population with default data (PopParametersMgr also adds its initialization
        /// event) and selects it. An invalid or duplicate name is refused and nothing changes.
        /// </summary>
        public MethodResult AddPopulation(string popName, PopParameters.PopulationType popType)
        {
            // MethodResult is tested as a bool; on failure the list and the selection stay as they
            // were.
            MethodResult result = _ppm.Add(popName, popType);
            if (result)
            {
                UpdateState();
                // Selecting by name works because UpdateState has just put the new name in the
                // list, and the selection change also enables the buttons.
                _lbxPopulations.SelectedItem = popName;
                PopulationsChanged();
            }
            return result;
        }

        /// <summary>
        /// Renames a population; a name that is invalid or already in use is refused.
        /// </summary>
        public MethodResult RenamePopulation(string oldName, string newName)
        {
            MethodResult result = _ppm.Rename(oldName, newName);
            if (result)
            {
                UpdateState();
                _lbxPopulations.SelectedItem = newName;
                PopulationsChanged();
            }
            return result;
        }

        /// <summary>
        /// Closes the population's window, then removes the population with its required events.
        /// </summary>
        public void RemovePopulation(string popName)
        {
            // The window is closed before the population is removed, so none is left showing a
            // deleted population; its FormClosed handler takes it out of _dialogs.
            PopParametersDialog dlg = FindDialog(_ppm[popName]);
            if (dlg != null)
                dlg.Close();
            _ppm.Remove(popName);
            UpdateState();
            PopulationsChanged();
        }

        /// <summary>
        /// Open event editors list the populations in a selector, and their titles show the
        /// population names.
        /// </summary>
        private void PopulationsChanged()
        {
            // Without an owner, only this control's own windows are retitled.
            if (_owner != null)
            {
                _owner.EventDialogMgr.UpdatePopulationComboBox();
                _owner.EventDialogMgr.RefreshAllDialogTitles();
            }
            RefreshAllDialogTitles();
        }

        private string SelectedPopulationName
        {
            // An empty string stands for no selection, so callers compare with "" rather than
            // null.
            get { return (_lbxPopulations.SelectedItem as string) ?? ""; }
        }

        private void UpdateButtons()
        {
            bool hasSelection = SelectedPopulationName != "";
            _btnOpen.Enabled = hasSelection;
            _btnRename.Enabled = hasSelection;
            _btnDelete.Enabled = hasSelection;
        }

        private PopParametersDialog FindDialog(PopParameters pop)
        {
            // Matches by reference to the PopParameters object, not by name, so a renamed
            // population still finds its window.
            return _dialogs.Find(delegate(PopParametersDialog dlg) { return dlg.Population == pop; });
        }

        private void _lbxPopulations_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void OpenPopulationHandler(object sender, EventArgs e)
        {
            // Shared by the Open button and a list double-click; when the lookup gives null,
            // nothing opens.
            PopParameters pop = _ppm[SelectedPopulationName];
            if (pop == null)
                return;
            PopParametersDialog dlg = FindDialog(pop);
            if (dlg == null)
            {
                dlg = new PopParametersDialog(pop);
                dlg.FormClosed += new FormClosedEventHandler(dlg_FormClosed);
                _dialogs.Add(dlg);
                // Showing with the parent form as owner keeps the window above that form without
                // making it modal.
                dlg.Show(this.ParentForm);
            }
            else
            {
                // A second open brings the existing window forward instead of creating another
                // one.
                if (!dlg.Visible)
                    dlg.Show();
                dlg.Activate();
            }
        }

        /// <summary>
        /// Aquatic populations are offered only when the aquatic preference is on; otherwise a
        /// terrestrial population is made at once.
        /// </summary>
        private void NewPopulationHandler(object sender, EventArgs e)
        {
            // The preference must be exactly the text "true" to offer the type menu; any other
            // value gives a terrestrial population.
            if (BaseForm.GetPreference("//aquatic/use") == "true")
                _ctxPopType.Show(_btnNew, new Point(0, _btnNew.Height));
            else
                NewPopulation(PopParameters.PopulationType.terrestrial);
        }

        private void NewPopulationOfTypeHandler(object sender, EventArgs e)
        {
            NewPopulation((PopParameters.PopulationType)((ToolStripMenuItem)sender).Tag);
        }

        private void NewPopulation(PopParameters.PopulationType popType)
        {
            // The name form starts from the manager's default name and is given its validity test.
            // AddPopulation still checks the name and reports any refusal in a message box.
            StringChangerForm scf = new StringChangerForm(_ppm.GetDefaultNewName());
            scf.Title = "Specify New Population Name";
            scf.OldTextVisible = false;
            scf.ValidNewText = _ppm.IsValidNewName;
            if (scf.ShowDialog() != DialogResult.OK)
                return;
            MethodResult result = AddPopulation(scf.NewText, popType);
            if (!result)
                MessageBox.Show(result.Text, "Cannot Add Population", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void RenamePopulationHandler(object sender, EventArgs e)
        {
            string oldName = SelectedPopulationName;
            if (oldName == "")
                return;
            // The current name is both the starting text and the shown old text; the same validity
            // test as for new names applies.
            StringChangerForm scf = new StringChangerForm(oldName);
            scf.Title = "Specify New Population Name";
            scf.OldText = oldName;
            scf.ValidNewText = _ppm.IsValidNewName;
            if (scf.ShowDialog() != DialogResult.OK)
                return;
            MethodResult result = RenamePopulation(oldName, scf.NewText);
            if (!result)
                MessageBox.Show(result.Text, "Cannot Rename Population", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void DeletePopulationHandler(object sender, EventArgs e)
        {
            string popName = SelectedPopulationName;
            if (popName == "")
                return;
            // The confirmation names the population and warns that its required events are deleted
            // with it.
            string msg = string.Format("Delete population \"{0}\" and its required events?", popName);
            if (MessageBox.Show(msg, "Confirm Delete Population", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                return;
            RemovePopulation(popName);
        }

        private void dlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Keeps _dialogs limited to live windows, which FindDialog and UpdateState rely on.
            _dialogs.Remove((PopParametersDialog)sender);
        }
    }
}
