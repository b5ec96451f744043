namespace HexSimGUI
{
	partial class AccumulatorDialog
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HexSimGUI.AccumulatorDialog));
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
			this._accumCtrl = new HexSimGUI.AccumulatorInfoCtrl();
			this._tlp.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.Location = new System.Drawing.Point(3, 248);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 1;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.Location = new System.Drawing.Point(314, 248);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _tlp
			// 
			this._tlp.ColumnCount = 3;
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.Controls.Add(this._accumCtrl, 0, 0);
			this._tlp.Controls.Add(this._btnCancel, 2, 1);
			this._tlp.Controls.Add(this._btnOK, 0, 1);
			this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp.Location = new System.Drawing.Point(0, 0);
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 2;
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.Size = new System.Drawing.Size(392, 274);
			this._tlp.TabIndex = 3;
			// 
			// _accumCtrl
			// 
			this._tlp.SetColumnSpan(this._accumCtrl, 3);
			this._accumCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._accumCtrl.Location = new System.Drawing.Point(3, 3);
			this._accumCtrl.Name = "_accumCtrl";
			this._accumCtrl.Size = new System.Drawing.Size(386, 239);
			this._accumCtrl.TabIndex = 0;
			// 
			// AccumulatorDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(392, 274);
			this.Controls.Add(this._tlp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "AccumulatorDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Accumulator Data";
			this._tlp.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private AccumulatorInfoCtrl _accumCtrl;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.TableLayoutPanel _tlp;
	}
}
