using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Base of every event editor. HexSimEventDialog creates the editor named by the event's
    /// ControlType attribute, sets TheScenario, then calls SetDataSource with the event when it
    /// loads.
    /// </summary>
    public abstract class HexSimEventCtrl : UserControl
    {
        private Scenario _scenario;

        public Scenario TheScenario
        {
            get { return _scenario; }
            set { _scenario = value; }
        }

        /// <summary>
        /// The editor's form is the HexSimEventDialog, so the main window is taken from it. Null
        /// while the editor has no dialog.
        /// </summary>
        public BaseForm TheBaseForm
        {
            get
            {
                HexSimEventDialog dlg = ParentForm as HexSimEventDialog;
                return (dlg != null) ? dlg.TheBaseForm : null;
            }
        }

        /// <summary>
        /// The population selector of the editor, or null when it has none.
        /// </summary>
        public virtual ComboBox PopComboBox
        {
            get { return null; }
        }

        public virtual void SetDataSource(object src, params object[] pars)
        {
        }

        public virtual void InitState()
        {
        }

        public virtual void UpdateState()
        {
        }

        /// <summary>
        /// Reloads the dialog's event from the saved scenario.
        /// </summary>
        public virtual MethodResult Reload()
        {
            HexSimEventDialog dlg = ParentForm as HexSimEventDialog;
            if (dlg == null || dlg.CurEv == null)
                return new MethodResult(false, "No event to recover.");
            MethodResult result = dlg.CurEv.Reload();
            UpdateState();
            return result;
        }

        /// <summary>
        /// Refills the population selector after populations were added, removed or renamed, then
        /// shows the event's own state again, which selects its population.
        /// </summary>
        public virtual void UpdatePopulationComboBox()
        {
            DropDownStringSelectorCtrl cbx = PopComboBox as DropDownStringSelectorCtrl;
            HexSimEventDialog dlg = ParentForm as HexSimEventDialog;
            if (cbx == null || dlg == null || dlg.CurEv == null || TheScenario == null)
                return;
            cbx.InitSelectionItems(TheScenario.PopParams.GetPopParametersNames(dlg.CurEv.GetType()));
            UpdateState();
        }

        /// <summary>
        /// Lists the population's trait names; with no population the list is empty.
        /// </summary>
        protected void InitTraitsList(CheckedListBox ckb, PopParameters pop)
        {
            ckb.BeginUpdate();
            ckb.Items.Clear();
            if (pop != null)
            {
                foreach (string traitName in pop.TraitsData.TraitNames)
                    ckb.Items.Add(traitName);
            }
            ckb.EndUpdate();
        }

        /// <summary>
        /// Ticks exactly the named traits.
        /// </summary>
        protected void SetSelectedTraitNames(CheckedListBox ckb, IEnumerable<string> traitNames)
        {
            List<string> names = new List<string>(traitNames);
            for (int i = 0; i < ckb.Items.Count; i++)
                ckb.SetItemChecked(i, names.Contains((string)ckb.Items[i]));
        }

        /// <summary>
        /// A control that needs a population is enabled only while one is chosen.
        /// </summary>
        protected void ToggleByPopulation(string popName, Control ctrl)
        {
            ctrl.Enabled = (popName ?? "") != "";
        }

        /// <summary>
        /// True when both lists hold the same names, in any order.
        /// </summary>
        protected bool SameContents(IList<string> src, IList<string> tgt)
        {
            bool found = (src.Count == tgt.Count);
            if (found)
            {
                foreach (string str in src)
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
    }
}
