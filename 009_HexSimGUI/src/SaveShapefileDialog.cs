/*
 * Collects a destination shapefile path and two numeric offsets, which the caller reads back
 * through the properties after the dialog closes. The OK button is enabled only while the path
 * text is not blank. Each edit of the path box re-runs that check, including an edit made when the
 * Browse picker fills the box. InitialDirectory is used only to seed the picker, and only when it
 * names a directory that exists.
 */
using System;
using System.IO;
using System.Windows.Forms;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Asks for the shapefile to write and the x and y offsets of the grid's origin.
    /// </summary>
    public class SaveShapefileDialog : Form
    {
        private TableLayoutPanel _tlp;
        private Label _lblFile;
        private TextBox _tbxFile;
        private Button _btnBrowse;
        private Label _lblXoffset;
        private NumDoubleBox _nbxXoffset;
        private Label _lblYoffset;
        private NumDoubleBox _nbxYoffset;
        private FlowLayoutPanel _flpButtons;
        private Button _btnOK;
        private Button _btnCancel;

        /// <summary>
        /// Set by the constructor and by the caller; read only by the Browse picker.
        /// </summary>
        private string _initialDirectory;

        public string InitialDirectory
        {
            get { return _initialDirectory; }
            set { _initialDirectory = value; }
        }

        public double Xoffset
        {
            get { return _nbxXoffset.Number; }
        }

        public double Yoffset
        {
            get { return _nbxYoffset.Number; }
        }

        /// <summary>
        /// Returns the text untrimmed, so a path with surrounding spaces passes the OK check with
        /// those spaces still in it.
        /// </summary>
        public string DestinationFullName
        {
            get { return _tbxFile.Text; }
        }

        public SaveShapefileDialog()
        {
            _initialDirectory = "";
            // Must run before the two offsets are set, because the number boxes are created here.
            InitializeComponent();
            _nbxXoffset.Number = 0;
            _nbxYoffset.Number = 0;
            // Setting up the text box does not raise TextChanged, so this explicit call is what
            // starts the dialog with OK disabled.
            UpdateOKState();
        }

        private void InitializeComponent()
        {
            this._tlp = new TableLayoutPanel();
            this._lblFile = new Label();
            this._tbxFile = new TextBox();
            this._btnBrowse = new Button();
            this._lblXoffset = new Label();
            this._nbxXoffset = new NumDoubleBox();
            this._lblYoffset = new Label();
            this._nbxYoffset = new NumDoubleBox();
            this._flpButtons = new FlowLayoutPanel();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this._tlp.SuspendLayout();
            this._flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this._tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this._tlp.Controls.Add(this._lblFile, 0, 0);
            this._tlp.Controls.Add(this._tbxFile, 1, 0);
            this._tlp.Controls.Add(this._btnBrowse, 2, 0);
            this._tlp.Controls.Add(this._lblXoffset, 0, 1);
            this._tlp.Controls.Add(this._nbxXoffset, 1, 1);
            this._tlp.Controls.Add(this._lblYoffset, 0, 2);
            this._tlp.Controls.Add(this._nbxYoffset, 1, 2);
            this._tlp.Controls.Add(this._flpButtons, 0, 3);
            this._tlp.SetColumnSpan(this._flpButtons, 3);
            this._tlp.Dock = DockStyle.Fill;
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 4;
            // 
            // _lblFile
            // 
            this._lblFile.Anchor = AnchorStyles.Left;
            this._lblFile.AutoSize = true;
            this._lblFile.Name = "_lblFile";
            this._lblFile.Text = "Shapefile";
            // 
            // _tbxFile
            // 
            this._tbxFile.Dock = DockStyle.Fill;
            this._tbxFile.Name = "_tbxFile";
            this._tbxFile.TabIndex = 0;
            this._tbxFile.TextChanged += new EventHandler(this._tbxFile_TextChanged);
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.TabIndex = 1;
            this._btnBrowse.Text = "Browse...";
            this._btnBrowse.Click += new EventHandler(this._btnBrowse_Click);
            // 
            // _lblXoffset
            // 
            this._lblXoffset.Anchor = AnchorStyles.Left;
            this._lblXoffset.AutoSize = true;
            this._lblXoffset.Name = "_lblXoffset";
            this._lblXoffset.Text = "X Offset";
            // 
            // _nbxXoffset
            // 
            this._nbxXoffset.Anchor = AnchorStyles.Left;
            this._nbxXoffset.Name = "_nbxXoffset";
            this._nbxXoffset.TabIndex = 2;
            // 
            // _lblYoffset
            // 
            this._lblYoffset.Anchor = AnchorStyles.Left;
            this._lblYoffset.AutoSize = true;
            this._lblYoffset.Name = "_lblYoffset";
            this._lblYoffset.Text = "Y Offset";
            // 
            // _nbxYoffset
            // 
            this._nbxYoffset.Anchor = AnchorStyles.Left;
            this._nbxYoffset.Name = "_nbxYoffset";
            this._nbxYoffset.TabIndex = 3;
            // 
            // _flpButtons
            // 
            this._flpButtons.AutoSize = true;
            this._flpButtons.Controls.Add(this._btnCancel);
            this._flpButtons.Controls.Add(this._btnOK);
            this._flpButtons.Dock = DockStyle.Fill;
            this._flpButtons.FlowDirection = FlowDirection.RightToLeft;
            this._flpButtons.Name = "_flpButtons";
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Name = "_btnOK";
            this._btnOK.TabIndex = 4;
            this._btnOK.Text = "OK";
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = "Cancel";
            // 
            // SaveShapefileDialog
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 120);
            this.Controls.Add(this._tlp);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveShapefileDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Save to ArcInfo Shapefile";
            this._flpButtons.ResumeLayout(false);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Text made only of whitespace counts as empty.
        /// </summary>
        private void UpdateOKState()
        {
            // OK needs a file name.
            _btnOK.Enabled = _tbxFile.Text.Trim() != "";
        }

        private void _tbxFile_TextChanged(object sender, EventArgs e)
        {
            UpdateOKState();
        }

        private void _btnBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            // When the directory is missing, the picker keeps its own default folder.
            if (Directory.Exists(_initialDirectory))
                sfd.InitialDirectory = _initialDirectory;
            sfd.Title = "Specify Shapefile Name";
            sfd.Filter = "Shapefiles (*.shp)|*.shp";
            sfd.DefaultExt = "shp";
            // A cancelled picker leaves the box unchanged; assigning Text raises TextChanged,
            // which re-enables OK.
            if (sfd.ShowDialog(this) == DialogResult.OK)
                _tbxFile.Text = sfd.FileName;
        }
    }
}
