/*
 * Modal dialog that collects hexagon value conversion rules from a ScoreConversionsCtrl, the
 * series steps they apply to, and a choice between creating new spatial data and overwriting the
 * selected steps. The caller fills the step list with SetTimeStepList before showing it, and
 * OnLoad then selects every step and defaults to create mode. On accept the dialog requires at
 * least one selected step, checks the rules for overlaps and per-row errors, and in create mode
 * asks a SeriesStepChooserForm for the new series name. Once DialogResult is OK, the caller reads
 * ReplacementTable, SeriesName, SelectedTimeSteps and CreateStep.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using HexSimDomain;

#pragma warning disable 1591

namespace HexSimGUI
{
    public partial class ReplaceRangeDialog : Form
    {
        #region _wsm

        /// <summary>
        /// Read only in the accept handler, where its HMMgr is handed to the series chooser.
        /// </summary>
        HexSimDomain.WorkspaceManager _wsm;
		#endregion
		#region _seriesName

		/// <summary>
		/// Set by SetTimeStepList. In create mode the accept handler replaces it with the name
		/// typed into the chooser.
		/// </summary>
		string	_seriesName;

		public	System.Data.DataTable	ReplacementTable
		{
			get	{ return _scc.ReplacementTable;	}
		}
		public	string					SeriesName
		{
			get	{ return _seriesName;	}
		}
		public	string[]				SelectedTimeSteps
		{
			get
			{
				// Copies the listbox selection in selection order. The cast below needs every item
				// to be a string, which holds because SetTimeStepList adds only strings.
				System.Collections.ArrayList	selected	= 
													new System.Collections.ArrayList(_lbxSteps.SelectedItems);
				return (string[])selected.ToArray(typeof(string));
			}
		}
		#endregion
		#region _createStep

		/// <summary>
		/// Null until accept succeeds. It then holds the text of the first selected step, or the
		/// chooser's TimeStep in create mode when the chooser is not SeriesOnly.
		/// </summary>
		string				_createStep;

		public	string		CreateStep
		{
			get	{ return _createStep;	}
		}
		#endregion

		#region Constructors 
		
		public ReplaceRangeDialog(HexSimDomain.WorkspaceManager wsm)
        { 
			_wsm = wsm;
			InitializeComponent();

			// The designer size becomes the smallest size the sizable tool window can be shrunk
			// to.
			MinimumSize = Size;
		}
		
		#endregion

		#region SetTimeStepList

		/// <summary>
		/// Replaces any earlier list rather than appending to it. It must run before the dialog
		/// loads, because OnLoad selects whatever items are present at that point.
		/// </summary>
		public void SetTimeStepList(string seriesName, string[] steps)
		{
			_seriesName							= seriesName;
			_lblSeriesName.Text					= "Series: \"" + _seriesName + "\"";

			_lbxSteps.BeginUpdate();
			_lbxSteps.Items.Clear();
			foreach (string item in steps)
            { _lbxSteps.Items.Add(item); }
			_lbxSteps.EndUpdate();
		}
		#endregion

		#region Misc. functions
		#region ValidRange, ValidRules

		/// <summary>
		/// The unboxing casts need bool and float cells, so a DBNull cell would throw. Examples: lo
		/// 2 and hi 1 is an inversion; lo 5, hi 5 and new 5 is a singularity; lo 5 and hi 5 with
		/// both ends open is empty and also a singularity; lo 5 and hi 5 with the low end closed
		/// and new 3 passes.
		/// </summary>
		private	MethodResult	ValidRange(DataRow dtRow)
		{
			MethodResult		mr	=	new MethodResult(true);

			bool				loClosed	= (bool)dtRow[_scc.ColLoIntervalName];
			float				loValue	= (float)dtRow[_scc.ColLoValueName];
			float				hiValue	= (float)dtRow[_scc.ColHiValueName];
			bool				hiClosed	= (bool)dtRow[_scc.ColHiIntervalName];
			float				newValue	= (float)dtRow[_scc.ColNewValueName];

			if (hiValue < loValue)
            {
				mr.SetStatus(MethodResult.FailLevel.Error, "Range inversion");
			}
			//	Protect for the condition where the range is a singular value on the
			//		new value itself	
			//				i.e., marginal condition
			else if (((loValue == hiValue) && (hiValue == newValue) ))
			{
				mr.SetStatus(MethodResult.FailLevel.Error, "Range singularity");
			}
			//	Protect for the condition where the range is a singular value,
			//		and neither side has an interval designation
			else if (((loValue == hiValue) && !loClosed && !hiClosed ))
			{
				mr.SetStatus(MethodResult.FailLevel.Error, "Range singularity");
			}
			return	mr;
		}
		/// <summary>
		/// A new value of zero is allowed; only negative values fail.
		/// </summary>
		private	MethodResult	ValidNewValue(DataRow dtRow)
		{
			MethodResult		mr	=	new MethodResult(true);

			float				newValue	= (float)dtRow[_scc.ColNewValueName];

			if (newValue < 0.0f)
            {
				mr.SetStatus(MethodResult.FailLevel.Error, "New Value is less than zero");
			}
			return mr;
		}
		/// <summary>
		/// Both checks run on every row and all messages are gathered, so one row can add two
		/// lines. Rule numbers are zero-based row positions, and an empty table passes.
		/// </summary>
		private	MethodResult	ValidRules(DataTable rTable)
		{
			MethodResult		mr	= new MethodResult(true);

			StringBuilder		concat = new StringBuilder("");
			int					i	= 0;
			foreach (DataRow item in rTable.Rows)
            {
				string				msgFormat	= "\n{0}: rule {1}";

				MethodResult		vr	= ValidRange(item);
				if (!vr)
					concat.AppendFormat(msgFormat, vr.Text, i);
				MethodResult		vnv	= ValidNewValue(item);
				if (!vnv)
					concat.AppendFormat(msgFormat, vnv.Text, i);
				++i;
			}

			mr.Status	= (concat.Length == 0);
			if (!mr)
				mr.Text	= concat.ToString();

			return	mr;
		}
		#endregion
		#region NoOverlap, RangesOverlap, WithinInterval

		/// <summary>
		/// Each overlapping pair adds one line, so an empty or single-row table passes.
		/// </summary>
		private	MethodResult	NoOverlap(DataTable rTable)
		{
			MethodResult		mr	= new MethodResult(true);
			StringBuilder		sb	= new StringBuilder();

			for (int curIdx = 0; curIdx < rTable.Rows.Count; ++curIdx)
            {
				// Starting at curIdx reports each pair at most once, testing it both ways; the diagonal
				// pair is skipped by RangesOverlap. Reported rule numbers are zero-based row positions.
				for (int tgtIdx = curIdx; tgtIdx < rTable.Rows.Count; ++tgtIdx)
                {
					if (RangesOverlap(curIdx, tgtIdx, rTable) || RangesOverlap(tgtIdx, curIdx, rTable))
                    {
						sb.AppendFormat("\nRange overlap: rule {0} ", curIdx);
						sb.AppendFormat("and rule {0}", tgtIdx);
					}		
				}
			}

			mr.Status	= sb.Length == 0;
			if (!mr)
				mr.Text	= sb.ToString();

			return mr;
		}
		/// <summary>
		/// Only tests whether this row's endpoints fall inside the target interval, so the caller
		/// also tests the reverse. Example: [1,10] against (3,4) fails this way round, but the
		/// reverse finds 3 strictly inside (1,10).
		/// </summary>
		private	bool			RangesOverlap(int curIdx, int tgtIdx, DataTable rTable)
		{
			if (curIdx == tgtIdx)
				return	false;

			DataRow				curRow = rTable.Rows[curIdx];
			bool				loClosed = (bool)curRow[_scc.ColLoIntervalName];
			float				loValue = (float)curRow[_scc.ColLoValueName];
			float				hiValue = (float)curRow[_scc.ColHiValueName];
			bool				hiClosed = (bool)curRow[_scc.ColHiIntervalName];

			bool				overlap	= WithinInterval(loClosed, loValue, tgtIdx, rTable);
			bool				overlap2 = WithinInterval(hiClosed, hiValue, tgtIdx, rTable);

			if (overlap)
				return	true;
			else return	overlap2;
		}
		/// <summary>
		/// A value strictly between the bounds always counts. A value equal to a bound counts only
		/// when both the passed flag and that bound's flag are closed. Example: a closed hi of 5
		/// against a closed lo of 5 overlaps, but it does not if either side is open.
		/// </summary>
		private	bool			WithinInterval(bool closed, float fVal, int tgtIdx, DataTable rTable)
		{
			DataRow				tgtRow = rTable.Rows[tgtIdx];
			bool				loClosed = (bool)tgtRow[_scc.ColLoIntervalName];
			float				loValue = (float)tgtRow[_scc.ColLoValueName];
			float				hiValue = (float)tgtRow[_scc.ColHiValueName];
			bool				hiClosed = (bool)tgtRow[_scc.ColHiIntervalName];

			if ((fVal == loValue) && closed)
            {
				if (loClosed)
					return	true;
			}
			if (fVal > loValue && fVal < hiValue)
				return	true;
			if ((fVal == hiValue) && closed)
            {
				if (hiClosed)
					return	true;
			}
			return	false;
		}
		#endregion
		#endregion

		#region GUI Events
		#region _btnAccept_Click

		private void _btnAccept_Click(object sender, System.EventArgs e)
        {
			string				mBoxText;

			// Steps are checked first, so rule errors are only reported once at least one step is
			// selected.
			if (_lbxSteps.SelectedIndices.Count < 1)
            {
				mBoxText = "Please select one or more series steps.";
				MessageBox.Show(mBoxText, "No Series Steps Selected",
											MessageBoxButtons.OK, MessageBoxIcon.Hand);
				_lbxSteps.Focus();
				return;
			}

			DataTable			replacementTable = _scc.ReplacementTable;

			MethodResult		mrn	= NoOverlap(_scc.ReplacementTable);
			// Folds the per-row rule check into the overlap result, so both kinds of error are
			// checked before a single message is shown.
			mrn.AND(ValidRules(replacementTable));

			if (!mrn)
            {
				mBoxText	= "One or more conversion rule errors must be fixed\n" +
												"before the hexagon values can be altered:\n" + mrn.Text;
				MessageBox.Show(mBoxText, "Conversion Rule Errors",
											MessageBoxButtons.OK, MessageBoxIcon.Hand);
				_scc.Focus();
				return;
			}

			//	If ok, set createStep and continue
			_createStep = _lbxSteps.SelectedItems[0].ToString();

			if (_rbnCreate.Checked)
			{
                HexSimDomain.HexmapsManager manager = _wsm.HMMgr;
                //		Figure out what to call the new series
                SeriesStepChooserForm chooser = 
                                    new SeriesStepChooserForm(_lbxSteps.SelectedIndices.Count > 1);
                chooser.SetSpatialSeriesManager(manager);
                chooser.Title				=  "Specify New Series Name";
                chooser.OkButtonText		=  "OK";
                DialogResult			res	=  chooser.ShowDialog();

                // Cancelling the chooser leaves DialogResult unset, so this dialog stays open for
                // another try.
                if (res != DialogResult.OK)
                    return;

                _seriesName	=  chooser.SeriesName;
                if (!chooser.SeriesOnly)
                    _createStep = chooser.TimeStep.ToString();
			}

			// Assigning DialogResult closes the modal dialog and returns OK to ShowDialog.
			DialogResult	=  DialogResult.OK;
		}
		#endregion
		#region _btnCancel_Click

		private void _btnCancel_Click(object sender, System.EventArgs e)
        {
			DialogResult	= DialogResult.Cancel;
		}
		#endregion
		#region _rbnCreate_CheckedChanged, _rbnOverwrite_CheckedChanged

		private void _rbnCreate_CheckedChanged(object sender, System.EventArgs e)
		{
			_rbxLowerMsg.Text		= "";
			_rbxLowerMsg.ForeColor	= SystemColors.ControlText;
		}
		private void _rbnOverwrite_CheckedChanged(object sender, System.EventArgs e)
		{
			_rbxLowerMsg.Text		= "Any conversions applied will PERMANENTLY ALTER\n" +
										"selected series steps BOTH IN MEMORY AND ON DISK.";
			_rbxLowerMsg.ForeColor	= Color.Red;
		}
		#endregion
		#region OnLoad

		protected override void OnLoad(System.EventArgs e)
		{
			//	Select all time steps
			if (_lbxSteps.SelectionMode != SelectionMode.One)
				for (int i = 0; i < _lbxSteps.Items.Count; ++i)
					_lbxSteps.SetSelected(i, true);

			// Create mode is set again on every load, whatever was chosen in an earlier showing.
			_rbnCreate.Checked	= true;
			_rbnOverwrite.Checked	= false;

			base.OnLoad(e);
		}
		#endregion
		#endregion

	}
}
