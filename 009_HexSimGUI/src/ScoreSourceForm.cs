/*
 * A modal dialog that lets the user pick a score data file, set how it is read, name a series and
 * then build a HexMapScoreData from it. The browse button checks the chosen file with
 * ValidDataFile and then sets the checkbox defaults for its type in UpdateFileOptions. The series
 * name is copied into a field when its text box loses focus. Import checks both values, builds the
 * score data and closes with DialogResult.OK, after which the caller reads ScoreDataSource and
 * SeriesName.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
	public class ScoreSourceForm : System.Windows.Forms.Form
	{

		/// <summary>
		/// Stays null until Import succeeds, so callers should read it only after the dialog
		/// returns OK.
		/// </summary>
		public HexMapScoreData ScoreDataSource
		{
		   get { return _hmScores; }
		}

		public string SeriesName
		{
		   get { return _seriesName; }
		}

		/// <summary>
		/// Used as the starting folder of the open-file dialog in _btnBrowse_Click.
		/// </summary>
		public string InitialDirectory
		{
		   set { _initialDir = value; }
		   get { return _initialDir; }
		}

        #region --- Variables ---

        /// <summary>
        /// ValidDataFile searches this list for the lowercased extension of the chosen file.
        /// </summary>
        private const string VALID_FILE_EXTENSIONS = ".dbf, .csv, .txt";
        /// <summary>
        /// Filter text uses the description|patterns form that FileDialog.Filter expects, with
        /// patterns split by semicolons.
        /// </summary>
        private const string FILTER_STR = "Data Files (*.dbf, *.csv, *.txt)|*.dbf;*.csv;*.txt";

		private HexMapScoreData _hmScores;
		private string _fileName;
		private string _seriesName;
        private string _initialDir;

        #endregion --- Variables ---

        #region --- Windows Forms Controls ---

        private System.Windows.Forms.TextBox _tbxFileName;
        private System.Windows.Forms.Button _btnBrowse;
		private System.Windows.Forms.CheckBox _chkHasHeaderRow;
		private System.Windows.Forms.CheckBox _chkHasHexIdColumn;
		private System.Windows.Forms.Label _lblSeriesName;
		private System.Windows.Forms.TextBox _tbxSeriesName;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
        private System.ComponentModel.Container components;

        #endregion --- Windows Forms Controls ---

        public ScoreSourceForm()
		{
			InitializeComponent();
			
			// Both options stay disabled until a file is chosen, and UpdateFileOptions then
			// enables them.
			_chkHasHeaderRow.Checked = false;
			_chkHasHeaderRow.Enabled = false;
			_chkHasHexIdColumn.Checked = false;
			_chkHasHexIdColumn.Enabled = false;
			
	     	_hmScores = null;
			_fileName = "";
			_seriesName = "";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScoreSourceForm));
			this._tbxFileName = new System.Windows.Forms.TextBox();
			this._btnBrowse = new System.Windows.Forms.Button();
			this._chkHasHeaderRow = new System.Windows.Forms.CheckBox();
			this._chkHasHexIdColumn = new System.Windows.Forms.CheckBox();
			this._lblSeriesName = new System.Windows.Forms.Label();
			this._tbxSeriesName = new System.Windows.Forms.TextBox();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _tbxFileName
			// 
			this._tbxFileName.Location = new System.Drawing.Point(120, 16);
			this._tbxFileName.Name = "_tbxFileName";
			this._tbxFileName.ReadOnly = true;
			this._tbxFileName.Size = new System.Drawing.Size(264, 20);
			this._tbxFileName.TabIndex = 1;
			// 
			// _btnBrowse
			// 
			this._btnBrowse.Location = new System.Drawing.Point(8, 16);
			this._btnBrowse.Name = "_btnBrowse";
			this._btnBrowse.Size = new System.Drawing.Size(104, 23);
			this._btnBrowse.TabIndex = 2;
			this._btnBrowse.Text = "Set Data Source";
			this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
			// 
			// _chkHasHeaderRow
			// 
			this._chkHasHeaderRow.Location = new System.Drawing.Point(8, 48);
			this._chkHasHeaderRow.Name = "_chkHasHeaderRow";
			this._chkHasHeaderRow.Size = new System.Drawing.Size(376, 20);
			this._chkHasHeaderRow.TabIndex = 3;
			this._chkHasHeaderRow.Text = "Ignore first row in data file";
			// 
			// _chkHasHexIdColumn
			// 
			this._chkHasHexIdColumn.Location = new System.Drawing.Point(8, 72);
			this._chkHasHexIdColumn.Name = "_chkHasHexIdColumn";
			this._chkHasHexIdColumn.Size = new System.Drawing.Size(376, 20);
			this._chkHasHexIdColumn.TabIndex = 4;
			this._chkHasHexIdColumn.Text = "First data column contains hexagon indices";
			// 
			// _lblSeriesName
			// 
			this._lblSeriesName.Location = new System.Drawing.Point(8, 112);
			this._lblSeriesName.Name = "_lblSeriesName";
			this._lblSeriesName.Size = new System.Drawing.Size(72, 20);
			this._lblSeriesName.TabIndex = 5;
			this._lblSeriesName.Text = "Series Name:";
			this._lblSeriesName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbxSeriesName
			// 
			this._tbxSeriesName.Location = new System.Drawing.Point(80, 112);
			this._tbxSeriesName.Name = "_tbxSeriesName";
			this._tbxSeriesName.Size = new System.Drawing.Size(304, 20);
			this._tbxSeriesName.TabIndex = 6;
			this._tbxSeriesName.Leave += new System.EventHandler(this._tbxLayerName_Leave);
			// 
			// _btnOK
			// 
			this._btnOK.Location = new System.Drawing.Point(8, 184);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 7;
			this._btnOK.Text = "Import";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(312, 184);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 8;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// ScoreSourceForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 220);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._tbxSeriesName);
			this.Controls.Add(this._lblSeriesName);
			this.Controls.Add(this._chkHasHexIdColumn);
			this.Controls.Add(this._chkHasHeaderRow);
			this.Controls.Add(this._btnBrowse);
			this.Controls.Add(this._tbxFileName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ScoreSourceForm";
			this.Text = "Import New Series and Data";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void UpdateFileOptions()
		{
			string ext = System.IO.Path.GetExtension(_fileName).ToLower();
			
			// Any other extension matches no case, so the checkboxes keep their current state.
			switch (ext)
			{
		        // For .dbf files the header-row option is forced off and locked, and only the hex
		        // index option can be changed.
		        case ".dbf" :
					_chkHasHeaderRow.Checked = false;
					_chkHasHeaderRow.Enabled = false;
					_chkHasHexIdColumn.Enabled = true;
					_chkHasHexIdColumn.Checked = true;
					break;
				case ".csv" :
				case ".txt" :
					_chkHasHeaderRow.Enabled = true;
					_chkHasHeaderRow.Checked = true;
					_chkHasHexIdColumn.Enabled = true;
					_chkHasHexIdColumn.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Shows its own error box before returning false, so callers only need to stop.
		/// </summary>
		private bool ValidDataFile( string fullName )
		{
			bool rc = false;

			string title = "Data File Error";
			MessageBoxButtons buttons = MessageBoxButtons.OK;
			MessageBoxIcon icon = MessageBoxIcon.Error;
			
			if (!System.IO.File.Exists(fullName))
			{
				string msg = "Cannot find file \"" + fullName + "\"";
				MessageBox.Show(msg, title, buttons, icon);
				return rc;
			}
			
			string ext = System.IO.Path.GetExtension(fullName).ToLower();
			
			if (VALID_FILE_EXTENSIONS.IndexOf(ext) < 0)
			{
				string msg = "Unsupported file type \"" + ext + "\"";
				MessageBox.Show(msg, title, buttons, icon);
				return rc;
			}
			
			rc = true;
			
			return rc;
		}

		private void _btnBrowse_Click(object sender, System.EventArgs e)
		{
			FileDialog oFileDialog = new OpenFileDialog();

			oFileDialog.InitialDirectory = _initialDir;
			oFileDialog.Title = "Select Timestep Data File";
			oFileDialog.Filter = FILTER_STR;

			DialogResult dlgRes = oFileDialog.ShowDialog();

			// On cancel or an invalid file, the previous file name and options are kept.
			if ((dlgRes != DialogResult.OK) || (!ValidDataFile(oFileDialog.FileName)))
				return;

			_fileName = oFileDialog.FileName;
			_tbxFileName.Text = _fileName;

			// Changing the text does not cause the cursor to scroll to the end,
			// so here is our hack to get it to move to the end.
			_tbxFileName.Focus();
			_tbxFileName.SelectionStart = _tbxFileName.Text.Length;

			_btnBrowse.Focus();

			// Must run after _fileName is set, since it reads the extension from that field.
			UpdateFileOptions();
		}

        private void _btnOK_Click(object sender, System.EventArgs e)
		{
			string title = "Cannot Import Data";
			MessageBoxButtons buttons = MessageBoxButtons.OK;
			MessageBoxIcon icon = MessageBoxIcon.Error;

			if (_fileName == "")
			{
				string msg = "No data source specified.";
				MessageBox.Show(msg, title, buttons, icon);
				return;
			}
			
			// Reads the field set by _tbxLayerName_Leave, not the text box itself.
			if (_seriesName == "")
			{
				string msg = "No series name specified.";
				MessageBox.Show(msg, title, buttons, icon);
				return;
			}
			
			try 
			{
				_hmScores = new HexMapScoreData(_fileName);
				_hmScores.HasHeaderRow = _chkHasHeaderRow.Checked;
				_hmScores.HasHexIdColumn = _chkHasHexIdColumn.Checked;
			}
			catch ( HexSimFatalException fatalException )
			{ 
			  // The partly built score data is dropped and the fatal exception goes on to the
			  // caller.
			  _hmScores = null;
			  throw fatalException;
			}
	        catch ( Exception ex ) 
			{
				// Any other error is shown with its stack trace and the dialog stays open so
				// another file can be tried.
				string msg = "Failure in data source file.\nException Was:\n"
					+ ex.Message
					+ "\nStack Trace Is:\n" + ex.StackTrace
					+ "\n";
				MessageBox.Show(msg, title, buttons, icon);
				return;
			} 
            // Setting DialogResult on a modal form closes it and returns OK from ShowDialog.
            DialogResult = DialogResult.OK;
		}
		

        /// <summary>
        /// Closing is handled by the button's DialogResult of Cancel, which the form also uses for
        /// Escape through CancelButton.
        /// </summary>
        private void _btnCancel_Click(object sender, System.EventArgs e)
		{
	     
		}

		/// <summary>
		/// This is the only place _seriesName is updated from the text box.
		/// </summary>
		private void _tbxLayerName_Leave(object sender, System.EventArgs e)
		{
			_seriesName = _tbxSeriesName.Text;
		}

	   
	} // end class
	
} // end namespace
