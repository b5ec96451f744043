/*
 * Collects the settings for writing a graph file from HexMap data: a required source HexMap, an
 * optional cost HexMap, an output file name, a graph type, an optional no-data value and an
 * optional number of conversion decimals. The caller may set InitialDirectory before showing the
 * form, and reads the public properties once it closes with DialogResult.OK. Browse buttons fill
 * read-only text boxes, and each Valid method turns the current state into a MethodResult that the
 * ValidationToolTip attaches to a label or number box and shows on hover. The graph-type selection
 * decides both which output extension passes and whether integer conversion is enabled. OK runs
 * every validation together and closes the form only when all of them pass.
 */
using System;
using System.IO;
using System.Windows.Forms;

using HexSimDomain;
using LgfGraphType = HexSimDomain.LgfFile.LgfGraphType;

namespace HexSimGUI {
	public partial class SaveLgfFileDialog : Form {

		/// <summary>
		/// Only used by the three Browse handlers; null, empty or nonexistent directories are
		/// ignored there, leaving the file dialog's own default.
		/// </summary>
		private string _dlgInitialDirectory;
		/// <summary>
		/// Holds the last value committed from _nbxNoData on Validated, not the live text, so
		/// NoDataValue lags edits that have not yet left the box.
		/// </summary>
		private float _noData;
		/// <summary>
		/// Only ever assigned values from 1 to 20, because the Validated handler rejects anything
		/// outside that range.
		/// </summary>
		private int _decimals;

		public SaveLgfFileDialog() {
			InitializeComponent();
			_dlgInitialDirectory = "";
			_tbxHxnFullName.Text = "";
			_tbxCostFullName.Text = "";
			_tbxLgfFullName.Text = "";
			_noData = -9999;
			// Setting Checked to true raises CheckedChanged, which enables the no-data box and
			// label straight away.
			_ckbNoData.Checked = true;
			_nbxNoData.Number = _noData;
			_decimals = 1;
			_ckbDecimals.Checked = false;
			_nbxDecimals.Number = _decimals;
			// The designer size becomes the smallest size the user can drag this sizable tool
			// window to.
			MinimumSize = Size;
		}


		public string InitialDirectory {
			set { _dlgInitialDirectory = value; }
			get { return _dlgInitialDirectory; }
		}

		public string HxnFullName {
			get { return _tbxHxnFullName.Text; }
		}

		public string CostFullName {
			get { return _tbxCostFullName.Text; }
		}

		public string LgfFullName {
			get { return _tbxLgfFullName.Text; }
		}

		/// <summary>
		/// Falls back to LEMONUNDIRECTED whenever the drop-down has no selection.
		/// </summary>
		public LgfGraphType GraphType {
			get { return GetCbxGraphTypeSelection(); }
		}

		public bool UseNoDataValue {
			get { return _ckbNoData.Checked; }
		}

		public float NoDataValue {
			get { return _noData; }
		}

		public bool UseConversion {
			get { return _ckbDecimals.Checked; }
		}

		public int ConversionDecimals {
			get { return _decimals; }
		}


		/// <summary>
		/// With nothing selected, this falls back to LEMONUNDIRECTED. That matches the selection OnLoad
		/// sets.
		/// </summary>
		private LgfGraphType GetCbxGraphTypeSelection() {
			LgfGraphType t = LgfGraphType.LEMONUNDIRECTED;
			object o = _cbxGraphType.GetSelectionValue();
			if (o != null) {
				t = (LgfGraphType)o;
			}
			return t;
		}

		private void ToggleNoDataCtrls() {
			_nbxNoData.Enabled = _ckbNoData.Checked;
			_lblNoData.Enabled = _ckbNoData.Checked;
		}

		private void ToggleConversionDependentCtrls() {
			_nbxDecimals.Enabled = _ckbDecimals.Checked;
			_lblDecimals.Enabled = _ckbDecimals.Checked;
		}

		private MethodResult ValidHxnFullName() {
			MethodResult r = new MethodResult(true);
			// The checks are chained with else-if, so only the first failure is reported: empty
			// name, then a missing file, then the wrong extension.
			if (HxnFullName == "") {
				r.SetStatus(MethodResult.FailLevel.Error, "Must specify a HexMap File Name.");
			}
			else if(!File.Exists(HxnFullName)) {
				r.SetStatus(MethodResult.FailLevel.Error, 
					string.Format("Cannot find specified file \"{0}\".", HxnFullName));
			}
			else if(Path.GetExtension(HxnFullName).ToLower() != HexMap.FileSuffix) {
				r.SetStatus(MethodResult.FailLevel.Error,
					string.Format("File Name must have \"{0}\" as its file extension.",HexMap.FileSuffix));
			}
			return r;
		}

