/*
 * A Windows Forms editor for one HexMapStreamInteraction event: it shows the event's settings in
 * controls and writes each user change straight back into that event. SetDataSource binds the
 * event and passes its hexmap and stream network spatial data to two selector controls, then
 * UpdateState copies the event's values into the controls and refreshes validation tooltips and
 * enabled states. InitState runs from OnLoad and hands the scenario to both selectors. The
 * handlers share _curEv, and most of them use it without a null check, so SetDataSource must run
 * before the user can interact with the control.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;

using System.Windows.Forms;
using System.ComponentModel;

using SpatialGraphics;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    public class HexMapStreamInteractionCtrl : HexSimEventCtrl
    {
        /// <summary>
        /// The event being edited. It is null until SetDataSource runs. UpdateState and the Toggle
        /// helpers check for null, but the event handlers do not.
        /// </summary>
        private HexMapStreamInteraction _curEv;

        public HexMapStreamInteractionCtrl()
        {
            InitializeComponent();

            // Don't enable at this time since there is no 'Reload' option at this time!
            _ckbUseAssociationsTable.Enabled = false;
        }

        public override void SetDataSource(object src, params object[] pars)
        {
            // The cast throws if src is any other type. The extra pars are not used.
            _curEv = (HexMapStreamInteraction)src;

            // Make sure the GUI can handle streams that have (non-population) spatial data.
            _sdsHexMap.SetDataSource(_curEv.HexMapSpatialData);
            _sdsStreamNetwork.SetDataSource(_curEv.StreamNetworkSpatialData);

            _cbxHexScoresMode.InitSelectionItems(typeof(HexMap.StreamInteractionMethod));

            _logParams.SetDataSource(_curEv);
            int numParams = ((ILogParameters)_curEv).LogParameters.Keys.Count;
            // The Output tab is removed when the event exposes no log parameters. Nothing in this
            // class adds it back, so it stays hidden even if a later SetDataSource call binds an
            // event that has parameters.
            if (numParams < 1)
            {
                _tabCtrl.TabPages.Remove(_tabLogData);
            }

            // Runs after the selectors have their data sources, so their own UpdateState calls see
            // the new event's spatial data.
            UpdateState();
        }
        public override void InitState()
        {
            _sdsHexMap.TheScenario = this.TheScenario;
            _sdsHexMap.AllowUnspecified = false;
            // This overrides the designer value of true, so neither selector offers a population
            // as input.
            _sdsHexMap.AllowPopulationAsInput = false;
            _sdsHexMap.InitState();

            _sdsStreamNetwork.TheScenario = this.TheScenario;
            _sdsStreamNetwork.AllowUnspecified = false;
            _sdsStreamNetwork.AllowPopulationAsInput = false;
            _sdsStreamNetwork.InitState();
            // Changing the stream network re-checks whether the Add New property button may be
            // enabled.
            _sdsStreamNetwork.Validated += new EventHandler(_sdsStreamNetwork_Validated);
        }
        public override void UpdateState()
        {
            // Returns without doing anything when no event is bound, such as when OnLoad runs
            // before SetDataSource.
            if (_curEv == null) { return; }

            _tbxDescribe.Text = this._curEv.Description;

            _ckbUseAssociationsTable.Checked = _curEv.UseAssociationsTable;
            UpdateAssociationTablesNameSelector(this._cbxAssociationsTableName, this._curEv.AssociationsTableName);
            // Runs after the checkbox is set, so the table selector and Import button follow the
            // event's UseAssociationsTable flag.
            ToggleAssociationsDependentCtrls();

            _sdsHexMap.UpdateState();
            _sdsStreamNetwork.UpdateState();
            UpdateStreamNetworkPropertySelector(_cbxStreamPropertyName, _curEv.StreamPropertyName);
            _vtt.SetValidation(_cbxStreamPropertyName, _curEv.ValidStreamPropertyName());
            // This and ToggleInteractionTypeDepenedentCtrls both set
            // _btnAddStreamProperty.Enabled. The later call wins, so after UpdateState the button
            // follows only the interaction direction.
            ToggleStreamDependentCtrls();

            // Checking either radio button unchecks the other and raises CheckedChanged. Those
            // handlers write the same direction back into the event.
            if (_curEv.IsHexToStream) { _rbnHexToStream.Checked = true; }
            else { _rbnStreamToHex.Checked = true; }

            _cbxHexScoresMode.SetSelection(_curEv.HexScoresMode);
            ToggleInteractionTypeDepenedentCtrls();

            _nbxSaveFrequency.Number = _curEv.SaveFrequency;
            // The tooltip is set from the event's own validation, not from the raw text in the
            // box.
            _vtt.SetValidation(_nbxSaveFrequency, _curEv.ValidSaveFrequency());

            _logParams.UpdateState();
        }
        public override MethodResult Reload()
        {
            return _curEv.Reload();
        }

        protected override void OnLoad(EventArgs e)
        {
            InitState();
            base.OnLoad(e);
        }

        /// <summary>
        /// Fills the selector with the property names of the chosen stream network series, followed
        /// by the scenario's persistent stream data names. With no event or scenario the list is
        /// empty, but selectedText is still passed to SetSelection.
        /// </summary>
        private void UpdateStreamNetworkPropertySelector(DropDownStringSelectorCtrl cbx, string selectedText)
        {
            List<string> items = new List<string>();

            if ((_curEv != null) && (_curEv.TheScenario != null))
            {
                StreamNetworksManager mgr = _curEv.TheScenario.WSMgr.SNMgr;
                items.AddRange(mgr.GetPropertyNames(_curEv.StreamNetworkSpatialData.SeriesName));
                items.AddRange(_curEv.TheScenario.GetPersistantStreamDataNames());
            }

            cbx.InitSelectionItems(items, true);
            cbx.SetSelection(selectedText, true);
        }
        /// <summary>
        /// Lists the associations table files that already exist in the current workspace, then
        /// selects selectedText.
        /// </summary>
        private void UpdateAssociationTablesNameSelector(DropDownStringSelectorCtrl cbx, string selectedText)
        {
            List<string> items = new List<string>();

            if ((_curEv != null) && (_curEv.TheScenario != null))
            {
                WorkspaceInfo wsi = _curEv.TheScenario.WSMgr.CurrentWorkspace;
                items.AddRange(wsi.ExistingAssociationsTableFileNames);
            }

            cbx.InitSelectionItems(items, true);
            cbx.SetSelection(selectedText, true);
        }

        private void ToggleStreamDependentCtrls()
        {
            bool ctrlEnabled = false;

            if (_curEv != null)
            {
                // Enabled only when the stream network is a valid spatial data source for the
                // scenario and the direction is hexmap to stream.
                ctrlEnabled = _curEv.StreamNetworkSpatialData.ValidSpatialDataSource(TheScenario, false) ? true : false;
                ctrlEnabled = ctrlEnabled && _curEv.IsHexToStream;
            }

            _btnAddStreamProperty.Enabled = ctrlEnabled;
        }
        private void ToggleAssociationsDependentCtrls()
        {
            // With no event bound, both associations controls are disabled.
            bool enabled = _curEv == null ? false : _curEv.UseAssociationsTable;

            _cbxAssociationsTableName.Enabled = enabled;
            _btnImport.Enabled = enabled;
        }
        private void ToggleInteractionTypeDepenedentCtrls()
        {
            bool enabled = _curEv == null ? false : _curEv.IsHexToStream;

            _cbxHexScoresMode.Enabled = enabled;
            _btnAddStreamProperty.Enabled = enabled;
        }

        #region Event Handlers
        /// <summary>
        /// Copies an associations table file into the workspace and makes it the event's table. For
        /// example, if the user picks a file named assoc.csv, that bare name is checked against the
        /// workspace. If it already exists, Cancel stops the import with nothing changed, and OK
        /// sets the overwrite flag. The full path goes to ImportAssociationsTable. On failure the
        /// result text is shown and the event keeps its old table name.
        /// </summary>
        private void _btnImport_Click(object sender, System.EventArgs e)
        {
            // Try to import
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Specify Associations Table To Import";
            openFileDialog.Multiselect = false;

            DialogResult res = openFileDialog.ShowDialog();
            if (res == DialogResult.OK)
            {
                string fileName = Path.GetFileName(openFileDialog.FileName);
                WorkspaceInfo wsi = _curEv.TheScenario.WSMgr.CurrentWorkspace;

                bool overWriteExistingFile = false;
                if (wsi.HasAssociationsTableFile(fileName))
                {
                    string msg = "An associations table file named \"" + fileName + "\" already exists in this workspace.\n" +
                                 "Click OK to replace the current file with the imported file,\n" +
                                 "or click Cancel to cancel the import operation.";

                    DialogResult answer = MessageBox.Show(msg, "Duplicate File", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                    // Only OK gets past this line, so the else branch always sets the flag to
                    // true.
                    if (answer != DialogResult.OK) { return; }
                    else { overWriteExistingFile = (answer == DialogResult.OK); }
                }

                MethodResult result = wsi.ImportAssociationsTable(openFileDialog.FileName, overWriteExistingFile);
                if (!result.Status)
                {
                    MessageBox.Show(result.Text, "Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The event is updated only after a successful import. The selector is then
                // rebuilt so the new file appears in the list and is selected.
                _curEv.AssociationsTableName = fileName;
                UpdateAssociationTablesNameSelector(_cbxAssociationsTableName, _curEv.AssociationsTableName);
                _vtt.SetValidation(_cbxAssociationsTableName, _curEv.ValidAssociationsTableName());
            }
        }
        private void _nbxSaveFrequency_Validated(object sender, EventArgs e)
        {
            // Negative numbers are rejected. The box is then rewritten from the event, so it
            // always shows the stored value. For example, if the stored value is 5 and the user
            // types -3, the box goes back to 5.
            if (_nbxSaveFrequency.Number >= 0)
                _curEv.SaveFrequency = _nbxSaveFrequency.Number;
            _nbxSaveFrequency.Number = _curEv.SaveFrequency;
            _vtt.SetValidation(_nbxSaveFrequency, _curEv.ValidSaveFrequency());
        }
        /// <summary>
        /// Asks for a new stream property name and uses IsValidNewPropertyName to validate it. On
        /// OK, the name is only passed to the selector as the text to select; no line here assigns
        /// it to the event.
        /// </summary>
        private void _btnAddStreamProperty_Click(object sender, System.EventArgs e)
        {
            StringChangerForm sch = new StringChangerForm();
            sch.Title = "Specify New Stream Property Name";
            sch.OldTextVisible = false;
            sch.ValidNewText = new StringChangerForm.NewTextValidator(this.IsValidNewPropertyName);
            sch.StartPosition = FormStartPosition.CenterParent;

            DialogResult res = sch.ShowDialog();
            if (res == DialogResult.OK)
            {
                Console.WriteLine("Selected New Name is: \"{0}\"", sch.NewText);
                UpdateStreamNetworkPropertySelector(_cbxStreamPropertyName, sch.NewText);
            }
        }
        /// <summary>
        /// The validation tooltip is switched on only when the control has non-empty validation
        /// text. Otherwise it stays inactive, so valid controls show nothing.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            string toolTip = this._vtt.GetToolTip(ctrl);
            if (toolTip != "")
            {
                _vtt.Active = true;
                _vtt.Show(toolTip, ctrl);
            }
        }
        private void validation_MouseLeave(object sender, EventArgs e)
        {
            // The tooltip is hidden only if it was shown, and it is always left inactive for the
            // next MouseEnter.
            Control ctrl = (Control)sender;
            if (_vtt.Active) { _vtt.Hide(ctrl); }
            _vtt.Active = false;
        }
        private void _ckbUseAssociationsTable_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is written first, so the table name is validated against the new flag
            // value.
            _curEv.UseAssociationsTable = _ckbUseAssociationsTable.Checked;
            MethodResult result = _curEv.ValidAssociationsTableName();
            _vtt.SetValidation(_cbxAssociationsTableName, result);
            ToggleAssociationsDependentCtrls();
        }
        private void _cbxAssociationsTableName_SelectedIndexChanged(object sender, EventArgs e)
        {
            _curEv.AssociationsTableName = _cbxAssociationsTableName.GetSelectionText();
            _vtt.SetValidation(_cbxAssociationsTableName, _curEv.ValidAssociationsTableName());
        }
        private void _rbnHexToStream_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio handlers read _rbnHexToStream.Checked, so they store the same value
            // whichever one fires. Changing the selection raises both.
            _curEv.IsHexToStream = _rbnHexToStream.Checked;
            ToggleInteractionTypeDepenedentCtrls();
            _vtt.SetValidation(_cbxStreamPropertyName, _curEv.ValidStreamPropertyName());
        }
        private void _rbnStreamToHex_CheckedChanged(object sender, EventArgs e)
        {
            // This reads the other radio button on purpose, which keeps the stored direction
            // consistent.
            _curEv.IsHexToStream = _rbnHexToStream.Checked;
            ToggleInteractionTypeDepenedentCtrls();
            _vtt.SetValidation(_cbxStreamPropertyName, _curEv.ValidStreamPropertyName());
        }
        private void _cbxHexScoreMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection value is cast straight to the enum. No validation is run on it
            // afterward.
            HexMap.StreamInteractionMethod v = (HexMap.StreamInteractionMethod)_cbxHexScoresMode.GetSelectionValue();
            _curEv.HexScoresMode = v;
        }
        private void _sdsStreamNetwork_Validated(object sender, EventArgs e)
        {
            ToggleStreamDependentCtrls();
        }
        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            // This runs on Validated, so the description is saved only when focus leaves the text
            // box.
            _curEv.Description = _tbxDescribe.Text;
        }
        private void _cbxStreamPropertyName_SelectedIndexChanged(object sender, EventArgs e)
        {
            _curEv.StreamPropertyName = _cbxStreamPropertyName.GetSelectionText();
            _vtt.SetValidation(_cbxStreamPropertyName, _curEv.ValidStreamPropertyName());
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The validator for the new property name dialog. It returns an Error result when no event
        /// is bound or the stream network is not valid. Otherwise the selected series decides, and
        /// its current property names are printed to the console first.
        /// </summary>
        private MethodResult IsValidNewPropertyName(string newNameText)
        {
            if (_curEv == null)
            {
                string msg = "FATAL: HexMapStreamInteraction reference is NULL!";
                return new MethodResult(MethodResult.FailLevel.Error, msg);
            }

            if (!_curEv.StreamNetworkSpatialData.ValidSpatialDataSource(TheScenario, false))
            {
                string msg = "FATAL: Cannot add property name to an invalid Stream Network!";
                return new MethodResult(MethodResult.FailLevel.Error, msg);
            }

            StreamNetworksManager mgr = _curEv.TheScenario.WSMgr.SNMgr;
            // The series is looked up by the name held in the event's stream network spatial data.
            // The check above has already confirmed that this data source is valid.
            StreamNetworkSeries series = mgr[_curEv.StreamNetworkSpatialData.SeriesName];

            Console.WriteLine("{0} Property Names:", series.Name);
            int i = 0;
            foreach (string propName in series.GetPropertyNames())
            {
                Console.WriteLine("{0} \"{1}\"", i++, propName);
            }

            return series.ValidNewPropertyName(newNameText);
        }
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// The container that owns _vtt. It is disposed together with the control.
        /// </summary>
        private IContainer components;

        private TabControl _tabCtrl;
        private TabPage _tabProps;
        private TableLayoutPanel _tlpMain;
        private Label _lblHexMap;
        private SpatialDataSourceCtrl _sdsHexMap;
        private Label _lblStreamNetwork;
        private Label _lblStreamPropetyName;
        private DropDownStringSelectorCtrl _cbxStreamPropertyName;
        private SpatialDataSourceCtrl _sdsStreamNetwork;
        private TabPage _tabLogData;
        private LogParametersCtrl _logParams;
        private TabPage _tabDescribe;
        private TextBox _tbxDescribe;
        private ValidationToolTip _vtt;
        private CheckBox _ckbUseAssociationsTable;
        private Button _btnAddStreamProperty;
        private Button _btnImport;
        private TableLayoutPanel _tlpInteractionType;
        private Label _lblInteractionType;
        private RadioButton _rbnHexToStream;
        private RadioButton _rbnStreamToHex;
        private DropDownEnumSelectorCtrl _cbxHexScoresMode;
        private DropDownStringSelectorCtrl _cbxAssociationsTableName;
        private Label _lblSaveFrequency;
        private NumIntBox _nbxSaveFrequency;
        private Label _lblSaveFrequenceyPostfix;

        /// <summary>
        /// Disposes the components container only when called from Dispose rather than from a
        /// finalizer, then lets the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a Properties tab holding a nine-row main table with the interaction
        /// and save-frequency controls in a nested table, an Output tab for log parameters, and a
        /// Description tab. The selectors' AllowPopulationAsInput values set here are replaced by
        /// InitState.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this._lblHexMap = new System.Windows.Forms.Label();
            this._sdsHexMap = new SpatialDataSourceCtrl();
            this._lblStreamNetwork = new System.Windows.Forms.Label();
            this._lblStreamPropetyName = new System.Windows.Forms.Label();
            this._cbxStreamPropertyName = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._sdsStreamNetwork = new SpatialDataSourceCtrl();
            this._ckbUseAssociationsTable = new System.Windows.Forms.CheckBox();
            this._btnAddStreamProperty = new System.Windows.Forms.Button();
            this._btnImport = new System.Windows.Forms.Button();
            this._tlpInteractionType = new System.Windows.Forms.TableLayoutPanel();
            this._lblInteractionType = new System.Windows.Forms.Label();
            this._rbnHexToStream = new System.Windows.Forms.RadioButton();
            this._rbnStreamToHex = new System.Windows.Forms.RadioButton();
            this._cbxHexScoresMode = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._cbxAssociationsTableName = new HexSimGUIUtils.DropDownStringSelectorCtrl();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._logParams = new LogParametersCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._vtt = new ValidationToolTip(this.components);
            this._lblSaveFrequency = new System.Windows.Forms.Label();
            this._nbxSaveFrequency = new HexSimGUIUtils.NumIntBox();
            this._lblSaveFrequenceyPostfix = new System.Windows.Forms.Label();
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlpMain.SuspendLayout();
            this._tlpInteractionType.SuspendLayout();
            this._tabLogData.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabLogData);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(400, 400);
            this._tabCtrl.TabIndex = 2;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlpMain);
            this._tabProps.Location = new System.Drawing.Point(4, 22);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(392, 374);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpMain
            // 
            this._tlpMain.ColumnCount = 3;
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpMain.Controls.Add(this._lblHexMap, 0, 0);
            this._tlpMain.Controls.Add(this._sdsHexMap, 1, 0);
            this._tlpMain.Controls.Add(this._lblStreamNetwork, 0, 2);
            this._tlpMain.Controls.Add(this._lblStreamPropetyName, 0, 3);
            this._tlpMain.Controls.Add(this._cbxStreamPropertyName, 1, 3);
            this._tlpMain.Controls.Add(this._sdsStreamNetwork, 1, 2);
            this._tlpMain.Controls.Add(this._ckbUseAssociationsTable, 0, 5);
            this._tlpMain.Controls.Add(this._btnAddStreamProperty, 2, 3);
            this._tlpMain.Controls.Add(this._btnImport, 2, 6);
            this._tlpMain.Controls.Add(this._tlpInteractionType, 0, 8);
            this._tlpMain.Controls.Add(this._cbxAssociationsTableName, 0, 6);
            this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpMain.Location = new System.Drawing.Point(3, 3);
            this._tlpMain.Name = "_tlpMain";
            this._tlpMain.RowCount = 9;
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.Size = new System.Drawing.Size(386, 368);
            this._tlpMain.TabIndex = 0;
            // 
            // _lblHexMap
            // 
            this._lblHexMap.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblHexMap.AutoSize = true;
            this._lblHexMap.Location = new System.Drawing.Point(3, 8);
            this._lblHexMap.Name = "_lblHexMap";
            this._lblHexMap.Size = new System.Drawing.Size(47, 13);
            this._lblHexMap.TabIndex = 9;
            this._lblHexMap.Text = "Hexmap";
            this._lblHexMap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _sdsHexMap
            // 
            this._sdsHexMap.AllowPopulationAsInput = true;
            this._sdsHexMap.AllowUnspecified = false;
            this._sdsHexMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpMain.SetColumnSpan(this._sdsHexMap, 2);
            this._sdsHexMap.EmptyStringText = ">>> None Selected <<<";
            this._sdsHexMap.Location = new System.Drawing.Point(92, 3);
            this._sdsHexMap.Margin = new System.Windows.Forms.Padding(3, 3, 4, 3);
            this._sdsHexMap.Name = "_sdsHexMap";
            this._sdsHexMap.Size = new System.Drawing.Size(290, 23);
            this._sdsHexMap.TabIndex = 2;
            this._sdsHexMap.TheScenario = null;
            // 
            // _lblStreamNetwork
            // 
            this._lblStreamNetwork.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStreamNetwork.AutoSize = true;
            this._lblStreamNetwork.Location = new System.Drawing.Point(3, 40);
            this._lblStreamNetwork.Name = "_lblStreamNetwork";
            this._lblStreamNetwork.Size = new System.Drawing.Size(83, 13);
            this._lblStreamNetwork.TabIndex = 10;
            this._lblStreamNetwork.Text = "Stream Network";
            this._lblStreamNetwork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblStreamPropetyName
            // 
            this._lblStreamPropetyName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStreamPropetyName.AutoSize = true;
            this._lblStreamPropetyName.Location = new System.Drawing.Point(3, 68);
            this._lblStreamPropetyName.Name = "_lblStreamPropetyName";
            this._lblStreamPropetyName.Size = new System.Drawing.Size(82, 13);
            this._lblStreamPropetyName.TabIndex = 11;
            this._lblStreamPropetyName.Text = "Stream Property";
            this._lblStreamPropetyName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxStreamPropertyName
            // 
            this._cbxStreamPropertyName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxStreamPropertyName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxStreamPropertyName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxStreamPropertyName.EmptyStringText = ">>> None Selected <<<";
            this._cbxStreamPropertyName.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxStreamPropertyName.FormattingEnabled = true;
            this._cbxStreamPropertyName.Location = new System.Drawing.Point(92, 64);
            this._cbxStreamPropertyName.Margin = new System.Windows.Forms.Padding(3, 3, 4, 3);
            this._cbxStreamPropertyName.Name = "_cbxStreamPropertyName";
            this._cbxStreamPropertyName.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxStreamPropertyName.Size = new System.Drawing.Size(204, 21);
            this._cbxStreamPropertyName.TabIndex = 4;
            this._cbxStreamPropertyName.SelectedIndexChanged += new System.EventHandler(this._cbxStreamPropertyName_SelectedIndexChanged);
            this._cbxStreamPropertyName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxStreamPropertyName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _sdsStreamNetwork
            // 
            this._sdsStreamNetwork.AllowPopulationAsInput = true;
            this._sdsStreamNetwork.AllowUnspecified = false;
            this._sdsStreamNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpMain.SetColumnSpan(this._sdsStreamNetwork, 2);
            this._sdsStreamNetwork.EmptyStringText = ">>> None Selected <<<";
            this._sdsStreamNetwork.Location = new System.Drawing.Point(92, 36);
            this._sdsStreamNetwork.Margin = new System.Windows.Forms.Padding(3, 3, 4, 3);
            this._sdsStreamNetwork.Name = "_sdsStreamNetwork";
            this._sdsStreamNetwork.Size = new System.Drawing.Size(290, 21);
            this._sdsStreamNetwork.TabIndex = 3;
            this._sdsStreamNetwork.TheScenario = null;
            // 
            // _ckbUseAssociationsTable
            // 
            this._ckbUseAssociationsTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._ckbUseAssociationsTable.AutoSize = true;
            this._tlpMain.SetColumnSpan(this._ckbUseAssociationsTable, 2);
            this._ckbUseAssociationsTable.Location = new System.Drawing.Point(3, 104);
            this._ckbUseAssociationsTable.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._ckbUseAssociationsTable.Name = "_ckbUseAssociationsTable";
            this._ckbUseAssociationsTable.Size = new System.Drawing.Size(137, 17);
            this._ckbUseAssociationsTable.TabIndex = 13;
            this._ckbUseAssociationsTable.Text = "Use Associations Table";
            this._ckbUseAssociationsTable.UseVisualStyleBackColor = true;
            this._ckbUseAssociationsTable.CheckedChanged += new System.EventHandler(this._ckbUseAssociationsTable_CheckedChanged);
            this._ckbUseAssociationsTable.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._ckbUseAssociationsTable.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _btnAddStreamProperty
            // 
            this._btnAddStreamProperty.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnAddStreamProperty.AutoSize = true;
            this._btnAddStreamProperty.Location = new System.Drawing.Point(303, 63);
            this._btnAddStreamProperty.Name = "_btnAddStreamProperty";
            this._btnAddStreamProperty.Size = new System.Drawing.Size(80, 23);
            this._btnAddStreamProperty.TabIndex = 12;
            this._btnAddStreamProperty.Text = "Add New";
            this._btnAddStreamProperty.UseVisualStyleBackColor = true;
            this._btnAddStreamProperty.Click += new System.EventHandler(this._btnAddStreamProperty_Click);
            // 
            // _btnImport
            // 
            this._btnImport.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnImport.Location = new System.Drawing.Point(303, 124);
            this._btnImport.Name = "_btnImport";
            this._btnImport.Size = new System.Drawing.Size(80, 23);
            this._btnImport.TabIndex = 15;
            this._btnImport.Text = "Import";
            this._btnImport.UseVisualStyleBackColor = true;
            this._btnImport.Click += new System.EventHandler(this._btnImport_Click);
            // 
            // _tlpInteractionType
            // 
            this._tlpInteractionType.ColumnCount = 3;
            this._tlpMain.SetColumnSpan(this._tlpInteractionType, 3);
            this._tlpInteractionType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpInteractionType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpInteractionType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpInteractionType.Controls.Add(this._lblInteractionType, 0, 0);
            this._tlpInteractionType.Controls.Add(this._rbnHexToStream, 0, 1);
            this._tlpInteractionType.Controls.Add(this._rbnStreamToHex, 0, 2);
            this._tlpInteractionType.Controls.Add(this._cbxHexScoresMode, 1, 1);
            this._tlpInteractionType.Controls.Add(this._lblSaveFrequency, 0, 4);
            this._tlpInteractionType.Controls.Add(this._nbxSaveFrequency, 1, 4);
            this._tlpInteractionType.Controls.Add(this._lblSaveFrequenceyPostfix, 2, 4);
            this._tlpInteractionType.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpInteractionType.Location = new System.Drawing.Point(0, 162);
            this._tlpInteractionType.Margin = new System.Windows.Forms.Padding(0);
            this._tlpInteractionType.Name = "_tlpInteractionType";
            this._tlpInteractionType.RowCount = 6;
            this._tlpInteractionType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpInteractionType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpInteractionType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpInteractionType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpInteractionType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._tlpInteractionType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpInteractionType.Size = new System.Drawing.Size(386, 206);
            this._tlpInteractionType.TabIndex = 16;
            // 
            // _lblInteractionType
            // 
            this._lblInteractionType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblInteractionType.AutoSize = true;
            this._lblInteractionType.Location = new System.Drawing.Point(3, 0);
            this._lblInteractionType.Name = "_lblInteractionType";
            this._lblInteractionType.Size = new System.Drawing.Size(81, 13);
            this._lblInteractionType.TabIndex = 0;
            this._lblInteractionType.Text = "InteractionType";
            // 
            // _rbnHexToStream
            // 
            this._rbnHexToStream.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._rbnHexToStream.AutoSize = true;
            this._rbnHexToStream.Location = new System.Drawing.Point(3, 18);
            this._rbnHexToStream.Name = "_rbnHexToStream";
            this._rbnHexToStream.Size = new System.Drawing.Size(113, 17);
            this._rbnHexToStream.TabIndex = 1;
            this._rbnHexToStream.TabStop = true;
            this._rbnHexToStream.Text = "Hexmap to Stream";
            this._rbnHexToStream.UseVisualStyleBackColor = true;
            this._rbnHexToStream.CheckedChanged += new System.EventHandler(this._rbnHexToStream_CheckedChanged);
            // 
            // _rbnStreamToHex
            // 
            this._rbnStreamToHex.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._rbnStreamToHex.AutoSize = true;
            this._rbnStreamToHex.Location = new System.Drawing.Point(3, 43);
            this._rbnStreamToHex.Name = "_rbnStreamToHex";
            this._rbnStreamToHex.Size = new System.Drawing.Size(113, 17);
            this._rbnStreamToHex.TabIndex = 2;
            this._rbnStreamToHex.TabStop = true;
            this._rbnStreamToHex.Text = "Stream to Hexmap";
            this._rbnStreamToHex.UseVisualStyleBackColor = true;
            this._rbnStreamToHex.CheckedChanged += new System.EventHandler(this._rbnStreamToHex_CheckedChanged);
            // 
            // _cbxHexScoresMode
            // 
            this._tlpInteractionType.SetColumnSpan(this._cbxHexScoresMode, 2);
            this._cbxHexScoresMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxHexScoresMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxHexScoresMode.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxHexScoresMode.FormattingEnabled = true;
            this._cbxHexScoresMode.Location = new System.Drawing.Point(122, 16);
            this._cbxHexScoresMode.Name = "_cbxHexScoresMode";
            this._cbxHexScoresMode.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxHexScoresMode.Size = new System.Drawing.Size(121, 21);
            this._cbxHexScoresMode.TabIndex = 3;
            this._cbxHexScoresMode.SelectedIndexChanged += new System.EventHandler(this._cbxHexScoreMode_SelectedIndexChanged);
            this._cbxHexScoresMode.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxHexScoresMode.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _cbxAssociationsTableName
            // 
            this._cbxAssociationsTableName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tlpMain.SetColumnSpan(this._cbxAssociationsTableName, 2);
            this._cbxAssociationsTableName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxAssociationsTableName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxAssociationsTableName.EmptyStringText = ">>> None Selected <<<";
            this._cbxAssociationsTableName.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxAssociationsTableName.FormattingEnabled = true;
            this._cbxAssociationsTableName.Location = new System.Drawing.Point(3, 125);
            this._cbxAssociationsTableName.Name = "_cbxAssociationsTableName";
            this._cbxAssociationsTableName.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxAssociationsTableName.Size = new System.Drawing.Size(294, 21);
            this._cbxAssociationsTableName.TabIndex = 17;
            this._cbxAssociationsTableName.SelectedIndexChanged += new System.EventHandler(this._cbxAssociationsTableName_SelectedIndexChanged);
            this._cbxAssociationsTableName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxAssociationsTableName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 22);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(392, 374);
            this._tabLogData.TabIndex = 2;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(386, 368);
            this._logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 22);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(392, 374);
            this._tabDescribe.TabIndex = 1;
            this._tabDescribe.Text = "Description";
            this._tabDescribe.UseVisualStyleBackColor = true;
            // 
            // _tbxDescribe
            // 
            this._tbxDescribe.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbxDescribe.Location = new System.Drawing.Point(3, 3);
            this._tbxDescribe.Multiline = true;
            this._tbxDescribe.Name = "_tbxDescribe";
            this._tbxDescribe.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._tbxDescribe.Size = new System.Drawing.Size(386, 368);
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
            // 
            // _vtt
            // 
            this._vtt.Active = false;
            this._vtt.AutomaticDelay = 200;
            this._vtt.AutoPopDelay = 2000;
            this._vtt.InitialDelay = 200;
            this._vtt.ReshowDelay = 40;
            this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            this._vtt.ToolTipTitle = "Invalid Data";
            // 
            // _lblSaveFrequency
            // 
            this._lblSaveFrequency.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblSaveFrequency.AutoSize = true;
            this._lblSaveFrequency.Location = new System.Drawing.Point(55, 83);
            this._lblSaveFrequency.Name = "_lblSaveFrequency";
            this._lblSaveFrequency.Size = new System.Drawing.Size(61, 13);
            this._lblSaveFrequency.TabIndex = 13;
            this._lblSaveFrequency.Text = "Save every";
            this._lblSaveFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _nbxSaveFrequency
            // 
            this._nbxSaveFrequency.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._nbxSaveFrequency.Location = new System.Drawing.Point(122, 80);
            this._nbxSaveFrequency.Name = "_nbxSaveFrequency";
            this._nbxSaveFrequency.Number = 0;
            this._nbxSaveFrequency.Size = new System.Drawing.Size(60, 20);
            this._nbxSaveFrequency.TabIndex = 14;
            this._nbxSaveFrequency.Text = "0";
            this._nbxSaveFrequency.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxSaveFrequency.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxSaveFrequency.Validated += new System.EventHandler(this._nbxSaveFrequency_Validated);
            // 
            // _lblSaveFrequenceyPostfix
            // 
            this._lblSaveFrequenceyPostfix.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblSaveFrequenceyPostfix.AutoSize = true;
            this._lblSaveFrequenceyPostfix.Location = new System.Drawing.Point(188, 83);
            this._lblSaveFrequenceyPostfix.Name = "_lblSaveFrequenceyPostfix";
            this._lblSaveFrequenceyPostfix.Size = new System.Drawing.Size(148, 13);
            this._lblSaveFrequenceyPostfix.TabIndex = 15;
            this._lblSaveFrequenceyPostfix.Text = "time steps (zero = never save)";
            this._lblSaveFrequenceyPostfix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HexMapStreamInteractionCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tabCtrl);
            this.Name = "HexMapStreamInteractionCtrl";
            this.Size = new System.Drawing.Size(400, 400);
            this._tabCtrl.ResumeLayout(false);
            this._tabProps.ResumeLayout(false);
            this._tlpMain.ResumeLayout(false);
            this._tlpMain.PerformLayout();
            this._tlpInteractionType.ResumeLayout(false);
            this._tlpInteractionType.PerformLayout();
            this._tabLogData.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
