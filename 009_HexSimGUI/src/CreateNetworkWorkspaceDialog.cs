/*
 * Collects the settings for a new workspace built around a stream network: a target directory and
 * name, an .snx network file, a hexagon size, and the grid's row and column counts. When OK
 * succeeds, the caller reads these back through read-only properties. A shared _hex object holds
 * the hexagon size. Each box's Validated handler copies its entry into fields, recomputes derived
 * values through UpdateHexDimensions and UpdateMinRowsColumns, and marks problems on _vtt. Reading
 * a network file records its extents and sizes the grid in metres to cover it. OK runs ValidateAll
 * and closes the dialog only if every check passes.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI {
    /// <summary>Form that obtains the critical paramets for importing and stream network</summary>
    public partial class CreateNetworkWorkspaceDialog : Form
    {
        //Internals
        string _currentDir;
        string _directory;
        string _networkFilePath;
        string _name;
        uint _rows;
        uint _columns;
        bool _narrow;
        HexDimensions _hex;
        /// <summary>
        /// Rebuilt from _rows, _columns and _narrow on every UpdateHexDimensions call; it supplies
        /// the total hexagon count.
        /// </summary>
        GridDimensions _hdim;
        /// <summary>
        /// Extents and lower-left corner of the last network file read successfully, in the file's
        /// coordinate units. They feed UpdateMinRowsColumns and the offset properties.
        /// </summary>
        float _networkHeight;
        float _networkWidth;
        float _networkWest;
        float _networkSouth;
        /// <summary>
        /// Smallest row and column counts that cover the network, written by UpdateMinRowsColumns
        /// and enforced by ValidRows and ValidColumns. They are zero until that method first runs.
        /// </summary>
        uint _minRows;
        uint _minColumns;
        /// <summary>
        /// Grid size in metres as computed by UpdateHexDimensions; the offset properties centre the
        /// network inside it.
        /// </summary>
        double _gridHeight;
        double _gridWidth;

        public string WorkspaceDirectory { get { return _directory; } }
        public string WorkspaceName { get { return _name; } }
        public string NetworkFileName { get { return _networkFilePath; } }
        public uint Rows { get { return _rows; } }
        public uint Columns { get { return _columns; } }
        /// <summary>
        /// Reads the radio button directly rather than _narrow; the two agree because each radio
        /// click handler copies the button state into _narrow.
        /// </summary>
        public bool Narrow { get { return _rbnNarrow.Checked; } }
        public double HexHectares { get { return _hex.Hectares; } }
        public double HexArea { get { return _hex.Area; } }
        /// <summary>
        /// The network is centred by splitting the leftover width evenly. For example, a grid of
        /// 1050 around a network of 900 from x = 5000 gives 75 on each side, an offset of -4925.
        /// </summary>
        public double EastWestOffset { get { return ((_gridWidth - _networkWidth) / 2) - _networkWest; } }
        /// <summary>
        /// Same centring as EastWestOffset, applied vertically. For example, a grid 1000 high
        /// around a network 900 high whose lowest y is 2000 gives 50 - 2000 = -1950.
        /// </summary>
        public double NorthSouthOffset { get { return ((_gridHeight - _networkHeight) / 2) - _networkSouth; } }

        /// <summary>
        /// The designer leaves AutoFormat off on the decimal boxes, and it is switched on here
        /// after InitializeComponent. The hexagon starts 100 m wide, and the grid starts in count
        /// mode, so rows and columns are editable while the metre boxes are disabled.
        /// </summary>
        public CreateNetworkWorkspaceDialog(string currentDirectory) {
            InitializeComponent();
            _nbxHectares.AutoFormat = true;
            _nbxWidth.AutoFormat = true;
            _nbxGridHeight.AutoFormat = true;
            _nbxGridWidth.AutoFormat = true;

            _currentDir = currentDirectory;
            _directory = _currentDir;
            _name = "";
            _networkFilePath = "";
            _hex = new HexDimensions();
            _hex.Width = 100.0;
            _rows = 0;
            _columns = 0;
            _narrow = true;

            _nbxGridHeight.Enabled = false;
            _nbxGridWidth.Enabled = false;
            _nbxCols.Enabled = true;
            _nbxRows.Enabled = true;

            _networkHeight = 0;
            _networkWidth = 0;
            _gridHeight = 0.0;
            _gridWidth = 0.0;

        }

        /// <summary>
        /// Returns false if any step throws, such as a missing file, a bad number or a line with
        /// fewer than five fields. In that case the network fields and minimum counts are left
        /// unchanged. A path without the .snx extension reads nothing and still returns true.
        /// </summary>
        private bool ProcessStreamNetworkData() {
            System.IO.StreamReader file  = null;
            // minX and minY collect the smallest coordinates seen, and maxX and maxY the largest,
            // so the extents below come out as maxX - minX and maxY - minY. If no line is read,
            // the seeds stay in place, the extents come out negative, and the min row and column
            // counts are left as they were.
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            try {
                if (Path.GetExtension(_networkFilePath).ToLower() == ".snx") {
                    // Open a Stream and read it back.
                    file = new System.IO.StreamReader(_networkFilePath);
                    while (!file.EndOfStream) {
                        string line = file.ReadLine();
                        // Each line needs at least five comma-separated fields. The first is
                        // skipped, and the next four are the two end points of a segment.
                        // float.Parse uses the invariant culture.
                        string[] tokens = line.Split(new char[] { ',' });
                        float v1x = float.Parse(tokens[1], System.Globalization.CultureInfo.InvariantCulture);
                        float v1y = float.Parse(tokens[2], System.Globalization.CultureInfo.InvariantCulture);
                        float v2x = float.Parse(tokens[3], System.Globalization.CultureInfo.InvariantCulture);
                        float v2y = float.Parse(tokens[4], System.Globalization.CultureInfo.InvariantCulture);

                        minX = Math.Min(minX, Math.Min(v1x, v2x));
                        minY = Math.Min(minY, Math.Min(v1y, v2y));
                        maxX = Math.Max(maxX, Math.Max(v1x, v2x));
                        maxY = Math.Max(maxY, Math.Max(v1y, v2y));
                    }
                }
            }
            catch (Exception) {
                return false;
            }
            finally {
                if (file != null) {
                    file.Close();
                }
            }

            // The lower-left corner is kept apart from the extents so the offset properties can
            // shift the network's coordinates into the grid.
            _networkHeight = maxY - minY;
            _networkWidth = maxX - minX;
            _networkWest = minX;
            _networkSouth = minY;
            UpdateMinRowsColumns();

            return true;
        }

        /// <summary>
        /// Both counts are truncated by the uint cast after adding one. For a network 900 high and
        /// 900 wide with hexagons 100 wide, 900 / 86.603 + 1 = 11.39 gives 11 rows, and 900 / 100 +
        /// 1 = 10 gives 10 columns.
        /// </summary>
        private void UpdateMinRowsColumns() {
            // oheight is the vertical step between rows. With width 100 the side is 57.735, the
            // half side 28.868 and the step 86.603.
            double side = _hex.Width / HexDimensions.SqRt3;
            double half = side / 2;
            double oheight = half + side;
            if (_networkHeight >= 0) {
                _minRows = (uint)(_networkHeight / oheight + 1);
                if (_minRows < 1) _minRows = 1;
            }
            if (_networkWidth >= 0) {
                _minColumns = (uint)(_networkWidth / _hex.Width + 1);
                if (_columns < 1) _columns = 1;
            }
        }

        /// <summary>
        /// With width 100, 10 rows and 20 columns, the height is 10 × 86.603 + 28.868 = 894.9. The
        /// width is 2000 for narrow, or 2050 for wide, which adds half a hexagon width.
        /// </summary>
        private void UpdateHexDimensions() {
            _hdim = new GridDimensions(_rows, _columns, _narrow);
            _nbxHexCount.Number = _hdim.HexCount;
            double side = _hex.Width / HexDimensions.SqRt3;
            double half = side / 2;
            double oheight = half + side;
            _gridHeight = _rows * oheight;
            if (_gridHeight > 0) _gridHeight += half;
            _nbxGridHeight.Number = _gridHeight;
            _gridWidth = _columns * _hex.Width;
            if (!_narrow) _gridWidth += _hex.Width / 2.0;
            _nbxGridWidth.Number = _gridWidth;
        }

        /// <summary>
        /// ValidWorkspaceName also calls this check, because a name can only be tested against an
        /// existing directory.
        /// </summary>
        private MethodResult ValidWorkspaceDirectory() {
            MethodResult result = new MethodResult(true);
            if (WorkspaceDirectory == "") {
                result.SetStatus(MethodResult.FailLevel.Error, "New Workspace Directory cannot be left unspecified.");
            }
            else if (!Directory.Exists(WorkspaceDirectory)) {
                result.SetStatus(MethodResult.FailLevel.Error, string.Format("Cannot find directory \"{0}\"", WorkspaceDirectory));
            }
            return result;
        }

        /// <summary>
        /// The name is checked only once the directory passes. The two are then joined with the
        /// platform separator, and an existing folder at that path is rejected so that an existing
        /// workspace is never overwritten.
        /// </summary>
        private MethodResult ValidWorkspaceName() {
            MethodResult result = new MethodResult(true);
            if (WorkspaceName == "") {
                result.SetStatus(MethodResult.FailLevel.Error, "New Workspace Name cannot be left unspecified.");
            }
            else {
                result = ValidWorkspaceDirectory();
                if (result) {
                    string dir = string.Format("{0}{1}{2}", WorkspaceDirectory, Path.DirectorySeparatorChar, WorkspaceName);
                    if (Directory.Exists(dir)) {
                        result.SetStatus(MethodResult.FailLevel.Error, string.Format("A workspace named \"{0}\" already exists.\nCannot override existing workspace.", WorkspaceName));
                    }
                }
                else {
                    // The returned result is the directory failure with this line appended, so the
                    // name's tooltip shows both the cause and why the name was not checked.
                    string reason = "Cannot validate New Workspace Name without a valid New Workspace Directory.";
                    result.Text = string.Format("{0}\n{1}", result.Text, reason);
                }
            }
            return result;
        }

        private MethodResult ValidNetworkName() {
            MethodResult result = new MethodResult(true);
            if (NetworkFileName == "") {
                result.SetStatus(MethodResult.FailLevel.Error, "Network file cannot be left unspecified.");
            }
            else if (!File.Exists(NetworkFileName)) {
                result.SetStatus(MethodResult.FailLevel.Error, string.Format("Cannot find file \"{0}\"", NetworkFileName));
            }
            return result;
        }

        private MethodResult ValidHectares() {
            MethodResult result = new MethodResult(true);
            if (HexHectares <= 0) {
                result.SetStatus(MethodResult.FailLevel.Error, "Hexagon Area must be greater than zero.");
            }
            return result;
        }

        private MethodResult ValidHexWidth() {
            MethodResult result = new MethodResult(true);
            if (_hex.Width <= 0) {
                result.SetStatus(MethodResult.FailLevel.Error, "Hexagon Width must be greater than zero.");
            }
            return result;
        }

        /// <summary>
        /// The product is taken in long so two large uint counts cannot wrap around. For example,
        /// 70000 × 70000 = 4.9 billion exceeds uint.MaxValue, which is about 4.29 billion.
        /// </summary>
        private MethodResult ValidRows() {
            MethodResult result = new MethodResult(true);
            if (Rows < _minRows) {
                result.SetStatus(MethodResult.FailLevel.Error, string.Format("Rows must be at least \"{0}\" to fit network", _minRows));
            }
            long temp = ((long)Rows) * ((long)Columns);
            if (temp > (long)uint.MaxValue) {
                result.SetStatus(MethodResult.FailLevel.Error, "Too many total hexagons");
            }
            return result;
        }

        private MethodResult ValidColumns() {
            MethodResult result = new MethodResult(true);
            if ((Columns == 1) && (Narrow)) {
                result.SetStatus(MethodResult.FailLevel.Error, "Cannot use narrow with a single column.");
            }
            if (Columns < _minColumns) {
                result.SetStatus(MethodResult.FailLevel.Error, string.Format("Columns must be at least \"{0}\" to fit network", _minColumns));
            }
            long temp = ((long)Rows) * ((long)Columns);
            if (temp > (long)uint.MaxValue) {
                result.SetStatus(MethodResult.FailLevel.Error, "Too many total hexagons");
            }
            return result;
        }

        /// <summary>
        /// Every check runs even after an earlier one fails, so each control gets its own tooltip
        /// marking. result.AND folds them together, so a single failure fails the whole.
        /// </summary>
        private MethodResult ValidateAll() {
            MethodResult result = new MethodResult(true);
            MethodResult childResult = ValidWorkspaceDirectory();
            _vtt.SetValidation(_txbDirectory, childResult);
            _vtt.SetValidation(_lblDirectory, childResult);
            result.AND(childResult);
            childResult = ValidWorkspaceName();
            _vtt.SetValidation(_txbName, childResult);
            _vtt.SetValidation(_lblName, childResult);
            result.AND(childResult);
            childResult = ValidNetworkName();
            _vtt.SetValidation(_txbNetwork, childResult);
            _vtt.SetValidation(_lblStreamNetwork, childResult);
            result.AND(childResult);
            childResult = ValidHectares();
            _vtt.SetValidation(_nbxHectares, childResult);
            result.AND(childResult);
            childResult = ValidRows();
            _vtt.SetValidation(_nbxRows, childResult);
            result.AND(childResult);
            childResult = ValidColumns();
            _vtt.SetValidation(_nbxCols, childResult);
            result.AND(childResult);
            return result;
        }

        /// <summary>
        /// Both the directory and the name are re-marked, because the name check depends on the
        /// directory.
        /// </summary>
        private void _txbDirectory_Validated(object sender, EventArgs e) {
            _directory = _txbDirectory.Text;
            MethodResult childResult = ValidWorkspaceDirectory();
            _vtt.SetValidation(_txbDirectory, childResult);
            _vtt.SetValidation(_lblDirectory, childResult);
            childResult = ValidWorkspaceName();
            _vtt.SetValidation(_txbName, childResult);
            _vtt.SetValidation(_lblName, childResult);
        }
        private void _txbName_Validated(object sender, EventArgs e) {
            _name = _txbName.Text;
            MethodResult childResult = ValidWorkspaceName();
            _vtt.SetValidation(_txbName, childResult);
            _vtt.SetValidation(_lblName, childResult);
        }
        private void _txbNetwork_Validated(object sender, EventArgs e) {
            // A typed network file is read as a browsed one is; the file already read is not
            // read again.
            if (_txbNetwork.Text != _networkFilePath) {
                SetNetworkFile(_txbNetwork.Text);
            }
        }
        /// <summary>
        /// A negative entry is ignored, and the box is rewritten from _hex, so it shows the
        /// previous value. The width box is refreshed from the same _hex, and the grid size and
        /// minimum counts are then recomputed from the new hexagon size.
        /// </summary>
        private void _nbxHectares_Validated(object sender, EventArgs e) {
            if (_nbxHectares.Number >= 0.0) {
                _hex.Hectares = _nbxHectares.Number;
            }
            _nbxHectares.Number = _hex.Hectares;
            _nbxWidth.Number = _hex.Width;
            UpdateHexDimensions();
            UpdateMinRowsColumns();
            _vtt.SetValidation(_nbxHectares, ValidHectares());
            _vtt.SetValidation(_nbxWidth, ValidHexWidth());
        }
        /// <summary>
        /// Besides the hexagon checks, rows and columns are rechecked, because their minimums
        /// depend on the hexagon width that just changed.
        /// </summary>
        private void _nbxWidth_Validated(object sender, EventArgs e) {
            if (_nbxWidth.Number >= 0.0) {
                _hex.Width = _nbxWidth.Number;
            }
            _nbxWidth.Number = _hex.Width;
            _nbxHectares.Number = _hex.Hectares;
            UpdateHexDimensions();
            UpdateMinRowsColumns();
            _vtt.SetValidation(_nbxWidth, ValidHexWidth());
            _vtt.SetValidation(_nbxHectares, ValidHectares());
            _vtt.SetValidation(_nbxRows, ValidRows());
            _vtt.SetValidation(_nbxCols, ValidColumns());
        }
        /// <summary>
        /// A negative count is ignored and the box is rewritten from _rows. The grid size and
        /// hexagon count then follow through UpdateHexDimensions.
        /// </summary>
        private void _nbxRows_Validated(object sender, EventArgs e) {
            if (_nbxRows.Number >= 0) {
                _rows = (uint)_nbxRows.Number;
            }
            _nbxRows.Number = (int)_rows;
            UpdateHexDimensions();
            _vtt.SetValidation(_nbxRows, ValidRows());
        }
        /// <summary>
        /// Works the same way as the rows handler. ValidColumns also rejects a single narrow
        /// column.
        /// </summary>
        private void _nbxCols_Validated(object sender, EventArgs e) {
            if (_nbxCols.Number >= 0) {
                _columns = (uint)_nbxCols.Number;
            }
            _nbxCols.Number = (int)_columns;
            UpdateHexDimensions();
            _vtt.SetValidation(_nbxCols, ValidColumns());
        }
        /// <summary>
        /// Converts metres to rows by truncation, with at least one row. For example, 1000 / 86.603
        /// = 11.547 gives 11 rows. UpdateHexDimensions then overwrites the height box with 11 ×
        /// 86.603 + 28.868 = 981.5.
        /// </summary>
        private void _nbxGridHeight_Validated(object sender, EventArgs e) {
            double side = _hex.Width / HexDimensions.SqRt3;
            double half = side / 2;
            double oheight = half + side;
            if (_nbxGridHeight.Number >= 0.0) {
                _rows = (uint)(_nbxGridHeight.Number / oheight);
                if (_rows < 1) _rows = 1;
                _nbxRows.Number = (int)_rows;
            }
            _nbxGridHeight.Number = _nbxRows.Number * oheight;
            UpdateHexDimensions();
            _vtt.SetValidation(_nbxRows, ValidRows());
        }
        /// <summary>
        /// Converts metres to columns by truncation, with at least one column. For example, 1000 /
        /// 100 gives 10 columns. UpdateHexDimensions then rewrites the width box, adding half a
        /// width in wide layout.
        /// </summary>
        private void _nbxGridWidth_Validated(object sender, EventArgs e) {
            if (_nbxGridWidth.Number >= 0.0) {
                _columns = (uint)(_nbxGridWidth.Number / _hex.Width);
                if (_columns < 1) _columns = 1;
                _nbxCols.Number = (int)_columns;
            }
            _nbxGridWidth.Number = _nbxCols.Number * _hex.Width;
            UpdateHexDimensions();
            _vtt.SetValidation(_nbxCols, ValidColumns());
        }
        /// <summary>
        /// Both radio handlers read _rbnNarrow, because both buttons sit in the same container:
        /// clicking Wide clears Narrow, so its Checked state alone tells the layout.
        /// </summary>
        private void _rbnNarrow_Click(object sender, EventArgs e) {
            _narrow = _rbnNarrow.Checked;
            UpdateHexDimensions();
        }
        private void _rbnWide_Click(object sender, EventArgs e) {
            _narrow = _rbnNarrow.Checked;
            UpdateHexDimensions();
        }

        /// <summary>
        /// Setting DialogResult closes a dialog shown modally. On failure the dialog stays open,
        /// and the tooltips set by ValidateAll point to the bad fields.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e) {
            //need to check for validity as there might be occasional bad data
            //and need final test.
            MethodResult valid = ValidateAll();
            if ((valid)) {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else {
                MessageBox.Show("The current set of values cannot be used to created a new workspace.", "Invalid Workspace Definition", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void _btnCancel_Click(object sender, EventArgs e) {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// The folder chooser starts at the directory passed to the constructor. Validation reruns
        /// even when the chooser is cancelled.
        /// </summary>
        private void _btnBrowse_Click(object sender, EventArgs e) {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = _currentDir;

            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK) {
                _txbDirectory.Text = dialog.SelectedPath;
                _directory = dialog.SelectedPath;
            }
            MethodResult childResult = ValidWorkspaceDirectory();
            _vtt.SetValidation(_txbDirectory, childResult);
            _vtt.SetValidation(_lblDirectory, childResult);
            childResult = ValidWorkspaceName();
            _vtt.SetValidation(_txbName, childResult);
            _vtt.SetValidation(_lblName, childResult);
        }

        /// <summary>
        /// The file chooser starts in the process's current working directory, not the workspace
        /// directory. Only a confirmed choice is applied.
        /// </summary>
        private void _btnBrowseNetwork_Click(object sender, EventArgs e) {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Specify Network File";
            dialog.Filter = "Network Files (*.snx)|*.snx";
            dialog.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK) {
                _txbNetwork.Text = dialog.FileName;
                SetNetworkFile(dialog.FileName);
            }
        }

        /// <summary>
        /// The grid switches to metre mode before the file is read. If reading fails, the metre
        /// boxes stay enabled but the label and grid size are left unchanged.
        /// </summary>
        private void SetNetworkFile(string fileName) {
            _networkFilePath = fileName;
            MethodResult childResult = ValidNetworkName();
            _vtt.SetValidation(_txbNetwork, childResult);
            _vtt.SetValidation(_lblStreamNetwork, childResult);
            _nbxGridHeight.Enabled = true;
            _nbxGridWidth.Enabled = true;
            _nbxCols.Enabled = false;
            _nbxRows.Enabled = false;
            // On success the grid is sized to the network plus one hexagon width each way. The
            // metre handlers are then called directly to derive rows and columns; their sender and
            // event arguments are not used. For a 900 by 900 network with width 100, that gives 11
            // rows and 10 columns.
            if(ProcessStreamNetworkData()){
                _lblStreamNetwork.Text = "Stream Network ("+_networkHeight+","+_networkWidth+")";
                _nbxGridHeight.Number = _networkHeight + _hex.Width;
                _nbxGridHeight_Validated(null, null);
                _nbxGridWidth.Number = _networkWidth + _hex.Width;
                _nbxGridWidth_Validated(null, null);
            }
        }

        /// <summary>
        /// These two buttons only choose which pair of boxes is editable: the metre boxes or the
        /// row and column counts. No values are changed.
        /// </summary>
        private void _btnGridMeters_Click(object sender, EventArgs e) {
            _nbxGridHeight.Enabled = true;
            _nbxGridWidth.Enabled = true;
            _nbxCols.Enabled = false;
            _nbxRows.Enabled = false;
        }

        private void _btnGridHexDimensions_Click(object sender, EventArgs e) {
            _nbxGridHeight.Enabled = false;
            _nbxGridWidth.Enabled = false;
            _nbxCols.Enabled = true;
            _nbxRows.Enabled = true;
        }


        /// <summary>
        /// A tooltip pops up only when the control currently has an error text. _vtt is otherwise
        /// kept inactive, so hovering over valid fields shows nothing.
        /// </summary>
        private void validation_MouseEnter(object sender, EventArgs e){
            Control ctrl = (Control)sender;
            string text = _vtt.GetToolTip(ctrl);
            if (text != "") {
                _vtt.Active = true;
                _vtt.Show(text, ctrl);
            }
        }

        /// <summary>
        /// The tooltip is deactivated on every leave, so the next hover must find error text again
        /// before anything is shown.
        /// </summary>
        private void validation_MouseLeave(object sender, EventArgs e){
            Control ctrl = (Control)sender;
           if (_vtt.Active) {
                _vtt.Hide(ctrl);
           }
           _vtt.Active = false;
       }

        /// <summary>
        /// The form cannot be shrunk below its loaded size. The fields set in the constructor are
        /// pushed into the controls, every control is validated so that empty required fields are
        /// marked straight away, and the hexagon count and grid size are filled in before focus
        /// moves to the name box.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.MinimumSize = this.Size;
            _txbDirectory.Text = _directory;
            _txbName.Text = _name;
            _nbxRows.Number = (int)_rows;
            _nbxCols.Number = (int)_columns;
            _nbxHectares.Number = _hex.Hectares;
            _nbxWidth.Number = _hex.Width;
            _rbnNarrow.Checked = _narrow;
            ValidateAll();
            UpdateHexDimensions();
            _txbName.Select();
        }


    }
}
