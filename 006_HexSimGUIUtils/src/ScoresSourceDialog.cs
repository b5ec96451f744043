/*
 * Lets the user pick a scores data file and describe the hexagon grid it belongs to, and hands
 * both back through read-only properties. Browsing validates the file, loads it into a
 * HexMapScoreData, reads its first row as column labels and then resets the checkboxes and the
 * scores-column spinner from that file. The geometry boxes write into _rows, _columns and _hex
 * only when they pass validation. OK runs the grid checks first and the data-source check second,
 * copies the checkbox states into the score data and closes the dialog. Cancel clears the score
 * data, so ScoreDataSource returns null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using HexSimDomain;

// 9-July-2009
// Modified to support 64-bit with interim handling of string conversion depending upon processor size
#pragma warning disable 612, 618

namespace HexSimGUIUtils
{
	public partial class ScoresSourceDialog : Form
	{
		/// <summary>
		/// ValidDataFile tests each file's extension against this string with a substring search,
		/// so it must list every extension that FILTER_STR offers.
		/// </summary>
		const string VALID_FILE_EXTENSIONS = ".dbf, .csv, .txt";
		const string FILTER_STR            = "Data Files (*.dbf, *.csv, *.txt)|*.dbf;*.csv;*.txt";

		/// <summary>
		/// Null until a file loads without an exception, and cleared again by a failed load or by
		/// Cancel.
		/// </summary>
		HexMapScoreData _hmScores;
		string          _initialDir;
		string          _fileName;
		/// <summary>
		/// Strings from the file's first row, indexed by the spinner value to label the chosen
		/// column.
		/// </summary>
		List< string >  _colNames;

		/// <summary>
		/// Rows and columns are stored unsigned, and only non-negative box entries reach them.
		/// </summary>
		uint            _rows;
		uint            _columns;
		bool            _narrow;
		HexDimensions   _hex;


		#region Construction and Initialization Methods

		/// <summary>
		/// Creates an instance of the score data source selection dialog.
		/// </summary>
		/// <param name="defaultGrid">
		/// Optional GridGeomatry object from which to set default values.
		/// <remarks>
		/// If a null object is passed, the user will be prompted to specify the entire
		/// grid configuration.  The scores source will also be unlocked so that the user
		/// may edit the scoring source declaration (i.e. which file).  If a grid geometry
		/// object is passed, all grid geometry controls are set accordingly and made read only
		/// since the user must stay consistent with an already defined grid.  The user will
		/// be notified however, if they attempt to change the scoring file to one that is
		/// inconsistent with the existing grid.
		/// </remarks>
		/// </param>
		/// <returns>
		/// A new score data source selection dialog.
		/// </returns>
		public ScoresSourceDialog(GridGeometry defaultGrid)
		{
			InitializeComponent();

			// The file options and the spinner stay disabled until a data file has been loaded.
			_chkHasHeaderRow.Checked        = false;
			_chkHasHeaderRow.Enabled        = false;
			_chkHasHexIdColumn.Checked      = false;
			_chkHasHexIdColumn.Enabled      = false;
			_nudScoresColumn.Minimum        = 0;
			_nudScoresColumn.Maximum        = 0;
			_nudScoresColumn.Enabled        = false;
			_hmScores                       = null;
			_fileName                       = "";
			_colNames                       = new List<string>();

			_lblColumnCount.Text = GetColumnCountText();

			// Without a grid, every size starts at zero and narrow is selected, so OK fails until
			// the user enters a valid size.
			if ( defaultGrid == null )
			{
				_hex      = new HexDimensions(CoordinateType.meters);

				_hex.Width = 0.0;
				_rows      = 0;
				_columns   = 0;
				_narrow    = true;
			}
			else
			{
				_hex      = new HexDimensions(CoordinateType.meters);

				_hex.Width = defaultGrid.HexWidth;
				_rows      = defaultGrid.HexRows;
				_columns   = defaultGrid.HexColumns;
				_narrow    = defaultGrid.Narrow;
			}

			// Stops the dialog from being resized smaller than its layout size.
			MinimumSize = Size;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The controls are filled here from the fields set in the constructor.
			_nbxRows.Number        = (int)_rows;
			_nbxCols.Number        = (int)_columns;
			_nbxHectares.Number    = _hex.Hectares;
			_rbnNarrow.Checked     = _narrow;
			_rbnWide.Checked       = !_rbnNarrow.Checked;
		}

		#endregion

		#region Private Methods

		private void UpdateFileOptions()
		{
			// Setting the Checked properties below raises CheckedChanged, which runs
			// ToggleIdColumnDependentCtrls.
			string ext = Path.GetExtension( _fileName ).ToLower();

			// DBF files are treated as having no header row to skip, so that option is forced off
			// and locked.
			if ( ext == ".dbf" )
			{
				_chkHasHeaderRow.Checked   = false;
				_chkHasHeaderRow.Enabled   = false;
				_chkHasHexIdColumn.Enabled = true;
				_chkHasHexIdColumn.Checked = true;
			}
			else if ( ext == ".csv"  ||  ext == ".txt" )
			{
				_chkHasHeaderRow.Enabled   = true;
				_chkHasHeaderRow.Checked   = true;
				_chkHasHexIdColumn.Enabled = true;
				_chkHasHexIdColumn.Checked = true;
			}

			_nudScoresColumn.Enabled = ( _hmScores != null  &&  _fileName != "" );

			_lblColumnCount.Text   = GetColumnCountText();
		}

		private void UpdateColumnNameDisplay()
		{
			string name;
			int    ndx  = (int)_nudScoresColumn.Value;

			// An index past the end of the first row shows a blank name instead of throwing.
			if ( ndx < _colNames.Count )
			{
				name = _colNames[ ndx ];
			}
			else
			{
				name = "";
			}

			_tbxColumnName.Text = name;
		}

		private bool ValidDataFile( string fullName )
		{
			bool   okay = false;

			string title = "Data File Error";
			string msg, ext;

			if ( !File.Exists( fullName ) )
			{
				msg = "Cannot find file \"" + fullName + "\"";
				MessageBox.Show( msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error );
				return okay;
			}

			ext = Path.GetExtension( fullName ).ToLower();
			// The check finds the extension inside the list text, e.g. ".csv" is found at position
			// 5 and so passes.
			if ( VALID_FILE_EXTENSIONS.IndexOf( ext ) < 0 )
			{
				msg = "Unsupported file type \"" + ext + "\"";
				MessageBox.Show( msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error );
				return okay;
			}

			okay = true;

			return okay;
		}

		private string GetColumnCountText()
		{
			// Maximum is the file's column count minus one. For a 5-column file Maximum is 4: 4
			// scores columns are reported with an ID column, and 5 without one, because column 0
			// then holds scores too. Before any file loads, Maximum is 0 and the count stays 0.
			int nColumns = (int)_nudScoresColumn.Maximum;

			if ( nColumns > 0  &&  !_chkHasHexIdColumn.Checked )
			{
				nColumns++;
			}

			return string.Format( "{0} Scores Columns Available", nColumns );
		}

		private void ToggleIdColumnDependentCtrls()
		{
			// With an ID column, column 0 can't hold scores, so the lowest selectable index
			// becomes 1. For a one-column file Maximum is 0, so the minimum is held at 0.
			int minVal = ( _chkHasHexIdColumn.Checked ) ? 1 : 0;

			if ( minVal > _nudScoresColumn.Maximum )
			{
				minVal = (int)_nudScoresColumn.Maximum;
			}

			if ( minVal != (int)_nudScoresColumn.Minimum )
			{
				// The value is read before Minimum changes, then raised to the new minimum if it
				// falls below it.
				int newVal = (int)_nudScoresColumn.Value;

				_nudScoresColumn.Minimum = minVal;;

				if ( newVal < minVal )
				{
					newVal = minVal;
				}

				_nudScoresColumn.Value = newVal;
			}

			_lblColumnCount.Text = GetColumnCountText();
		}

		private MethodResult ValidHectares()
		{
			MethodResult result = new MethodResult( true );

			if ( HexHectares <= 0 )
			{
				result.SetStatus( MethodResult.FailLevel.Error, "Hexagon Area must be greater than zero." );
			}

			return result;
		}

		private MethodResult ValidRows()
		{
			MethodResult result = new MethodResult( true );

			if ( Rows < 1 )
			{
				result.SetStatus( MethodResult.FailLevel.Error, "Rows must be one or more." );
			}

			// The product is taken in long so it can't overflow. For example, 70000 rows × 70000
			// columns = 4,900,000,000, which exceeds uint.MaxValue (4,294,967,295).
			long nHex = ( (long)Rows * (long)Columns );
			if ( nHex > uint.MaxValue)
			{
				result.SetStatus( MethodResult.FailLevel.Error, "Too many total hexagons" );
			}

			return result;
		}

		private MethodResult ValidColumns()
		{
			MethodResult result = new MethodResult(true);

			// In narrow geometry a single column is rejected.
			if ( Columns == 1  &&  Narrow )
			{
				result.SetStatus( MethodResult.FailLevel.Error, "Cannot use narrow with a single column." );
			}

			if ( Columns < 1 )
			{
				result.SetStatus( MethodResult.FailLevel.Error, "Columns must be one or more." );
			}

			long nHex = ( (long)Rows * (long)Columns );
			if ( nHex > uint.MaxValue )
			{
				result.SetStatus( MethodResult.FailLevel.Error, "Too many total hexagons" );
			}

			return result;
		}

		/// <summary>
		/// Validates current grid configuration info against pertinent grid limits.
		/// </summary>
		/// <returns>
		/// Result of the validation.  A hard failure is returned for any situation
		/// that should prevent the creation of the grid.
		/// </returns>
		/// <remarks>
		/// This method updates the result object with cumulative status flag and
		/// text messages.  It is the caller's responsibility to give the user the
		/// opportunity to change any invalid parameters.
		/// </remarks>
		private MethodResult ValidateGridConfiguration()
		{
			// Assume everything will be 'okay'...
			MethodResult result = new MethodResult( true );;

			MethodResult subResult;

			// Every check runs even after an earlier one fails, and each is combined into result
			// with AND, so the user sees all messages at once.
			subResult = ValidHectares();
			result.AND( subResult );

			subResult = ValidRows();
			result.AND( subResult );

			subResult = ValidColumns();
			result.AND( subResult );

			return result;
		}

		#endregion

		#region Event Handling Methods

		private void _chkHasHexIdColumn_CheckedChanged(object sender, EventArgs e)
		{
			ToggleIdColumnDependentCtrls();
		}

		private void _nudScoresColumn_ValueChanged(object sender, EventArgs e)
		{
			UpdateColumnNameDisplay();
		}

		private void _nbxHectares_Validated(object sender, EventArgs e)
		{
			// A negative entry is ignored, and the box is then reset to the stored value, so it
			// always shows what was accepted.
			if ( _nbxHectares.Number >= 0 )
			{
				_hex.Hectares = _nbxHectares.Number;
			}

			_nbxHectares.Number = _hex.Hectares;
		}

		private void _nbxRows_Validated(object sender, EventArgs e)
		{
			if ( _nbxRows.Number >= 0 )
			{
				_rows = (uint)_nbxRows.Number;
			}

			_nbxRows.Number = (int)_rows;
		}

		private void _nbxCols_Validated(object sender, EventArgs e)
		{
			if ( _nbxCols.Number >= 0 )
			{
				_columns = (uint)_nbxCols.Number;
			}

			_nbxCols.Number = (int)_columns;
		}

		private void _rbnNarrow_Click(object sender, EventArgs e)
		{
			// Both radio handlers read the Narrow button, because clicking Wide clears it.
			_narrow = _rbnNarrow.Checked;
		}

		private void _rbnWide_Click(object sender, EventArgs e)
		{
			_narrow = _rbnNarrow.Checked;
		}

		private void _btnBrowse_Click(object sender, EventArgs e)
		{
			FileDialog dlg        = new OpenFileDialog();
			dlg.InitialDirectory  = _initialDir;
			dlg.Title             = "Select Timestep Data File";
			dlg.Filter            = FILTER_STR;

			DialogResult result = dlg.ShowDialog();

			if ( result != DialogResult.OK )
			{
				return;
			}

			// _fileName is updated before the load is tried, so after a failed load it names the
			// bad file while _hmScores stays null, and OK still refuses.
			if ( ValidDataFile( dlg.FileName ) )
			{
				_fileName = dlg.FileName;
				_tbxFileName.Text = _fileName;

				string title      = "Cannot Open Data Source";
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBoxIcon    icon    = MessageBoxIcon.Error; 

				try
				{
					_hmScores = new HexMapScoreData( _fileName );
					_colNames.Clear();

					// IntPtr.Size is 8 in a 64-bit process, and the first row is read with a
					// different method in that case.
					if ( IntPtr.Size == 8 )
						_colNames.AddRange( _hmScores.GetFirstRowAsStrings2() );
					else
						_colNames.AddRange( _hmScores.GetFirstRowAsStrings()  );

					_nudScoresColumn.Minimum = 0;
					// Spinner indices run from 0 to one less than the file's column count. Below,
					// Maximum is raised if it ends up under Minimum.
					_nudScoresColumn.Maximum = _hmScores.Columns - 1;

					if ( _nudScoresColumn.Minimum > _nudScoresColumn.Maximum )
					{
						_nudScoresColumn.Maximum = _nudScoresColumn.Minimum;
					}
				}
				catch ( HexSimFatalException )
				{
					// Fatal errors clear the data source and propagate to the caller. All other
					// errors are shown to the user and leave the dialog open.
					_hmScores = null;
					throw;
				}
				catch ( Exception ex )
				{
					string msg = "Failure in data source file." +
						"\nException Was:\n" + ex.Message +
						"\nStack Trace Is:\n" + ex.StackTrace + "\n";

					_hmScores = null;
					MessageBox.Show( msg, title, buttons, icon );

					return;
				}

				UpdateColumnNameDisplay();
				// UpdateFileOptions may not change the ID checkbox, so no CheckedChanged event
				// fires. The explicit call after it still applies the spinner minimum and the
				// count label for the new file.
				UpdateFileOptions();
				ToggleIdColumnDependentCtrls();
			}
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			string title = "Cannot Import Data";

			MessageBoxButtons buttons  = MessageBoxButtons.OK;
			MessageBoxIcon    icon     = MessageBoxIcon.Error; 
			MethodResult      result;

			// Grid errors are reported before a missing data source, so the user fixes the
			// geometry first.
			result = ValidateGridConfiguration();
			if ( !result.Status )
			{
				string msg = result.Text;
				MessageBox.Show( msg, "Invalid Grid Configuration", buttons, icon );

				return;
			}

			if ( _fileName == ""  ||  _hmScores == null )
			{
				string msg = "No data source specified.";
				MessageBox.Show( msg, title, buttons, icon );

				return;
			}

			// The header and ID settings reach the score data only when OK succeeds.
			_hmScores.HasHeaderRow  = _chkHasHeaderRow.Checked;
			_hmScores.HasHexIdColumn = _chkHasHexIdColumn.Checked;

			// Setting DialogResult closes a dialog shown with ShowDialog.
			DialogResult = DialogResult.OK;
		}

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			// Clearing the score data means callers read null from ScoreDataSource after Cancel.
			_hmScores = null;
			DialogResult = DialogResult.Cancel;
		}

		#endregion

		#region Properties

		public HexMapScoreData ScoreDataSource
		{
			get { return _hmScores; }
		}

		public string InitialDirectory
		{
			get { return _initialDir; }
			set { _initialDir = value; }
		}

		public int ScoresColumn
		{
			// The spinner value is a zero-based column index in the data file, and with an ID
			// column it is at least 1.
			get { return (int)_nudScoresColumn.Value; }
		}

		public string FileFullName
		{
			get { return _fileName; }
		}

		public uint Rows
		{
			get { return _rows; }
		}

		public uint Columns
		{
			get { return _columns; }
		}

		public bool Narrow
		{
			// Read from the radio button, not from the _narrow field.
			get { return _rbnNarrow.Checked; }
		}

		public double HexHectares
		{
			get { return _hex.Hectares; }
		}

		public double HexArea
		{
			get { return _hex.Area; }
		}

		#endregion
	}
}
