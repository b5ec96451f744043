/*
 * Provides a dialog where the user picks an existing spatial data series from a grid, or types a
 * new name and, unless in series-only mode, a positive time step. Selecting a grid row or leaving
 * the name or step box updates _curName and _curStep. The OK handler validates these values and
 * closes the form, and SeriesName and TimeStep return them. Call SetSpatialSeriesManager before
 * showing the form so that OnLoad sees the grid rows, sizes the layout to them and preselects the
 * row matching the constructor's name and step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.IO;

using HexSimDomain;

namespace HexSimGUI
{
	public class SeriesStepChooserForm : System.Windows.Forms.Form
	{
		private ISpatialSeriesManager _mgr;

		/// <summary>
		/// _ctorName and _ctorStep hold the constructor's values; OnLoad restores the current
		/// values from them, and a locked singleton series keeps _ctorName on row selection.
		/// </summary>
		private string _ctorName;
		private int    _ctorStep;
		/// <summary>
		/// _curName and _curStep are what OK validates and what SeriesName and TimeStep return.
		/// </summary>
		private string _curName;
		private int    _curStep;
		/// <summary>
		/// In series-only mode the step box is hidden, each series is listed once with its first
		/// step, and duplicates are checked by name alone.
		/// </summary>
		private bool   _seriesOnly;
		/// <summary>
		/// When set and not in series-only mode, the name box is disabled and choosing a grid row
		/// keeps _ctorName.
		/// </summary>
		private bool   _lockSingletonSeries;

		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.TextBox _tbxSeries;
		private HexSimGUIUtils.NumIntBox _nbxStep;
		private System.Windows.Forms.Label _lblName;
		private System.Windows.Forms.Label _lblStep;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.RichTextBox _rbxInfo;

		private System.Windows.Forms.Panel _pnlSeriesStep;
		private System.Windows.Forms.Panel _pnlButtons;
		private System.Windows.Forms.DataGridView _dgv;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColSeriesName;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColSeriesStep;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public string Title
		{
			get { return Text;              }
			set { Text = value;             }
		}

		public string InfoText
		{
			get { return _rbxInfo.Text;     }
			// An empty string hides the box; OnLoad also uses emptiness to decide whether the info
			// area takes space.
			set { _rbxInfo.Text = value; 
			      _rbxInfo.Visible = value != ""; }
		}

		public Color InfoTextColor
		{
			get { return _rbxInfo.ForeColor; }
			set { _rbxInfo.ForeColor = value;}
		}

		public string SeriesName
		{
			get { return _curName;          }
		}

		public uint TimeStep
		{
			get { return (uint)_curStep;    }
		}

		public string OkButtonText
		{
			get { return _btnOK.Text;       }
			set { _btnOK.Text = value;      }
		}

		public bool SeriesOnly
		{
			get { return _seriesOnly;       }
		}

		public bool LockSingletonSeries
		{
			set 
			{
				_lockSingletonSeries = value;
			}
			get
			{
				return _lockSingletonSeries;
			}
		}

		public SeriesStepChooserForm()
			: this("", 1, false)
		{
		}

		public SeriesStepChooserForm(bool seriesOnly)
			: this("", 1, seriesOnly)
		{
		}

		/// <summary>
		/// A name alone selects series-only mode with step 1.
		/// </summary>
		public SeriesStepChooserForm(string name)
			: this(name, 1, true)
		{
		}

		public SeriesStepChooserForm(string name, uint step)
			: this(name, step, false)
		{
		}

		readonly AnchorStyles _topAnchor
			= AnchorStyles.Top | AnchorStyles.Left 
				| AnchorStyles.Right; 

		readonly AnchorStyles _bottomAnchor
			= AnchorStyles.Bottom | AnchorStyles.Left 
				| AnchorStyles.Right; 
		/// <summary>
		/// InitializeComponent must run first because InfoText below writes to _rbxInfo.
		/// </summary>
		public SeriesStepChooserForm(string name, uint step, bool seriesOnly)
		{
			InitializeComponent();

			_dgv.MultiSelect = false;

			// Clears the designer placeholder text and hides the info box.
			InfoText = "";

			_ctorName            = name;
			_ctorStep            = (int)step;
			_curName             = _ctorName;
			_curStep             = _ctorStep;
			_seriesOnly          = seriesOnly;
			_lockSingletonSeries = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeriesStepChooserForm));
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._tbxSeries = new System.Windows.Forms.TextBox();
			this._lblName = new System.Windows.Forms.Label();
			this._lblStep = new System.Windows.Forms.Label();
			this._rbxInfo = new System.Windows.Forms.RichTextBox();
			this._pnlSeriesStep = new System.Windows.Forms.Panel();
			this._nbxStep = new HexSimGUIUtils.NumIntBox();
			this._pnlButtons = new System.Windows.Forms.Panel();
			this._dgv = new System.Windows.Forms.DataGridView();
			this.ColSeriesName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColSeriesStep = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._pnlSeriesStep.SuspendLayout();
			this._pnlButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._btnOK.Location = new System.Drawing.Point(8, 10);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 0;
			this._btnOK.Text = "Generate";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(205, 10);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 1;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _tbxSeries
			// 
			this._tbxSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._tbxSeries.Location = new System.Drawing.Point(8, 29);
			this._tbxSeries.Name = "_tbxSeries";
			this._tbxSeries.Size = new System.Drawing.Size(208, 20);
			this._tbxSeries.TabIndex = 0;
			this._tbxSeries.Text = "textBox1";
			this._tbxSeries.Leave += new System.EventHandler(this._tbxSeries_Leave);
			// 
			// _lblName
			// 
			this._lblName.AutoSize = true;
			this._lblName.Location = new System.Drawing.Point(5, 13);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(61, 13);
			this._lblName.TabIndex = 6;
			this._lblName.Text = "New Series";
			this._lblName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _lblStep
			// 
			this._lblStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._lblStep.AutoSize = true;
			this._lblStep.Location = new System.Drawing.Point(225, 13);
			this._lblStep.Name = "_lblStep";
			this._lblStep.Size = new System.Drawing.Size(54, 13);
			this._lblStep.TabIndex = 7;
			this._lblStep.Text = "New Step";
			this._lblStep.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _rbxInfo
			// 
			this._rbxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._rbxInfo.BackColor = System.Drawing.SystemColors.Control;
			this._rbxInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._rbxInfo.Location = new System.Drawing.Point(8, 243);
			this._rbxInfo.Name = "_rbxInfo";
			this._rbxInfo.ReadOnly = true;
			this._rbxInfo.Size = new System.Drawing.Size(272, 67);
			this._rbxInfo.TabIndex = 8;
			this._rbxInfo.TabStop = false;
			this._rbxInfo.Text = "Put explanatory text in this area.";
			// 
			// _pnlSeriesStep
			// 
			this._pnlSeriesStep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._pnlSeriesStep.BackColor = System.Drawing.SystemColors.Control;
			this._pnlSeriesStep.Controls.Add(this._lblName);
			this._pnlSeriesStep.Controls.Add(this._tbxSeries);
			this._pnlSeriesStep.Controls.Add(this._lblStep);
			this._pnlSeriesStep.Controls.Add(this._nbxStep);
			this._pnlSeriesStep.Location = new System.Drawing.Point(0, 172);
			this._pnlSeriesStep.Name = "_pnlSeriesStep";
			this._pnlSeriesStep.Size = new System.Drawing.Size(288, 65);
			this._pnlSeriesStep.TabIndex = 0;
			// 
			// _nbxStep
			// 
			this._nbxStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._nbxStep.Location = new System.Drawing.Point(224, 29);
			this._nbxStep.Name = "_nbxStep";
			this._nbxStep.Number = 0;
			this._nbxStep.Size = new System.Drawing.Size(56, 20);
			this._nbxStep.TabIndex = 1;
			this._nbxStep.Text = "12345";
			this._nbxStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._nbxStep.Leave += new System.EventHandler(this._nbxStep_Leave);
			// 
			// _pnlButtons
			// 
			this._pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._pnlButtons.BackColor = System.Drawing.SystemColors.Control;
			this._pnlButtons.Controls.Add(this._btnOK);
			this._pnlButtons.Controls.Add(this._btnCancel);
			this._pnlButtons.Location = new System.Drawing.Point(0, 313);
			this._pnlButtons.Name = "_pnlButtons";
			this._pnlButtons.Size = new System.Drawing.Size(288, 43);
			this._pnlButtons.TabIndex = 1;
			// 
			// _dgv
			// 
			this._dgv.AllowUserToAddRows = false;
			this._dgv.AllowUserToDeleteRows = false;
			this._dgv.AllowUserToResizeColumns = false;
			this._dgv.AllowUserToResizeRows = false;
			this._dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._dgv.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this._dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColSeriesName,
            this.ColSeriesStep});
			this._dgv.Location = new System.Drawing.Point(8, 12);
			this._dgv.Name = "_dgv";
			this._dgv.RowHeadersVisible = false;
			this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._dgv.Size = new System.Drawing.Size(272, 154);
			this._dgv.TabIndex = 9;
			this._dgv.SelectionChanged += new System.EventHandler(this._dgv_SelectionChanged);
			// 
			// ColSeriesName
			// 
			this.ColSeriesName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.ColSeriesName.HeaderText = "Series";
			this.ColSeriesName.Name = "ColSeriesName";
			this.ColSeriesName.ReadOnly = true;
			// 
			// ColSeriesStep
			// 
			this.ColSeriesStep.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.ColSeriesStep.HeaderText = "Step";
			this.ColSeriesStep.MinimumWidth = 56;
			this.ColSeriesStep.Name = "ColSeriesStep";
			this.ColSeriesStep.ReadOnly = true;
			this.ColSeriesStep.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColSeriesStep.Width = 56;
			// 
			// SeriesStepChooserForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 356);
			this.Controls.Add(this._dgv);
			this.Controls.Add(this._pnlButtons);
			this.Controls.Add(this._pnlSeriesStep);
			this.Controls.Add(this._rbxInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(224, 112);
			this.Name = "SeriesStepChooserForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Set Series Name and Time Step";
			this._pnlSeriesStep.ResumeLayout(false);
			this._pnlSeriesStep.PerformLayout();
			this._pnlButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void SetSpatialSeriesManager(ISpatialSeriesManager mgr)
		{
			_mgr = mgr;
			// Refills the grid at once so OnLoad can decide whether the grid is shown.
			RefreshDgvItems();
		}

		public void RefreshDgvItems()
		{
			// Clears first, so repeated calls never duplicate rows.
			_dgv.Rows.Clear();

			if (_mgr != null && _mgr.Count > 0)
			{
				foreach (string series in _mgr.SeriesNames)
				{
					if (SeriesOnly)
					{
						// Reads only the first step, so each series listed here needs at least one
						// step.
						uint step = _mgr.SeriesTimeSteps(series)[0];

						_dgv.Rows.Add(new object[]{series,step.ToString()});
					}
					else
					{
						foreach (uint step in _mgr.SeriesTimeSteps(series))
						{
							_dgv.Rows.Add(new object[]{series,step.ToString()});
						}
					}
				}
			}
		}

		private void UpdateTextControls()
		{
			_tbxSeries.Text = _curName;
			_tbxSeries.Enabled = true;
			if (!_seriesOnly)
			{
				// A locked singleton series disables editing the name only when steps are also
				// chosen.
				_tbxSeries.Enabled = !_lockSingletonSeries;
			}

			_nbxStep.Number = _curStep;
		}

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// The checks use the committed values, which change only when a box loses focus or a
			// row is selected.
			if (_curStep <= 0)
			{
				string title = "Invalid Time Step";
				string text  = "New Time Step must be greater than zero.";
				MessageBox.Show(text, title);
				return;
			}

			if (_curName == "")
			{
				string title = "Invalid Series Name";
				string text  = "New Series Name cannot be blank.";
				MessageBox.Show(text, title);
				return;
			}

			// Rejects any character not allowed in a file name.
			if (_curName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				string title = "Invalid Characters in Series Name";
				string text  = "The new series name contains one or more characters that are not allowed.\nPlease remove all instances of these characters from the series name.";
				MessageBox.Show(text, title);
				return;
			}

			bool found = false;
			if (_mgr != null)
			{
				// With no manager, found stays false and any valid name and step is accepted.
				found = SeriesOnly 
					? _mgr.Contains(_curName) 
					: _mgr.Contains(_curName, (uint)_curStep);
			}

			if (_mgr != null)
			{
				if (found)
				{
					string title = SeriesOnly
						? "Duplicate Series Name"
						: "Duplicate Series Name and Step";

					StringBuilder text = new StringBuilder();
					text.AppendFormat("The spatial data series \"{0}\"", _curName);
					if (!SeriesOnly)
					{
						text.AppendFormat(" and step \"{0}\" already exist.\n\n", _curStep);
						text.Append("Delete the step you wish to replace\n");
						text.Append("before naming another step to replace it.");
					}
					else
					{
						text.AppendFormat(" already exists.\n\n");
						text.Append("Delete the series you wish to replace\n");
						text.Append("before naming another series to replace it.");
					}
					MessageBox.Show(text.ToString(), title);
					return;
				}
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The form closes through this button's DialogResult of Cancel, set in
		/// InitializeComponent.
		/// </summary>
		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			
		}

		private void _tbxSeries_Leave(object sender, System.EventArgs e)
		{
			_curName = _tbxSeries.Text;
		}

		private void _nbxStep_Leave(object sender, System.EventArgs e)
		{
			// A non-positive entry reverts the box; for example, entering -3 while the step is 5
			// shows 5 again.
			if (_nbxStep.Number > 0)
			{
				_curStep = _nbxStep.Number;
			}
			else
			{
				_nbxStep.Number = _curStep;
			}
		}

		private void _dgv_SelectionChanged(object sender, System.EventArgs e)
		{
			if (_dgv.SelectedRows.Count < 1)
			{
				return;
			}

			DataGridViewRow dgvRow
				= _dgv.SelectedRows[0];

			_curName = dgvRow.Cells["ColSeriesName"].Value.ToString();
			if (!_seriesOnly && _lockSingletonSeries)
			{
				_curName = _ctorName;
			}
			// Row values come back as strings, so the step is parsed back to an int.
			_curStep = Convert.ToInt32(dgvRow.Cells["ColSeriesStep"].Value);

			UpdateTextControls();
		}

		protected override void OnLoad(System.EventArgs e)
		{
			UpdateTextControls();

			bool dgvHaveRows = _mgr != null && _mgr.Count > 0;
			bool haveInfo    = InfoText != "";

			_dgv.Enabled     = dgvHaveRows;
			_dgv.Visible     = dgvHaveRows;
			// In series-only mode the step column is hidden.
			_dgv.Columns["ColSeriesStep"].Visible = !SeriesOnly;

			_rbxInfo.Enabled = haveInfo;
			_rbxInfo.Visible = haveInfo;

			// Adjust width of step controls
			_pnlSeriesStep.SuspendLayout();
			_nbxStep.Enabled = !SeriesOnly;
			_nbxStep.Visible = !SeriesOnly;
			_lblStep.Visible = !SeriesOnly;
			if (SeriesOnly)
			{
				Point pStep = _nbxStep.Location;
				// Widens the name box over the gap and the hidden step box; with designer values
				// (name box at X 8, width 208; step box at X 224, width 56), wDelta is 224 - 216 =
				// 8 and the width becomes 208 + 8 + 56 = 272.
				int wDelta = pStep.X 
					- (_tbxSeries.Location.X + _tbxSeries.Width);
				_tbxSeries.Width += wDelta + _nbxStep.Width; 
			}
			_pnlSeriesStep.ResumeLayout();

			// Adjust client size
			SuspendLayout();
			// Stacks the grid, the series panel, the optional info box and the buttons, each 1
			// pixel apart; with designer sizes the panel goes to 12 + 154 + 1 = 167, the info box
			// to 233 and the buttons to 301.
			int seriesStepTop = 0;
			if (dgvHaveRows)
			{
				Point pDgv = _dgv.Location;
				seriesStepTop = pDgv.Y + _dgv.Height + 1;
			}
			_pnlSeriesStep.Location = new Point(_pnlSeriesStep.Location.X, seriesStepTop);
			seriesStepTop += _pnlSeriesStep.Height + 1;

			_rbxInfo.Location = new Point(_rbxInfo.Location.X, seriesStepTop);
			if (haveInfo) seriesStepTop += _rbxInfo.Height + 1;

			_pnlButtons.Location = new Point(_pnlButtons.Location.X, seriesStepTop);

			// With the same sizes and both the grid and info shown, h is 65 + 43 + 1 + 167 + 68 =
			// 344, which matches the buttons' bottom edge.
			int h = _pnlSeriesStep.Height
				+ _pnlButtons.Height
				+ 1;
			if (dgvHaveRows)
			{
				h += _dgv.Location.Y + _dgv.Height + 1;
			}
			if (haveInfo)
			{
				h += _rbxInfo.Height + 1;
			}
			ClientSize = new Size(ClientSize.Width, h);
			// Fixes the minimum to the laid-out size so the form cannot be shrunk over its
			// controls.
			MinimumSize = Size;

			// With a grid, the lower panels stay at the bottom so the grid takes any extra height;
			// without one, they stay at the top.
			_pnlSeriesStep.Anchor = dgvHaveRows 
				? _bottomAnchor 
				: _topAnchor;
			_rbxInfo.Anchor       = dgvHaveRows 
				? _bottomAnchor 
				: _topAnchor;

			ResumeLayout(false);

			if (_dgv.Enabled)
			{
				_dgv.ClearSelection();
				// Restores the constructor's values, because earlier selection events may have
				// replaced them.
				_curName = _ctorName;
				_curStep = _ctorStep;
				UpdateTextControls();

				for (int i=0;i<_dgv.Rows.Count;i++)
				{
					string curName = _dgv["ColSeriesName",i].Value.ToString();
					if (curName == _ctorName)
					{
						if (_seriesOnly)
						{
							// Selecting a row raises SelectionChanged, which copies that row's
							// values into the current name and step.
							_dgv.Rows[i].Selected = true;
						}
						else
						{
							int curStep  = Convert.ToInt32(_dgv["ColSeriesStep",i].Value);
							if (curStep == _ctorStep)
							{
								_dgv.Rows[i].Selected = true;
							}
						}
					}
				}
			}

			// Selects the whole name so typing replaces it.
			_tbxSeries.Select(0, _tbxSeries.Text.Length);
			_tbxSeries.Focus();

			base.OnLoad(e);
		}
	}
}