		private MethodResult ValidCostFullName() {
			MethodResult r = new MethodResult(true);
			// The cost map is optional: an empty name passes, and a non-empty one gets the same
			// existence and extension checks as the source map.
			if (CostFullName != "") {
				if (!File.Exists(CostFullName)) {
					r.SetStatus(MethodResult.FailLevel.Error,
						string.Format("Cannot find specified file \"{0}\".", CostFullName));
				}
				else if (Path.GetExtension(CostFullName).ToLower() != HexMap.FileSuffix) {
					r.SetStatus(MethodResult.FailLevel.Error,
						string.Format("File Name must have \"{0}\" as its file extension.", HexMap.FileSuffix));
				}
			}
			return r;
		}

		private MethodResult ValidLgfFullName() {
			MethodResult r = new MethodResult(true);
			if (LgfFullName == "") {
				r.SetStatus(MethodResult.FailLevel.Error, "Must specify a File Name for the LGF data.");
			}
			else {
				// LEMONDIRECTED and LEMONUNDIRECTED need the LGF suffix, and every other graph type writes
				// ".txt".
				if (GetCbxGraphTypeSelection() == LgfGraphType.LEMONDIRECTED ||
					GetCbxGraphTypeSelection() == LgfGraphType.LEMONUNDIRECTED
				) {
					if (Path.GetExtension(LgfFullName).ToLower() != LgfFile.FileSuffix) {
						r.SetStatus(MethodResult.FailLevel.Error,
							string.Format("File Name must have \"{0}\" as its file extension.", LgfFile.FileSuffix));
					}
				}
				else if (Path.GetExtension(LgfFullName).ToLower() != ".txt") {
					r.SetStatus(MethodResult.FailLevel.Error,
						"File Name must have \".txt\" as its file extension.");
				}
			}
			return r;
		}

		private MethodResult ValidDecimals() {
			MethodResult r = new MethodResult(true);
			// The range is only checked while conversion is on; with the checkbox clear any stored
			// value passes.
			if (UseConversion) {
				if (_decimals < 1 || _decimals > 20) {
					r.SetStatus(MethodResult.FailLevel.Error,
						"Decimal-for-conversion value must be between 1 and 20");
				}
			}
			return r;
		}


		private void _btnHxnBrowse_Click(object sender, EventArgs e) {
			OpenFileDialog odg = new OpenFileDialog();
			if (_dlgInitialDirectory != null && _dlgInitialDirectory != "" && Directory.Exists(_dlgInitialDirectory)) {
				odg.InitialDirectory = _dlgInitialDirectory;
			}
			odg.Title = "Specify HexMap Source";
			odg.Filter = ".hxn file|*.hxn||";
			odg.DefaultExt = HexMap.FileSuffix;
			DialogResult result = odg.ShowDialog();
			// A cancelled dialog keeps the previous name and its tooltip; a chosen name is
			// validated at once so the label's hover message stays current.
			if (result == DialogResult.OK) {
				_tbxHxnFullName.Text = odg.FileName;
				_vtt.SetValidation(_lblHxnFullName, ValidHxnFullName());
			}
		}

		private void _btnCostBrowse_Click(object sender, EventArgs e) {
			OpenFileDialog odg = new OpenFileDialog();
			if (_dlgInitialDirectory != null && _dlgInitialDirectory != "" && Directory.Exists(_dlgInitialDirectory)) {
				odg.InitialDirectory = _dlgInitialDirectory;
			}
			odg.Title = "Specify Cost HexMap";
			odg.Filter = ".hxn file|*.hxn||";
			odg.DefaultExt = HexMap.FileSuffix;
			DialogResult result = odg.ShowDialog();
			if (result == DialogResult.OK) {
				_tbxCostFullName.Text = odg.FileName;
				_vtt.SetValidation(_lblCostFullName, ValidCostFullName());
			}
		}

		private void _btnLgfBrowse_Click(object sender, EventArgs e) {
			SaveFileDialog svg = new SaveFileDialog();
			if (_dlgInitialDirectory != null && _dlgInitialDirectory != "" && Directory.Exists(_dlgInitialDirectory)) {
				svg.InitialDirectory = _dlgInitialDirectory;
			}
			svg.Title = "Specify file name";
			// The filter follows the current graph type, matching the extension rule that
			// ValidLgfFullName applies to the chosen name.
			if (GetCbxGraphTypeSelection() == LgfGraphType.LEMONDIRECTED || 
				GetCbxGraphTypeSelection() == LgfGraphType.LEMONUNDIRECTED) {
				svg.Filter = ".lgf file|*.lgf||";
			}
			else {
				svg.Filter = ".txt file|*.txt||";
			}
			svg.DefaultExt = LgfFile.FileSuffix;
			DialogResult result = svg.ShowDialog();
			if (result == DialogResult.OK) {
				_tbxLgfFullName.Text = svg.FileName;
				_vtt.SetValidation(_lblLgfFullName, ValidLgfFullName());
			}
		}

