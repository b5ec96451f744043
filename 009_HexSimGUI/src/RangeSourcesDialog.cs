/*
 * Lets the user pick range-data sources for a copy in either direction. Copying into an object
 * takes one source; copying the object's range out takes several. A caller names the object with
 * SetForObject, fills the list with AddRangeSources, chooses the direction with CopyToSelection,
 * and reads GetSelectedSourceItems after OK. List rows and _sources share indices, which is how
 * selected rows map back to objects. OK stays disabled until a row is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Lists the events whose range data can be copied, by qualified name. When copying from a
    /// source one item is picked; when copying to the selection several may be.
    /// </summary>
    public class RangeSourcesDialog : Form
    {
        private Label _lblPrompt;
        private ListBox _lbxSources;
        private FlowLayoutPanel _flpButtons;
        private Button _btnOK;
        private Button _btnCancel;

        /// <summary>
        /// Row i of the list box shows _sources[i], so sources are added only through
        /// AddRangeSources to keep both in step.
        /// </summary>
        private List<object> _sources;
        private string _objectDescription;
        private bool _copyToSelection;

        /// <summary>
        /// True when the object's range is copied into every selected source; false when one
        /// source is copied into the object.
        /// </summary>
        public bool CopyToSelection
        {
            get { return _copyToSelection; }
            set
            {
                _copyToSelection = value;
                // MultiExtended allows Shift and Ctrl selection of many targets, while One limits
                // a copy into the object to a single source.
                _lbxSources.SelectionMode = _copyToSelection ? SelectionMode.MultiExtended : SelectionMode.One;
                UpdatePrompt();
            }
        }

        /// <summary>
        /// The sources come from the events manager through AddRangeSources.
        /// </summary>
        public RangeSourcesDialog(EventsMgr evMgr)
        {
            _sources = new List<object>();
            _objectDescription = "";
            InitializeComponent();
            UpdatePrompt();
            UpdateOKState();
        }

        private void InitializeComponent()
        {
            this._lblPrompt = new Label();
            this._lbxSources = new ListBox();
            this._flpButtons = new FlowLayoutPanel();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this._flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblPrompt
            // 
            this._lblPrompt.Dock = DockStyle.Top;
            this._lblPrompt.Name = "_lblPrompt";
            this._lblPrompt.Padding = new Padding(3);
            this._lblPrompt.Size = new System.Drawing.Size(360, 36);
            // 
            // _lbxSources
            // 
            this._lbxSources.Dock = DockStyle.Fill;
            this._lbxSources.IntegralHeight = false;
            this._lbxSources.Name = "_lbxSources";
            this._lbxSources.TabIndex = 0;
            this._lbxSources.SelectedIndexChanged += new EventHandler(this._lbxSources_SelectedIndexChanged);
            // 
            // _flpButtons
            // 
            this._flpButtons.AutoSize = true;
            this._flpButtons.Controls.Add(this._btnCancel);
            this._flpButtons.Controls.Add(this._btnOK);
            this._flpButtons.Dock = DockStyle.Bottom;
            this._flpButtons.FlowDirection = FlowDirection.RightToLeft;
            this._flpButtons.Name = "_flpButtons";
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Name = "_btnOK";
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            // 
            // RangeSourcesDialog
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 260);
            this.Controls.Add(this._lbxSources);
            this.Controls.Add(this._lblPrompt);
            this.Controls.Add(this._flpButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RangeSourcesDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Range Data Sources";
            this._flpButtons.ResumeLayout(false);
            this._flpButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Names the object whose range data is copied, for example "Population Elk".
        /// </summary>
        public void SetForObject(Type objectType, string name)
        {
            _objectDescription = string.Format("{0} \"{1}\"", AttributeUtils.GetDescription(objectType), name);
            UpdatePrompt();
        }

        public void AddRangeSources(List<object> sources)
        {
            foreach (object source in sources)
            {
                _sources.Add(source);
                HexSimEvent ev = source as HexSimEvent;
                // An event is shown by its qualified name; any other source falls back to
                // ToString.
                _lbxSources.Items.Add(ev != null ? ev.QualifiedName : source.ToString());
            }
            UpdateOKState();
        }

        public IRangeCopiable[] GetSelectedSourceItems()
        {
            List<IRangeCopiable> selected = new List<IRangeCopiable>();
            // Each selected object is cast to IRangeCopiable, so every source passed in must
            // implement it or the cast throws.
            foreach (int index in _lbxSources.SelectedIndices)
                selected.Add((IRangeCopiable)_sources[index]);
            return selected.ToArray();
        }

        private void UpdatePrompt()
        {
            _lblPrompt.Text = _copyToSelection
                ? string.Format("Copy the range data of {0} to the selected events:", _objectDescription)
                : string.Format("Copy range data to {0} from the selected event:", _objectDescription);
        }

        private void UpdateOKState()
        {
            // This also runs after sources are added, when the list may be filled but still has no
            // selection, so OK stays off.
            _btnOK.Enabled = _lbxSources.SelectedIndices.Count > 0;
        }

        private void _lbxSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateOKState();
        }
    }
}
