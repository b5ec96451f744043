/*
 * Shows a locus's allele frequencies in a grid with one column per allele and one row per
 * interval, and writes each edited cell back to the LocusInfo, showing the locus's own checks as
 * cell and row error text. SetDataSource must be called before any other handler runs, because
 * they all read _curLocus; it builds the columns, then the rows, then the corner header text. The
 * context menu imports and exports the same table as comma-separated lines, one interval per line,
 * using invariant-culture numbers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace HexSimGUI {
	using HexSimDomain;

	public partial class LocusAlleleFrequenciesCtrl : UserControl {
		/// <summary>
		/// Stays null until SetDataSource runs; every handler below reads it.
		/// </summary>
		private	LocusInfo						_curLocus     = null;

		public LocusAlleleFrequenciesCtrl() {
			InitializeComponent();
			return;
		}

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		/// <summary>
		/// Arrows are used only when the header font is Arial Unicode MS, with ASCII arrows
		/// otherwise; the "Intervals" line appears only for a regional distribution.
		/// </summary>
		private void	UpdateTopLeftHeaderCell() {
			string	title	= "";

			if (_dgv.ColumnHeadersDefaultCellStyle.Font.Name == "Arial Unicode MS") {
				if (_curLocus.Distribution == LocusInfo.DistributionType.regional) {
					title = "Alleles ⇒\nIntervals ⇓";
				} else {
					title = "Alleles ⇒";
				}
			} else {
				if (_curLocus.Distribution == LocusInfo.DistributionType.regional) {
					title = "Alleles ->\nIntervals v";
				} else {
					title = "Alleles ->";
				}
			}

			_dgv.TopLeftHeaderCell.Value = title;
			return;
		}

		public	void	SetDataSource(LocusInfo curLocus) {
			// A null locus becomes an empty placeholder, so the handlers never read through null.
			_curLocus    	= curLocus	?? new LocusInfo("No Locus");

			// Columns must exist before rows, since UpdateDgv adds nothing to a grid without
			// columns.
			ConfigureDgv();
			UpdateDgv();
			UpdateTopLeftHeaderCell();

			return;
		}
		private	void	ConfigureDgv() {
			// The handler is detached while columns are cleared, so any validation raised by the
			// clearing does not write into the locus.
			_dgv.CellValidated		-= new DataGridViewCellEventHandler(this._dgv_CellValidated);
			_dgv.Columns.Clear();
			_dgv.CellValidated		+= new DataGridViewCellEventHandler(this._dgv_CellValidated);

			DataGridViewCellStyle	style	= new DataGridViewCellStyle(_dgv.DefaultCellStyle);
			style.Alignment						= DataGridViewContentAlignment.MiddleCenter;
			// With 3 alleles this makes columns _col0, _col1 and _col2 headed "0", "1" and "2";
			// the style is a copy, so centring leaves the grid's default style alone.
			for (int allele = 0; allele < _curLocus.NumberOfAlleles; ++allele) {
				DataGridViewTextBoxColumn	alleleColumn		= new DataGridViewTextBoxColumn();
				alleleColumn.Name								= string.Format("_col{0}", allele);
				alleleColumn.HeaderText							= allele.ToString();
				alleleColumn.ReadOnly							= false;
				alleleColumn.DefaultCellStyle					= style;
				alleleColumn.SortMode							= DataGridViewColumnSortMode.NotSortable;
				alleleColumn.AutoSizeMode						= DataGridViewAutoSizeColumnMode.AllCells;
				alleleColumn.MinimumWidth						= 60;
				alleleColumn.FillWeight							= 1.0F;
				_dgv.Columns.Add(alleleColumn);
			}
			return;
		}
		private	void	UpdateDgv() {
			_dgv.CellValidated -= new DataGridViewCellEventHandler(this._dgv_CellValidated);
			_dgv.Rows.Clear();
			_dgv.CellValidated += new DataGridViewCellEventHandler(this._dgv_CellValidated);

			// DataGridView refuses Rows.Add when it has no columns, so a locus with zero alleles
			// shows an empty grid.
			if (_dgv.Columns.Count < 1)	{ return; }
			for (int interval = 0; interval < _curLocus.NumberOfIntervals; ++interval) {
				List<object>		values	= new List<object>();
				// The "R" format keeps enough digits for the text to parse back to the same float;
				// each Rows.Add also raises RowsAdded, which labels the row.
				foreach (float intervalAllele in _curLocus.GetAlleleVector(interval)) { values.Add(intervalAllele.ToString("R")); }
				_dgv.Rows.Add(values.ToArray());
			}
			return;
		}
		private	string	GetCellValueAsString(DataGridViewCell dgvCell) {
			// The edited text, since Mono raises CellValidated before the edit is committed.
			object			value	= dgvCell.EditedFormattedValue;
			return ((value == null) || (value == DBNull.Value)) ? "" : value.ToString();
		}
		private void _dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
			// A right-click on a data cell selects only that cell before the menu opens; header
			// clicks have index -1 and are ignored.
			if ((e.Button == MouseButtons.Right)						&&
				(_dgv.CurrentCell != null)								&& (!_dgv.CurrentCell.IsInEditMode) &&
				(e.ColumnIndex > -1) && (e.RowIndex > -1))				{
				_dgv.ClearSelection();
				_dgv[e.ColumnIndex, e.RowIndex].Selected	= true;
			}
			return;
		}
		private void _dgv_CellValidated(object sender, DataGridViewCellEventArgs e) {
			int						allele		= e.ColumnIndex;
			int						interval	= e.RowIndex;
			// Header cells report negative indices and map to no allele.
			if (allele < 0 || interval < 0)							{ return; }

			DataGridViewCell		dgvCell		= _dgv[allele, interval];
			string					valueString = GetCellValueAsString(dgvCell);
			float					value;
			// Text that does not parse leaves the locus unchanged, and the cell is reset below;
			// typing "abc" over 0.25 shows 0.25 again.
			bool					isNumeric	= float.TryParse(valueString, out value);

			if (isNumeric) {
				_curLocus.SetAlleleValue(interval, allele, value);
			}
			dgvCell.Value		= _curLocus.GetAlleleValue(interval, allele).ToString("R");
			// The cell shows the check for its own value, while the row shows the check for the
			// whole interval vector.
			dgvCell.ErrorText	= _curLocus.ValidAlleleFrequencyValue(interval, allele).Text;
			dgvCell.OwningRow.ErrorText = _curLocus.ValidAllelesVector(interval).Text;
			return;
		}
		private void _dgv_DataError(object sender, DataGridViewDataErrorEventArgs e) {
			// Cancelling the edit drops the bad input instead of letting the grid raise an
			// exception.
			e.ThrowException = false;
			_dgv.CancelEdit();
		}
		private void _dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
			for (int i = 0; i < e.RowCount; ++i) {
				int			index  = e.RowIndex + i;
				// Each new row is labelled with its interval text and starts with the vector check
				// as its error text.
				_dgv.Rows[index].HeaderCell.Value = _curLocus.GetIntervalText(index);
				_dgv.Rows[index].ErrorText        = _curLocus.ValidAllelesVector(index).Text;
			}
		}
		private void _ctxMenu_Opening(object sender, CancelEventArgs e) {
			DataGridViewCell	curCell		= _dgv.CurrentCell;
			// The menu stays closed while a cell is being edited.
			e.Cancel						= (curCell != null && curCell.IsInEditMode);
			return;
		}
		private void _ctxImport_Click(object sender, EventArgs e) {
			OpenFileDialog		ofd			= new OpenFileDialog();
			ofd.InitialDirectory			= _curLocus.TheScenario.WSMgr.CurrentWorkspace.FullName;
			ofd.Title						= "Select file to import";
			ofd.Filter						= "Trait Info files (*.csv;*.txt)|*.csv;*.txt";

			DialogResult		proceed		= ofd.ShowDialog();
			if (proceed != DialogResult.OK)							{ return; }

			StreamReader		inFile		= new StreamReader(ofd.FileName);
			string				inLine		= null;
			int					lineNumber	= 0;

			// Each line fills the next interval; with 4 alleles a valid line is "0.1,0.2,0.3,0.4",
			// and the first bad line stops the import while keeping the lines already read.
			while ((inLine = inFile.ReadLine()) != null) {
				string[]		inTokens	= inLine.Split(',');
				if (_curLocus.NumberOfAlleles != inTokens.Length) {
					MessageBox.Show("Incorrect number of Allele pairs");
					inFile.Close();
					return;
				}
				List<float>		tokens		= new List<float>();
				for (int i = 0; i < inTokens.Length; ++i) {
					float		tokenValue;
					if (!float.TryParse(inTokens[i], NumberStyles.Float, CultureInfo.InvariantCulture, out tokenValue)) {
						MessageBox.Show("Invalid allele value");
						inFile.Close();
						return;
					}
					tokens.Add(tokenValue);
				}
				_curLocus.SetAlleleVector(lineNumber++, tokens);
				UpdateDgv();
			}
			inFile.Close();
			// The count is the number of lines read, not the locus's interval count.
			MessageBox.Show(string.Format("Read {0} intervals", lineNumber));
			return;
		}
		private void _ctxExport_Click(object sender, EventArgs e) {
			SaveFileDialog sfd			= new SaveFileDialog();
			sfd.InitialDirectory		= _curLocus.TheScenario.WSMgr.CurrentWorkspace.FullName;
			sfd.Title					= "Select file to export";
			sfd.Filter					= "Trait Info files (*.csv)|*.csv";

			DialogResult		proceed		= sfd.ShowDialog();
			if (proceed != DialogResult.OK)							{ return; }

			StreamWriter		outFile		= new StreamWriter(sfd.FileName);
			for (int interval = 0; interval < _curLocus.NumberOfIntervals; ++interval) {
				StringBuilder	outLine		= new StringBuilder();
				foreach (float intervalAllele in _curLocus.GetAlleleVector(interval)) {
					// The separator goes only before the second and later values; invariant
					// culture writes a '.' decimal so the import can read the file back.
					if (outLine.ToString() == "") {
						outLine.Append(string.Format(CultureInfo.InvariantCulture, "{0}", intervalAllele));
					} else {
						outLine.Append(string.Format(CultureInfo.InvariantCulture, ",{0}", intervalAllele));
					}
				}
				outFile.WriteLine(outLine.ToString());
			}
			outFile.Close();
			MessageBox.Show(string.Format("Wrote {0} intervals", _curLocus.NumberOfIntervals));
			return;
		}
	}
}