		private void _cbxGraphType_SelectedIndexChanged(object sender, EventArgs e) {
			LgfGraphType graphType = GetCbxGraphTypeSelection();
			if (graphType == LgfGraphType.LEMONDIRECTED || graphType == LgfGraphType.LEMONUNDIRECTED) {
				// LEMONDIRECTED and LEMONUNDIRECTED force integer conversion on. Every other type forces it
				// off and locks the checkbox.
				_ckbDecimals.Checked = true;
				_ckbDecimals.Enabled = true;
				_nbxDecimals.Enabled = true;

				// Clears an output name whose extension no longer fits the newly selected type, so
				// the user must browse again.
				if (LgfFullName != "" && Path.GetExtension(LgfFullName) != LgfFile.FileSuffix) {
					_tbxLgfFullName.Text = "";
				}
			}
			else {
				_ckbDecimals.Checked = false;
				_ckbDecimals.Enabled = false;
				_nbxDecimals.Enabled = false;

				if (LgfFullName != "" && Path.GetExtension(LgfFullName) == LgfFile.FileSuffix) {
					_tbxLgfFullName.Text = "";
				}
			}
		}

		private void _ckbNoData_CheckedChanged(object sender, EventArgs e) {
			ToggleNoDataCtrls();
		}

		private void _nbxNoData_Validated(object sender, EventArgs e) {
			// The box holds a double and the stored value is a float, so the narrowing cast can
			// drop precision.
			_noData = (float)_nbxNoData.Number;
		}

		private void _ckbDecimals_CheckedChanged(object sender, EventArgs e) {
			ToggleConversionDependentCtrls();
		}

		private void _nbxDecimals_Validated(object sender, EventArgs e) {
			// An out-of-range entry is discarded and the box is reset to the last good value, e.g.
			// typing 25 while _decimals is 3 puts 3 back in the box.
			if (_nbxDecimals.Number > 0 && _nbxDecimals.Number <= 20) {
				_decimals = _nbxDecimals.Number;
			}
			_nbxDecimals.Number = _decimals;
			_vtt.SetValidation(_nbxDecimals, ValidDecimals());
		}

		private void _btnOK_Click(object sender, EventArgs e) {
			MethodResult result = ValidHxnFullName();
			// AND merges each later result into the first, so a single message box can report
			// failures from several checks at once.
			result.AND(ValidCostFullName());
			result.AND(ValidLgfFullName());
			result.AND(ValidDecimals());
			if (result) {
				// Setting DialogResult on a form shown modally closes it; on failure the form
				// stays open for correction.
				DialogResult = DialogResult.OK;
				return;
			}
			MessageBox.Show(result.Text, "Invalid LGF File Specification", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		private void _btnCancel_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		private void validation_MouseEnter(object sender, EventArgs e) {
			Control c = (Control)sender;
			string text = _vtt.GetToolTip(c);
			// Only controls that carry a non-empty message activate the tooltip, which the
			// designer leaves inactive so it never pops up by itself.
			if (text != "") {
				_vtt.Active = true;
				_vtt.Show(text, c);
			}
		}

		private void validation_MouseLeave(object sender, EventArgs e) {
			Control c = (Control)sender;
			// Hiding only while active avoids acting on a tooltip that MouseEnter never showed;
			// deactivating afterwards keeps it quiet until the next hover.
			if (_vtt.Active) {
				_vtt.Hide(c);
			}
			_vtt.Active = false;
		}


		protected override void OnLoad(EventArgs e) {
			// Items must be loaded before SetSelection can pick LEMONUNDIRECTED. The initial validations
			// below then run against the empty names, so the labels carry their error tooltips
			// from the start.
			_cbxGraphType.InitSelectionItems(typeof(LgfGraphType));
			_cbxGraphType.SetSelection(LgfGraphType.LEMONUNDIRECTED);

			_vtt.SetValidation(_lblHxnFullName, ValidHxnFullName());
			_vtt.SetValidation(_lblCostFullName, ValidCostFullName());
			_vtt.SetValidation(_lblLgfFullName, ValidLgfFullName());
			_vtt.SetValidation(_nbxDecimals, ValidDecimals());

			// Syncs the dependent controls with whatever states the two checkboxes have reached by
			// this point, including any change made while the graph type was being selected.
			ToggleNoDataCtrls();
			ToggleConversionDependentCtrls();
			base.OnLoad(e);
		}

	}
}
