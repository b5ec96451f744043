/*
 * Turns a binary .hxn hexmap into a text table, with both paths picked through file dialogs. Run
 * first checks that both paths are filled in and that the source exists. WriteAsciiFile then reads
 * the header, works out the hexagon count from the grid, reads that many scores and writes them
 * out. Any exception becomes a failed MethodResult, and every failure is shown in one message box.
 * On success the OutputString callback reports the written file, so it must be set before Run is
 * clicked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// The HexMaps tab of the toolkit: writes the scores of a .hxn file as an ASCII table, one
    /// "hexagon id, score" line per hexagon under a "Hex_ID, Score" header (the layout the
    /// spatial data viewer's Save CSV writes), so that hexagon ids can be matched to graph nodes.
    /// </summary>
    public class HxnAsciiFileCtrl : UserControl
    {
        private TableLayoutPanel _tlp;
        private Label _lblHxnFullName;
        private TextBox _tbxHxnFullName;
        private Button _btnHxnBrowse;
        private Label _lblAsciiFullName;
        private TextBox _tbxAsciiFullName;
        private Button _btnAsciiBrowse;
        private Button _btnRun;

        /// <summary>
        /// Starts empty, so the dialogs open at their default folder until InitialDirectory is set.
        /// </summary>
        private string _dlgInitialDirectory;
        /// <summary>
        /// Called by _btnRun_Click only after a successful write.
        /// </summary>
        private CATDialog.OutputStringCallback _outputString;

        public HxnAsciiFileCtrl()
        {
            _dlgInitialDirectory = "";
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._tlp = new TableLayoutPanel();
            this._lblHxnFullName = new Label();
            this._tbxHxnFullName = new TextBox();
            this._btnHxnBrowse = new Button();
            this._lblAsciiFullName = new Label();
            this._tbxAsciiFullName = new TextBox();
            this._btnAsciiBrowse = new Button();
            this._btnRun = new Button();
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new ColumnStyle());
            this._tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new ColumnStyle());
            this._tlp.Controls.Add(this._lblHxnFullName, 0, 0);
            this._tlp.Controls.Add(this._tbxHxnFullName, 1, 0);
            this._tlp.Controls.Add(this._btnHxnBrowse, 2, 0);
            this._tlp.Controls.Add(this._lblAsciiFullName, 0, 1);
            this._tlp.Controls.Add(this._tbxAsciiFullName, 1, 1);
            this._tlp.Controls.Add(this._btnAsciiBrowse, 2, 1);
            this._tlp.Controls.Add(this._btnRun, 0, 3);
            this._tlp.Dock = DockStyle.Fill;
            this._tlp.Margin = new Padding(0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 4;
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.TabIndex = 0;
            // 
            // _lblHxnFullName
            // 
            this._lblHxnFullName.Anchor = AnchorStyles.Left;
            this._lblHxnFullName.AutoSize = true;
            this._lblHxnFullName.Name = "_lblHxnFullName";
            this._lblHxnFullName.Text = "HexMap File";
            // 
            // _tbxHxnFullName
            // 
            this._tbxHxnFullName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._tbxHxnFullName.Name = "_tbxHxnFullName";
            this._tbxHxnFullName.ReadOnly = true;
            this._tbxHxnFullName.TabStop = false;
            // 
            // _btnHxnBrowse
            // 
            this._btnHxnBrowse.Name = "_btnHxnBrowse";
            this._btnHxnBrowse.Size = new Size(75, 23);
            this._btnHxnBrowse.TabIndex = 1;
            this._btnHxnBrowse.Text = "Browse";
            this._btnHxnBrowse.Click += new EventHandler(this._btnHxnBrowse_Click);
            // 
            // _lblAsciiFullName
            // 
            this._lblAsciiFullName.Anchor = AnchorStyles.Left;
            this._lblAsciiFullName.AutoSize = true;
            this._lblAsciiFullName.Name = "_lblAsciiFullName";
            this._lblAsciiFullName.Text = "Output File";
            // 
            // _tbxAsciiFullName
            // 
            this._tbxAsciiFullName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._tbxAsciiFullName.Name = "_tbxAsciiFullName";
            this._tbxAsciiFullName.ReadOnly = true;
            this._tbxAsciiFullName.TabStop = false;
            // 
            // _btnAsciiBrowse
            // 
            this._btnAsciiBrowse.Name = "_btnAsciiBrowse";
            this._btnAsciiBrowse.Size = new Size(75, 23);
            this._btnAsciiBrowse.TabIndex = 2;
            this._btnAsciiBrowse.Text = "Browse";
            this._btnAsciiBrowse.Click += new EventHandler(this._btnAsciiBrowse_Click);
            // 
            // _btnRun
            // 
            this._btnRun.Anchor = AnchorStyles.Top;
            this._tlp.SetColumnSpan(this._btnRun, 3);
            this._btnRun.Name = "_btnRun";
            this._btnRun.Size = new Size(75, 23);
            this._btnRun.TabIndex = 3;
            this._btnRun.Text = "Run";
            this._btnRun.Click += new EventHandler(this._btnRun_Click);
            // 
            // HxnAsciiFileCtrl
            // 
            this.Controls.Add(this._tlp);
            this.Name = "HxnAsciiFileCtrl";
            this.Size = new Size(424, 396);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);
        }

        public CATDialog.OutputStringCallback OutputString
        {
            set { _outputString = value; }
        }

        /// <summary>
        /// Where the file dialogs open; an empty or missing folder leaves them at their default.
        /// </summary>
        public string InitialDirectory
        {
            set { _dlgInitialDirectory = value; }
        }

        /// <summary>
        /// The checks stop at the first failure, so only one message is shown at a time; the output
        /// path is not checked for existence because StreamWriter creates or overwrites it.
        /// </summary>
        private MethodResult ValidToRun()
        {
            MethodResult mr = new MethodResult(true);

            if (_tbxHxnFullName.Text == "")
                mr.SetStatus(MethodResult.FailLevel.Error, "Must specify a HexMap File.");
            else if (!File.Exists(_tbxHxnFullName.Text))
                mr.SetStatus(MethodResult.FailLevel.Error, string.Format("HexMap File \"{0}\" does not exist.", _tbxHxnFullName.Text));
            else if (_tbxAsciiFullName.Text == "")
                mr.SetStatus(MethodResult.FailLevel.Error, "Must specify an Output File.");

            return mr;
        }

        // Reads the map's header and scores, then writes one line per hexagon, ids from 1.
        private MethodResult WriteAsciiFile(string hxnFullName, string asciiFullName)
        {
            MethodResult mr;
            float[] values;

            HexMap map = new HexMap();
            // The header and the scores are read through the same reader, so the scores are read
            // from where the header read stops.
            FileStream fs = new FileStream(hxnFullName, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            try
            {
                mr = map.ReadHxnHeader(br);
                if (!mr)
                    return mr;
                // The count comes from rows, columns and the narrow flag, not from the file
                // length; a file that ends too soon is caught below as a short file.
                GridGeometry grid = new GridGeometry(map.Rows, map.Columns, map.Narrow);
                values = map.GetSpatialValues(br, grid.HexCount);
            }
            catch (EndOfStreamException)
            {
                return new MethodResult(false, "The HexMap file is shorter than its header says.");
            }
            finally
            {
                br.Close();
                fs.Close();
            }

            // This runs only after the source streams are closed, so the input and output never
            // stay open together.
            StreamWriter writer = new StreamWriter(asciiFullName);
            try
            {
                writer.WriteLine("Hex_ID, Score");
                // values[0] is not written; with 5 values, the table holds lines for ids 1 to 4.
                for (int i = 1; i < values.Length; ++i)
                {
                    writer.WriteLine("{0}, {1}", i, XMLutil.MakeString("F6", values[i]));
                }
            }
            finally
            {
                writer.Close();
            }

            // Holds the successful result of the header read.
            return mr;
        }

        private void _btnHxnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            if (!string.IsNullOrEmpty(_dlgInitialDirectory) && Directory.Exists(_dlgInitialDirectory))
                ofd.InitialDirectory = _dlgInitialDirectory;
            ofd.Title = "Specify HexMap Source";
            ofd.Filter = ".hxn file|*.hxn||";
            ofd.DefaultExt = HexMap.FileSuffix;

            if (ofd.ShowDialog() == DialogResult.OK)
                _tbxHxnFullName.Text = ofd.FileName;
        }

        private void _btnAsciiBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            if (!string.IsNullOrEmpty(_dlgInitialDirectory) && Directory.Exists(_dlgInitialDirectory))
                sfd.InitialDirectory = _dlgInitialDirectory;
            sfd.Title = "Specify file name";
            sfd.Filter = ".txt file|*.txt||";
            sfd.DefaultExt = ".txt";

            if (sfd.ShowDialog() == DialogResult.OK)
                _tbxAsciiFullName.Text = sfd.FileName;
        }

        private void _btnRun_Click(object sender, EventArgs e)
        {
            MethodResult mr = ValidToRun();
            if (mr)
            {
                // Open and write errors, such as a locked output file, become a failed result with
                // the exception message, shown in the same box as validation errors.
                try
                {
                    mr = WriteAsciiFile(_tbxHxnFullName.Text, _tbxAsciiFullName.Text);
                }
                catch (Exception ex)
                {
                    mr = new MethodResult(false, ex.Message);
                }
            }

            if (!mr)
            {
                MessageBox.Show(
                    mr.Text,
                    "Invalid HexMap Conversion",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );
                return;
            }

            _outputString(String.Format("Wrote file {0}", _tbxAsciiFullName.Text));
        }
    }
}
