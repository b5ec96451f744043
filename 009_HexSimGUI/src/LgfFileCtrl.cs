/*
 * Gathers the inputs for turning one or more hex map files into an LGF graph file or a text file,
 * checks them and runs the conversion. The source and cost path lists are created here, handed to
 * the two file list controls in OnLoad and returned as they are by HxnFullNames and CostFullNames.
 * The no-data and decimals values are copied into fields only when their boxes raise Validated.
 * The graph type decides which output extension is accepted, which filter the save dialog shows
 * and whether integer conversion is offered. Run validates everything, loads each map's header and
 * values, checks that all maps share one grid, then calls the list or single-map conversion and
 * reports through the callback set by OutputString.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using HexSimGUIUtils;
using System.Drawing;

using HexSimDomain;
using LgfFile = HexSimDomain.LgfFile;


namespace HexSimGUI
{
    public partial class LgfFileCtrl : UserControl
    {
        /// <summary>
        /// Starting folder for the browse dialogs; the save dialog uses it only when it is
        /// non-empty and the folder exists.
        /// </summary>
        string _dlgInitialDirectory;
        /// <summary>
        /// Last no-data value taken from _nbxNoData; NoDataValue returns this field, so an edit
        /// counts only after the box's Validated event has run.
        /// </summary>
        float _noData;
        /// <summary>
        /// Decimal count for score conversion, copied from _nbxDecimals on validation only when the
        /// typed value is in range.
        /// </summary>
        int _decimals;

        /// <summary>
        /// Source map paths; the same instance goes to _hxnFilesCtrl in OnLoad, and its Count
        /// drives the radius selector's enabled state.
        /// </summary>
        List<string> _hxnFullNameList;
        List<string> _costFullNameList;
        
        /// <summary>
        /// Set through OutputString and called once at the end of a run that reached the conversion
        /// step.
        /// </summary>
        CATDialog.OutputStringCallback _outputString;

        public LgfFileCtrl()
        {
            // The designer sets AllowEmpty and multi-select to false for both lists; the code
            // below overrides this so the source list may not be empty, the cost list may be, and
            // both browsers accept several files.
            InitializeComponent();

            _hxnFullNameList = new List<string>();
            _costFullNameList = new List<string>();
            _dlgInitialDirectory = "";

            // Hxn files
            _hxnFilesCtrl.AllowEmpty = false;
            _hxnFilesCtrl.SetTitleText("HexMap Source File(s)");
            _hxnFilesCtrl.SetFileBrowserTitleText("Specify HexMap Source");
            _hxnFilesCtrl.SetFileBrowseFilterText(".hxn file|*.hxn||");
            _hxnFilesCtrl.SetFileBrowserDefaultExtension(HexMap.FileSuffix);
            _hxnFilesCtrl.AllowFileBrowserMultiSelect = true;
            _hxnFilesCtrl.ItemAdded += new OrderedFileListCtrl.ItemAddedHandler(_hxnFilesCtrl_ItemAdded);
            _hxnFilesCtrl.ItemDeleted += new OrderedFileListCtrl.ItemDeletedHandler(_hxnFilesCtrl_ItemDeleted);

            // Cost files
            _costFilesCtrl.AllowEmpty = true;
            _costFilesCtrl.SetTitleText("Cost HexMap File(s)");
            _costFilesCtrl.SetFileBrowserTitleText("Specify Cost HexMap Source");
            _costFilesCtrl.SetFileBrowseFilterText(".hxn file|*.hxn||");
            _costFilesCtrl.SetFileBrowserDefaultExtension(HexMap.FileSuffix);
            _costFilesCtrl.AllowFileBrowserMultiSelect = true;

            // NoData
            _noData = -9999f;
            // The no-data option starts checked with -9999, and NoDataValue returns -9999 until
            // the box validates another number.
            _ckbNoData.Checked = true;
            _nbxNoData.Number = _noData;

            // Conversion
            _decimals = 0;
            _ckbDecimals.Checked = false;
            _nbxDecimals.Number = _decimals;

            // Neighborhood radius selection
            _cbxNeighborhoodRadius.InitSelectionItems(new string[] { "0", "1", "2", "3" });
            // The selector offers only "0" to "3", and "1" is the starting radius.
            _cbxNeighborhoodRadius.SetSelection("1", false);

            // The designed size becomes the minimum, so the table layout is never squeezed below
            // it.
            MinimumSize = Size;
        }

        public string InitialDirectory
        {
            get { return _dlgInitialDirectory; }
            set
            {
                // Only the source list's browser is given the folder here; the save dialog reads
                // the field each time it opens.
                _dlgInitialDirectory = value;

                if (_hxnFilesCtrl != null)
                    _hxnFilesCtrl.SetFileBrowserInitialDirectory(_dlgInitialDirectory);
            }
        }

        #region Getters
		
	public List<string> HxnFullNames { get { return _hxnFullNameList; } }
	public List<string> CostFullNames { get { return _costFullNameList; } }
        public string LgfFullName { get { return _tbxLgfFullName.Text; } }

        public LgfFile.LgfGraphType GraphType { get { return GetCbxGraphTypeSelection(); } }

        public bool UseNoDataValue { get { return _ckbNoData.Checked; } }

        public float NoDataValue { get { return _noData; } }

        public bool UseConversion { get { return _ckbDecimals.Checked; } }

        public int ConversionDecimals { get { return _decimals; } }

        private LgfFile.LgfGraphType GetCbxGraphTypeSelection()
        {
            // With no selection, the enum member whose value is 0 is returned.
            LgfFile.LgfGraphType graphType = (LgfFile.LgfGraphType)0;
            object o = _cbxGraphType.GetSelectionValue();
            if (o != null)
                graphType = (LgfFile.LgfGraphType)o;
            return graphType;
        }

        public int NeighborhoodRadius
        {
            // The selected text is parsed, e.g. "2" gives a radius of 2.
            get { return int.Parse(_cbxNeighborhoodRadius.GetSelectionText()); }
        }

        #endregion

        #region Validity checks

        private MethodResult ValidSourceFilePairing()
        {
            MethodResult mr = new MethodResult(true);

            // Counts are compared only when both lists hold files: 3 source maps with 0 cost maps
            // pass, 3 with 2 fail.
            if (HxnFullNames.Count > 0 && CostFullNames.Count > 0 && HxnFullNames.Count != CostFullNames.Count) {
                mr.SetStatus (MethodResult.FailLevel.Error, "The number of Cost HexMaps must equal the number of Source HexMaps.");
            }

            return mr;
        }

        private MethodResult ValidLgfFullName()
        {
            MethodResult mr = new MethodResult(true);

            if (LgfFullName == "")
                mr.SetStatus(MethodResult.FailLevel.Error, "Must specify a File Name for the LGF data.");

            else
            {
                if (GetCbxGraphTypeSelection() == LgfFile.LgfGraphType.LEMONDIRECTED 
                    || GetCbxGraphTypeSelection() == LgfFile.LgfGraphType.LEMONUNDIRECTED)
                {
                    // LEMONDIRECTED and LEMONUNDIRECTED write LGF files; the extension is lower-cased first, so
                    // "out.LGF" passes if the suffix is lower case.
                    if (Path.GetExtension(LgfFullName).ToLower() != LgfFile.FileSuffix)
                    {
                        mr.SetStatus(
                            MethodResult.FailLevel.Error,
                            string.Format("File Name must have \"{0}\" as its file extension.", LgfFile.FileSuffix)
                            );
                    }
                }
                else
                {
                    // Graph types other than the two LEMON ones write text, so ".txt" is required,
                    // compared in lower case.
                    if (Path.GetExtension(LgfFullName).ToLower() != ".txt")
                    {
                        mr.SetStatus(
                            MethodResult.FailLevel.Error,
                            "File Name must have \".txt\" as its file extension."
                            );
                    }

                }
            }

            return mr;
        }

        private MethodResult ValidDecimals()
        {
            MethodResult mr = new MethodResult(true);

            if (UseConversion)
            {
                // Checked only when conversion is on; the accepted range is 0 to 20 inclusive.
                if (_decimals < 0 || _decimals > 20)
                    mr.SetStatus(
                        MethodResult.FailLevel.Error,
                        "Decimal-for-conversion value must be between 0 and 20"
                        );
            }

            return mr;
        }

        private MethodResult ValidToRun()
        {
            MethodResult mr = new MethodResult(true);

            // Each list control's own message gets a prefix, so a combined error tells which list
            // failed.
            MethodResult hxnMr = _hxnFilesCtrl.ValidToRun();
            if (!hxnMr)
                hxnMr.Text = "HexMap File(s): " + hxnMr.Text;
            mr.AND(hxnMr);

            MethodResult costMr = _costFilesCtrl.ValidToRun();
            if (!costMr)
                costMr.Text = "Cost File(s): " + costMr.Text;
            mr.AND(costMr);
			
            // The pairing check runs only when both lists passed their own checks.
            if (mr)
                mr.AND (ValidSourceFilePairing());
		
	          // The file name and decimals checks run whatever the earlier results were.
	          mr.AND(ValidLgfFullName());
            mr.AND(ValidDecimals());

            return mr;
        }

        #endregion

        #region Conveniences (enables/disables)

        private void ToggleNoDataCtrls()
        {
            _nbxNoData.Enabled
                = _ckbNoData.Checked;
        }

        private void ToggleConversionDependentCtrls ()
        {
            _nbxDecimals.Enabled = _ckbDecimals.Checked;
            _lblDecimals.Enabled = _ckbDecimals.Checked;
        }

        private void ToggleHxnFilesDependentCtrls()
        {
            // The radius is passed only to the multi-map conversion, which runs when more than one
            // source map is listed, so the selector is enabled only then.
            _cbxNeighborhoodRadius.Enabled
                = _hxnFullNameList.Count > 1;
        }

        #endregion

        #region Event handlers, including startup

        protected override void OnLoad(EventArgs e)
        {
            // LEMONDIRECTED is the starting type, so an LGF extension is expected until the user
            // picks another type.
            _cbxGraphType.InitSelectionItems(typeof(LgfFile.LgfGraphType));
            _cbxGraphType.SetSelection(LgfFile.LgfGraphType.LEMONDIRECTED);

            _hxnFilesCtrl.SetDataSource(_hxnFullNameList);
            _costFilesCtrl.SetDataSource(_costFullNameList);

            // The first tooltips reflect the empty file name and the default decimals, so hovering
            // the label shows the missing-name error before any browse.
            _vtt.SetValidation(_lblLgfFullName, ValidLgfFullName());
            _vtt.SetValidation(_nbxDecimals, ValidDecimals());

            // The enabled states are synced only after the values above are set, so they match the
            // starting checkbox states and list counts.
            ToggleNoDataCtrls();
            ToggleConversionDependentCtrls();
            ToggleHxnFilesDependentCtrls();

            base.OnLoad(e);
        }

        private void _btnLgfBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            if (!string.IsNullOrEmpty(_dlgInitialDirectory) && Directory.Exists(_dlgInitialDirectory))
                sfd.InitialDirectory = _dlgInitialDirectory;

            sfd.Title = "Specify file name";

            // The filter follows the graph type, while DefaultExt is the LGF suffix for every
            // type.
            if (GetCbxGraphTypeSelection() == LgfFile.LgfGraphType.LEMONDIRECTED 
                || GetCbxGraphTypeSelection() == LgfFile.LgfGraphType.LEMONUNDIRECTED)
                sfd.Filter
                    = ".lgf file|*.lgf||";
            else
                sfd.Filter
                    = ".txt file|*.txt||";

            sfd.DefaultExt
                = LgfFile.FileSuffix;

            DialogResult dr = sfd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                // Only a confirmed dialog replaces the name and refreshes its tooltip; cancelling
                // keeps the earlier name.
                _tbxLgfFullName.Text = sfd.FileName;
                _vtt.SetValidation(_lblLgfFullName, ValidLgfFullName());
            }
        }

        private void _cbxGraphType_SelectedIndexChanged(object sender, EventArgs e)
        {
            LgfFile.LgfGraphType graphType
                = GetCbxGraphTypeSelection();

            // For text output, conversion is forced off and disabled, and a name with the LGF
            // suffix is cleared because ValidLgfFullName would reject it; the else branch clears
            // names without that suffix.
            if (graphType != LgfFile.LgfGraphType.LEMONDIRECTED
                && graphType != LgfFile.LgfGraphType.LEMONUNDIRECTED)
            {
                _ckbDecimals.Checked = false;
                _ckbDecimals.Enabled = false;
                _nbxDecimals.Enabled = false;
                if (LgfFullName != "" && Path.GetExtension(LgfFullName) == LgfFile.FileSuffix)
                    _tbxLgfFullName.Text = "";
            }
            else
            {
                _ckbDecimals.Checked = true;
                _ckbDecimals.Enabled = true;
                _nbxDecimals.Enabled = true;
                if (LgfFullName != "" && Path.GetExtension(LgfFullName) != LgfFile.FileSuffix)
                    _tbxLgfFullName.Text = "";
            }
        }

        private void _ckbNoData_CheckedChanged(object sender, EventArgs e)
        {
            ToggleNoDataCtrls();
        }

        private void _nbxNoData_Validated(object sender, EventArgs e)
        {
            // The box holds a double; it is narrowed to float to match NoDataValue.
            _noData = (float)_nbxNoData.Number;
        }
        private void _ckbDecimals_CheckedChanged(object sender, EventArgs e)
        {
            ToggleConversionDependentCtrls();
        }

        private void _nbxDecimals_Validated(object sender, EventArgs e)
        {
            // Only 0 to 19 is accepted; anything else puts the previous value back in the box,
            // e.g. typing 25 when _decimals is 3 shows 3 again.
            if (_nbxDecimals.Number >= 0 && _nbxDecimals.Number < 20)
                _decimals = _nbxDecimals.Number;

            _nbxDecimals.Number = _decimals;

            _vtt.SetValidation(_nbxDecimals, ValidDecimals());
        }

        private void _hxnFilesCtrl_ItemDeleted(object sender, EventArgs e)
        {
            ToggleHxnFilesDependentCtrls();
        }

        private void _hxnFilesCtrl_ItemAdded(object sender, EventArgs e)
        {
            ToggleHxnFilesDependentCtrls();
        }

        private void _btnRun_Click(object sender, EventArgs e)
        {
            // Every input check runs before any file is opened, so a failed check shows all
            // messages together and nothing is read.
            MethodResult mr = ValidToRun();
            
            // ERROR: hxn file etc not specified
            if (!mr)
            {
                MessageBox.Show(
                    mr.Text,
                    "Invalid LGF File Specification", 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );
                return;
            }

            GridGeometry grid = null;
            List<float[]> hxnValues = new List<float[]>();
            // The first source map fixes the grid; each later map must match its rows, columns and
            // Narrow flag, or the run stops with no output written.
            foreach (string fullName in HxnFullNames)
            {
                HexMap tempHexMap = new HexMap();
                FileStream fs = new FileStream(fullName, FileMode.Open);
                BinaryReader br = new BinaryReader(fs);
                tempHexMap.ReadHxnHeader(br);

                if (grid != null && (tempHexMap.Rows != grid.HexRows || tempHexMap.Columns != grid.HexColumns || tempHexMap.Narrow != grid.Narrow))
                {
                    br.Close();
                    fs.Close();
                    MessageBox.Show(
                        "Hexmap does not match grid dimensions",
                        "Invalid LGF File Specification",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                    return;
                }
                else
                {
                    grid = new GridGeometry(tempHexMap.Rows, tempHexMap.Columns, tempHexMap.Narrow);
                }

                // The value count is read from the grid built from this map's header, so every
                // array has grid.HexCount entries.
                float[] values = tempHexMap.GetSpatialValues(br, grid.HexCount);
                hxnValues.Add(values);

                br.Close();
                fs.Close();

            }

            //We probably need the NodeLabel Key file for LGF to parse the optimized weights matrix
            if (HxnFullNames.Count > 1)
            {
                // The key file sits beside the output with the same base name and ".tab", e.g.
                // C:\out\net.lgf gives C:\out\net.tab; it is written before the cost maps are
                // read, so it can exist even when a later check stops the run.
                string keyFile = string.Format("{0}{1}{2}.tab", Path.GetDirectoryName(LgfFullName), Path.DirectorySeparatorChar, Path.GetFileNameWithoutExtension(LgfFullName));
                LgfFile.WriteNodeLabelKey(HxnFullNames, keyFile, grid.HexCount);
            }


            List<float[]> costValues = new List<float[]>();
            foreach (string fullName in CostFullNames)
            {
                HexMap tempHexMap = new HexMap();
                FileStream fs = new FileStream(fullName, FileMode.Open);
                BinaryReader br = new BinaryReader(fs);
                tempHexMap.ReadHxnHeader(br);

                // Cost maps are held to the same grid the source maps set.
                if (grid != null && (tempHexMap.Rows != grid.HexRows || tempHexMap.Columns != grid.HexColumns || tempHexMap.Narrow != grid.Narrow))
                {
                    br.Close();
                    fs.Close();
                    MessageBox.Show(
                        "Hexmap does not match grid dimensions",
                        "Invalid LGF File Specification",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                    return;
                }
                else
                {
                    grid = new GridGeometry(tempHexMap.Rows, tempHexMap.Columns, tempHexMap.Narrow);
                }

                float[] values = tempHexMap.GetSpatialValues(br, grid.HexCount);
                costValues.Add(values);

                br.Close();
                fs.Close();

            }

            // With a single source map this check is skipped, and its one value array goes to the
            // single-map overload.
            if (hxnValues.Count > 1 && costValues.Count > 0 && hxnValues.Count != costValues.Count)
            {
                MessageBox.Show(
                        "Cost series should have same number of hexmaps as capacity series",
                        "Invalid LGF File Specification",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                return;
            }

            /* Run the LGF file creation */

            Cursor origCursor = Cursor;
            // The wait cursor and the disabled Run button cover the conversion, which runs on the
            // UI thread; both are restored once it returns.
            Cursor = Cursors.WaitCursor;
            _btnRun.Enabled = false;

            if (hxnValues.Count > 1)
                LgfFile.ConvertHexmapToLgf(hxnValues, costValues,
                                            LgfFullName,
                                            GraphType,
                                            grid,
                                            UseNoDataValue,
                                            NoDataValue,
                                            UseConversion,
                                            ConversionDecimals,
                                            NeighborhoodRadius
                                            );
	
	        else
	        {
		   // With no cost maps, null is passed as the cost array.
		   float[] tempCost = (costValues.Count > 0) ? costValues[0] : null;
                        LgfFile.ConvertHexmapToLgf(hxnValues[0], tempCost,
						    LgfFullName,
                                            grid,
                                            GraphType,
                                            UseNoDataValue,
                                            NoDataValue,
                                            UseConversion,
                                            ConversionDecimals
                                            );
	   }
						  

            _btnRun.Enabled = true;
            Cursor = origCursor;

            // The callback is called without a null check, so OutputString must be set before Run
            // is clicked.
            _outputString(String.Format("Wrote file {0}", LgfFullName));
        }
        #endregion

        #region Validation tooltips stuff

        private void validation_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            // Only a control holding a validation message shows it; with an empty message _vtt
            // stays inactive and hovering shows nothing.
            string toolTip = _vtt.GetToolTip(ctrl);
            if (toolTip != "")
            {
                _vtt.Active = true;
                _vtt.Show(toolTip, ctrl);
            }
        }

        private void validation_MouseLeave(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if (_vtt.Active)
                _vtt.Hide(ctrl);

            // The tooltip is turned off on every leave, so the next MouseEnter decides again from
            // the current message.
            _vtt.Active = false;
        }

        #endregion

        /// <summary>
        /// Write-only; the owner supplies the callback that receives the success message after a
        /// run.
        /// </summary>
        public CATDialog.OutputStringCallback OutputString
        {
            set { _outputString = value; }
        }	
    }
}
