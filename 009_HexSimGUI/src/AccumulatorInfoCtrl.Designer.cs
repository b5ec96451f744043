namespace HexSimGUI
{
	partial class AccumulatorInfoCtrl
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
			this._nbxMinimum = new HexSimGUIUtils.NumDoubleBox();
			this._lblName = new System.Windows.Forms.Label();
			this._tbxName = new System.Windows.Forms.TextBox();
			this._ckbTraits = new System.Windows.Forms.CheckedListBox();
			this._dgv = new System.Windows.Forms.DataGridView();
			this._lblBounds = new System.Windows.Forms.Label();
			this._nbxMaximum = new HexSimGUIUtils.NumDoubleBox();
			this._lblParentTraits = new System.Windows.Forms.Label();
			this._ckbUseMinimum = new System.Windows.Forms.CheckBox();
			this._ckbUseMaximum = new System.Windows.Forms.CheckBox();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._vtt = new ValidationToolTip(this.components);
			this._tlp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
			this.SuspendLayout();
			// 
			// _tlp
			// 
			this._tlp.ColumnCount = 4;
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32F));
			this._tlp.Controls.Add(this._nbxMinimum, 0, 2);
			this._tlp.Controls.Add(this._lblName, 0, 0);
			this._tlp.Controls.Add(this._tbxName, 1, 0);
			this._tlp.Controls.Add(this._ckbTraits, 0, 7);
			this._tlp.Controls.Add(this._dgv, 1, 7);
			this._tlp.Controls.Add(this._lblBounds, 1, 6);
			this._tlp.Controls.Add(this._nbxMaximum, 1, 3);
			this._tlp.Controls.Add(this._lblParentTraits, 0, 6);
			this._tlp.Controls.Add(this._ckbUseMinimum, 0, 2);
			this._tlp.Controls.Add(this._ckbUseMaximum, 0, 3);
			this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp.Location = new System.Drawing.Point(0, 0);
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 8;
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.Size = new System.Drawing.Size(400, 340);
			this._tlp.TabIndex = 0;
			// 
			// _nbxMinimum
			// 
			this._nbxMinimum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._nbxMinimum.AutoFormat = false;
			this._nbxMinimum.Decimals = 4;
			this._nbxMinimum.Location = new System.Drawing.Point(130, 37);
			this._nbxMinimum.Name = "_nbxMinimum";
			this._nbxMinimum.Number = 0;
			this._nbxMinimum.Size = new System.Drawing.Size(124, 20);
			this._nbxMinimum.TabIndex = 2;
			this._nbxMinimum.Text = "0.0000";
			this._nbxMinimum.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxMinimum.Validated += new System.EventHandler(this._nbxMinimum_Validated);
			this._nbxMinimum.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _lblName
			// 
			this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblName.AutoSize = true;
			this._lblName.Location = new System.Drawing.Point(3, 6);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(35, 13);
			this._lblName.TabIndex = 0;
			this._lblName.Text = "Name";
			this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbxName
			// 
			this._tbxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._tbxName, 3);
			this._tbxName.Location = new System.Drawing.Point(130, 3);
			this._tbxName.Name = "_tbxName";
			this._tbxName.Size = new System.Drawing.Size(267, 20);
			this._tbxName.TabIndex = 0;
			this._tbxName.Validated += new System.EventHandler(this._tbxName_Validated);
			this._tbxName.Validating += new System.ComponentModel.CancelEventHandler(this._tbxName_Validating);
			// 
			// _ckbTraits
			// 
			this._ckbTraits.CheckOnClick = true;
			this._ckbTraits.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ckbTraits.FormattingEnabled = true;
			this._ckbTraits.IntegralHeight = false;
			this._ckbTraits.Location = new System.Drawing.Point(3, 110);
			this._ckbTraits.Name = "_ckbTraits";
			this._ckbTraits.Size = new System.Drawing.Size(121, 227);
			this._ckbTraits.TabIndex = 5;
			this._ckbTraits.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._ckbTraits_ItemCheck);
			// 
			// _dgv
			// 
			this._dgv.AllowUserToAddRows = false;
			this._dgv.AllowUserToDeleteRows = false;
			this._dgv.AllowUserToResizeColumns = false;
			this._dgv.AllowUserToResizeRows = false;
			this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._tlp.SetColumnSpan(this._dgv, 3);
			this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dgv.Location = new System.Drawing.Point(130, 110);
			this._dgv.MultiSelect = false;
			this._dgv.Name = "_dgv";
			this._dgv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			this._dgv.RowTemplate.Height = 24;
			this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this._dgv.Size = new System.Drawing.Size(267, 227);
			this._dgv.TabIndex = 6;
			this._dgv.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
			this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
			this._dgv.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
			this._dgv.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._dgv_DataError);
			// 
			// _lblBounds
			// 
			this._lblBounds.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblBounds.AutoSize = true;
			this._lblBounds.Location = new System.Drawing.Point(130, 94);
			this._lblBounds.Name = "_lblBounds";
			this._lblBounds.Size = new System.Drawing.Size(105, 13);
			this._lblBounds.TabIndex = 9;
			this._lblBounds.Text = "Accumulator Bounds";
			this._lblBounds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxMaximum
			// 
			this._nbxMaximum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._nbxMaximum.AutoFormat = false;
			this._nbxMaximum.Decimals = 4;
			this._nbxMaximum.Location = new System.Drawing.Point(130, 63);
			this._nbxMaximum.Name = "_nbxMaximum";
			this._nbxMaximum.Number = 0;
			this._nbxMaximum.Size = new System.Drawing.Size(124, 20);
			this._nbxMaximum.TabIndex = 4;
			this._nbxMaximum.Text = "0.0000";
			this._nbxMaximum.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxMaximum.Validated += new System.EventHandler(this._nbxMaximum_Validated);
			this._nbxMaximum.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _lblParentTraits
			// 
			this._lblParentTraits.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblParentTraits.AutoSize = true;
			this._lblParentTraits.Location = new System.Drawing.Point(3, 94);
			this._lblParentTraits.Name = "_lblParentTraits";
			this._lblParentTraits.Size = new System.Drawing.Size(121, 13);
			this._lblParentTraits.TabIndex = 10;
			this._lblParentTraits.Text = "Parent Traits ( Optional )";
			this._lblParentTraits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _ckbUseMinimum
			// 
			this._ckbUseMinimum.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._ckbUseMinimum.AutoSize = true;
			this._ckbUseMinimum.Location = new System.Drawing.Point(6, 38);
			this._ckbUseMinimum.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this._ckbUseMinimum.Name = "_ckbUseMinimum";
			this._ckbUseMinimum.Size = new System.Drawing.Size(67, 17);
			this._ckbUseMinimum.TabIndex = 1;
			this._ckbUseMinimum.Text = "Minimum";
			this._ckbUseMinimum.UseVisualStyleBackColor = true;
			this._ckbUseMinimum.CheckedChanged += new System.EventHandler(this._ckbUseMinimum_CheckedChanged);
			// 
			// _ckbUseMaximum
			// 
			this._ckbUseMaximum.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._ckbUseMaximum.AutoSize = true;
			this._ckbUseMaximum.Location = new System.Drawing.Point(6, 64);
			this._ckbUseMaximum.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this._ckbUseMaximum.Name = "_ckbUseMaximum";
			this._ckbUseMaximum.Size = new System.Drawing.Size(70, 17);
			this._ckbUseMaximum.TabIndex = 3;
			this._ckbUseMaximum.Text = "Maximum";
			this._ckbUseMaximum.UseVisualStyleBackColor = true;
			this._ckbUseMaximum.CheckedChanged += new System.EventHandler(this._ckbUseMaximum_CheckedChanged);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn1.FillWeight = 50F;
			this.dataGridViewTextBoxColumn1.HeaderText = "Lower Bound";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.FillWeight = 50F;
			this.dataGridViewTextBoxColumn2.HeaderText = "Upper Bound";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			// 
			// _vtt
			// 
			this._vtt.Active = false;
			this._vtt.AutomaticDelay = 200;
			this._vtt.AutoPopDelay = 2000;
			this._vtt.InitialDelay = 200;
			this._vtt.ReshowDelay = 40;
			this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
			this._vtt.ToolTipTitle = "Invalid Data";
			// 
			// AccumulatorInfoCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._tlp);
			this.Name = "AccumulatorInfoCtrl";
			this.Size = new System.Drawing.Size(400, 340);
			this._tlp.ResumeLayout(false);
			this._tlp.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		
		private System.Windows.Forms.TableLayoutPanel _tlp;
		private System.Windows.Forms.Label _lblName;
		private System.Windows.Forms.TextBox _tbxName;
		private System.Windows.Forms.CheckBox _ckbUseMaximum;
		private HexSimGUIUtils.NumDoubleBox _nbxMaximum;
		private ValidationToolTip _vtt;
		private System.Windows.Forms.CheckedListBox _ckbTraits;
		private System.Windows.Forms.DataGridView _dgv;
		private System.Windows.Forms.Label _lblBounds;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.Label _lblParentTraits;
		private HexSimGUIUtils.NumDoubleBox _nbxMinimum;
		private System.Windows.Forms.CheckBox _ckbUseMinimum;
	}
}
