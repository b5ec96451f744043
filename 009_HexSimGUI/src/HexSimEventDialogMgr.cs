/*
 * Keeps a list of open, modeless event editor dialogs and reuses an open one when asked to edit an
 * event it already shows, matching on event type, name and population. OpenEditorDialog either
 * brings the found dialog forward or creates one, hooks its Closed event and adds it to the list;
 * dlg_Closed removes it again and raises DialogClosed. The constructor subscribes to the add,
 * rename and delete events of the hexmap, barrier and stream network managers and to two
 * persistence-change events. Each of those handlers re-initializes all listed dialogs. The
 * remaining public methods pass a refresh or a close on to every listed dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using HexSimDomain;

namespace HexSimGUI
{
    public class HexSimEventDialogMgr
    {
        /// <summary>
        /// Scenario whose workspace managers and event manager the constructor subscribes to.
        /// </summary>
        HexSimDomain.Scenario _scenario;
        /// <summary>
        /// Open dialogs in creation order; an entry is added only in OpenEditorDialog and removed
        /// only by dlg_Closed when that dialog closes.
        /// </summary>
        List<HexSimEventDialog> _evDialogs;
        /// <summary>
        /// Form given at construction and only exposed through TheBaseForm; OpenEditorDialog builds
        /// new dialogs with its own parameter instead.
        /// </summary>
        BaseForm _theBaseForm;
        public BaseForm TheBaseForm
        {
            get { return _theBaseForm; }
        }

        #region Dialog closed event

        /// <summary>
        /// Raised after a dialog has been removed from the list, with this manager rather than the
        /// dialog as sender.
        /// </summary>
        public event DialogClosedEvent DialogClosed;

        public delegate void DialogClosedEvent(object sender, EventArgs e);

        private void OnDialogClosed(EventArgs e)
        {
            // With no subscribers the event field is null, so this check keeps the raise from
            // throwing.
            if (DialogClosed != null)
                DialogClosed(this, e);
        }

        #endregion

        public HexSimEventDialogMgr(HexSimDomain.Scenario scenario, BaseForm theBaseForm)
        {
            _evDialogs = new List<HexSimEventDialog>();
            _scenario = scenario;
            _theBaseForm = theBaseForm;
            scenario.WSMgr.HMMgr.Renamed += new HexSimDomain.HexmapsManager.RenamedEventHandler(hmMgr_Renamed);
            scenario.WSMgr.HMMgr.Deleted += new HexSimDomain.HexmapsManager.DeletedEventHandler(hmMgr_Deleted);
            scenario.WSMgr.HMMgr.Added += new HexSimDomain.HexmapsManager.AddedEventHandler(hmMgr_Added);

            scenario.WSMgr.BMgr.Renamed += new HexSimDomain.BarriersManager.RenamedEventHandler(bMgr_Renamed);
            scenario.WSMgr.BMgr.Deleted += new HexSimDomain.BarriersManager.DeletedEventHandler(bMgr_Deleted);
            scenario.WSMgr.BMgr.Added += new HexSimDomain.BarriersManager.AddedEventHandler(bMgr_Added);

            scenario.WSMgr.SNMgr.Renamed += new HexSimDomain.StreamNetworksManager.RenamedEventHandler(snMgr_Renamed);
            scenario.WSMgr.SNMgr.Deleted += new HexSimDomain.StreamNetworksManager.DeletedEventHandler(snMgr_Deleted);
            scenario.WSMgr.SNMgr.Added += new HexSimDomain.StreamNetworksManager.AddedEventHandler(snMgr_Added);

            scenario.Events.PersistHexmapChanged += new EventsMgr.PersistHexmapChangedEventHandler(Events_PersistHexmapChanged);
            scenario.Events.PersistStreamPropertyChanged += new EventsMgr.PersistStreamPropertyChangedEventHandler(Events_PersistStreamPropertyChanged);
        }

        #region Public functions

        /// <summary>
        /// Failures are reported through the returned MethodResult at Error level instead of by an
        /// exception; the result starts as success and stays so when a dialog is shown.
        /// </summary>
        public HexSimDomain.MethodResult OpenEditorDialog(HexSimDomain.HexSimEvent ev, BaseForm theBaseForm)
        {
            HexSimDomain.MethodResult result = new HexSimDomain.MethodResult(true);
            if (ev == null) { result.SetStatus(HexSimDomain.MethodResult.FailLevel.Error, "Null HexSim Event Reference."); return result; }
            if (theBaseForm == null) { result.SetStatus(HexSimDomain.MethodResult.FailLevel.Error, "Null BaseForm Reference."); return result; }

            HexSimEventDialog dlg = GetEditorDialog(ev.GetType(), ev.Population, ev.Name);
            if (dlg != null)
            {
                // A dialog that is hidden but still listed is shown again before being activated,
                // so a found match is reused instead of opening a second window.
                if (!dlg.Visible)
                    dlg.Show();
                dlg.Activate();
            }
            else
            {
                dlg = new HexSimEventDialog(ev, theBaseForm);
                // Hooking Closed before the dialog is listed means every listed dialog removes
                // itself from the list when it closes.
                dlg.Closed += new EventHandler(dlg_Closed);

                _evDialogs.Add(dlg);
                dlg.Show();
            }

            return result;
        }

        public bool HasEditorDialog(HexSimDomain.HexSimEvent ev)
        {
            // A null event yields false instead of reaching GetEditorDialog.
            return ev != null && GetEditorDialog(ev.GetType(), ev.Population, ev.Name) != null;
        }


        public void ReinitializeAllDialogForms()
        {
            // Called from every workspace change handler below; each dialog first reloads its
            // state with InitState and then refreshes it with UpdateState.
            foreach (HexSimEventDialog dlg in _evDialogs)
            {
                dlg.InitState();
                dlg.UpdateState();
            }
        }

        public void RefreshAllDialogTitles()
        {
            foreach (HexSimEventDialog dlg in _evDialogs)
                dlg.RefreshDialogTitle();
        }

        public void UpdatePopulationComboBox()
        {
            foreach (HexSimEventDialog dlg in _evDialogs)
                dlg.UpdatePopulationComboBox();
        }

        public void CloseAllDialogForms()
        {
            // Closing a dialog raises its Closed event, whose handler removes it from _evDialogs,
            // so the loop runs over a copy; enumerating the live list while it shrinks would
            // throw.
            List<HexSimEventDialog> list = new List<HexSimEventDialog>(_evDialogs);
            foreach (HexSimEventDialog dlg in list)
            {
                // Only direct child controls are checked; each EventGroupCtrl found there closes
                // its own event dialogs before its parent dialog is closed.
                foreach (Control c in dlg.Controls)
                    if (c is EventGroupCtrl)
                        ((EventGroupCtrl)c).CloseAllEventDialogs();
                
                dlg.Close();
            }
        }

        #endregion


        /// <summary>
        /// Find returns the first dialog whose current event has the same runtime type and name,
        /// and the population is compared only against that one. Example: with dialogs for event X
        /// open for population A and then B, asking for X with B returns null because the first
        /// match belongs to A.
        /// </summary>
        public HexSimEventDialog GetEditorDialog(System.Type evType, HexSimDomain.PopParameters pop, string evName)
        {
            HexSimEventDialog result = _evDialogs.Find(delegate(HexSimEventDialog dlg)
            {
                Type type = dlg.CurEv.GetType();
                string iEvName = dlg.CurEv.Name;
                return type == evType && iEvName == evName;
            });

            if (result == null || result.CurEv.Population != pop)
                return null;

            return result;
        }

        private void dlg_Closed(object sender, EventArgs e)
        {
            HexSimEventDialog dlg = (HexSimEventDialog)sender;

            _evDialogs.Remove(dlg);
            OnDialogClosed(new EventArgs());
        }

        /// <summary>
        /// Like every spatial or persistence change handler below, this ignores its arguments and
        /// re-initializes every open dialog.
        /// </summary>
        private void hmMgr_Renamed(object sender, HexSimDomain.SpatialRenamedEventArgs e)
        {
            ReinitializeAllDialogForms();
        }

        private void hmMgr_Deleted(object sender, EventArgs e)
        {
            ReinitializeAllDialogForms();
        }

        private void hmMgr_Added(object sender, EventArgs e)
        {
            ReinitializeAllDialogForms();
        }

        private void bMgr_Added(object sender, HexSimDomain.SpatialSeriesChangedEventArgs e)
        {
            ReinitializeAllDialogForms();
        }

        private void bMgr_Deleted(object sender, EventArgs e)
        {
            ReinitializeAllDialogForms();
        }

        private void bMgr_Renamed(object sender, HexSimDomain.SpatialRenamedEventArgs e)
        {
            ReinitializeAllDialogForms();
        }

        private void Events_PersistHexmapChanged(object sender, EventArgs e)
        {
            ReinitializeAllDialogForms();
        }

        private void Events_PersistStreamPropertyChanged(object sender, EventArgs e)
        {
            ReinitializeAllDialogForms();
        }
        private void snMgr_Added(object sender, HexSimDomain.SpatialSeriesChangedEventArgs e)
        {
            ReinitializeAllDialogForms();
        }

        private void snMgr_Deleted(object sender, EventArgs e)
        {
            ReinitializeAllDialogForms();
        }

        private void snMgr_Renamed(object sender, HexSimDomain.SpatialRenamedEventArgs e)
        {
            ReinitializeAllDialogForms();
        }
    }
}
