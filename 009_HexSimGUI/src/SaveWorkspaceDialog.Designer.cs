namespace HexSimGUI
{
	partial class SaveWorkspaceDialog
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveWorkspaceDialog));
			this._gbxWorkspacePlace = new System.Windows.Forms.GroupBox();
			this._lblWorkspacePlace = new System.Windows.Forms.Label();
			this._btnBrowsePlace = new System.Windows.Forms.Button();
			this._tbxWorkspacePlace = new System.Windows.Forms.TextBox();
			this._gbxWorkspaceName = new System.Windows.Forms.GroupBox();
			this._tbxWorkspaceName = new System.Windows.Forms.TextBox();
			this._lblWorkspaceName = new System.Windows.Forms.Label();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._rbxInfo = new System.Windows.Forms.RichTextBox();
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
			this._gbxWorkspacePlace.SuspendLayout();
			this._gbxWorkspaceName.SuspendLayout();
			this._tlp.SuspendLayout();
			this.SuspendLayout();
			// 
			// _gbxWorkspacePlace
			// 
			this._gbxWorkspacePlace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._gbxWorkspacePlace, 2);
			this._gbxWorkspacePlace.Controls.Add(this._lblWorkspacePlace);
			this._gbxWorkspacePlace.Controls.Add(this._btnBrowsePlace);
			this._gbxWorkspacePlace.Controls.Add(this._tbxWorkspacePlace);
			this._gbxWorkspacePlace.Location = new System.Drawing.Point(3, 103);
			this._gbxWorkspacePlace.Name = "_gbxWorkspacePlace";
			this._gbxWorkspacePlace.Size = new System.Drawing.Size(386, 78);
			this._gbxWorkspacePlace.TabIndex = 1;
			this._gbxWorkspacePlace.TabStop = false;
			this._gbxWorkspacePlace.Text = "Workspace Location";
			// 
			// _lblWorkspacePlace
			// 
			this._lblWorkspacePlace.AutoSize = true;
			this._lblWorkspacePlace.Location = new System.Drawing.Point(6, 24);
			this._lblWorkspacePlace.Name = "_lblWorkspacePlace";
			this._lblWorkspacePlace.Size = new System.Drawing.Size(205, 13);
			this._lblWorkspacePlace.TabIndex = 6;
			this._lblWorkspacePlace.Text = "This is the parent folder for the workspace";
			// 
			// _btnBrowsePlace
			// 
			this._btnBrowsePlace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnBrowsePlace.Location = new System.Drawing.Point(324, 19);
			this._btnBrowsePlace.Name = "_btnBrowsePlace";
			this._btnBrowsePlace.Size = new System.Drawing.Size(56, 23);
			this._btnBrowsePlace.TabIndex = 0;
			this._btnBrowsePlace.Text = "Browse";
			this._btnBrowsePlace.UseVisualStyleBackColor = true;
			this._btnBrowsePlace.Click += new System.EventHandler(this._btnBrowsePlace_Click);
			// 
			// _tbxWorkspacePlace
			// 
			this._tbxWorkspacePlace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tbxWorkspacePlace.Location = new System.Drawing.Point(9, 48);
			this._tbxWorkspacePlace.Name = "_tbxWorkspacePlace";
			this._tbxWorkspacePlace.Size = new System.Drawing.Size(370, 20);
			this._tbxWorkspacePlace.TabIndex = 1;
			this._tbxWorkspacePlace.Validated += new System.EventHandler(this._tbxWorkspacePlace_Validated);
			// 
			// _gbxWorkspaceName
			// 
			this._gbxWorkspaceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._gbxWorkspaceName, 2);
			this._gbxWorkspaceName.Controls.Add(this._tbxWorkspaceName);
			this._gbxWorkspaceName.Controls.Add(this._lblWorkspaceName);
			this._gbxWorkspaceName.Location = new System.Drawing.Point(3, 11);
			this._gbxWorkspaceName.Name = "_gbxWorkspaceName";
			this._gbxWorkspaceName.Size = new System.Drawing.Size(386, 78);
			this._gbxWorkspaceName.TabIndex = 0;
			this._gbxWorkspaceName.TabStop = false;
			this._gbxWorkspaceName.Text = "Workspace Name";
			// 
			// _tbxWorkspaceName
			// 
			this._tbxWorkspaceName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tbxWorkspaceName.Location = new System.Drawing.Point(9, 48);
			this._tbxWorkspaceName.Name = "_tbxWorkspaceName";
			this._tbxWorkspaceName.Size = new System.Drawing.Size(370, 20);
			this._tbxWorkspaceName.TabIndex = 0;
			this._tbxWorkspaceName.Validated += new System.EventHandler(this._tbxWorkspaceName_Validated);
			// 
			// _lblWorkspaceName
			// 
			this._lblWorkspaceName.AutoSize = true;
			this._lblWorkspaceName.Location = new System.Drawing.Point(6, 24);
			this._lblWorkspaceName.Name = "_lblWorkspaceName";
			this._lblWorkspaceName.Size = new System.Drawing.Size(168, 13);
			this._lblWorkspaceName.TabIndex = 1;
			this._lblWorkspaceName.Text = "This is the workspace folder name";
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnCancel.Location = new System.Drawing.Point(314, 338);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnOK.Location = new System.Drawing.Point(3, 338);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _rbxInfo
			// 
			this._rbxInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._tlp.SetColumnSpan(this._rbxInfo, 2);
			this._rbxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this._rbxInfo.Location = new System.Drawing.Point(3, 195);
			this._rbxInfo.Name = "_rbxInfo";
			this._rbxInfo.ReadOnly = true;
			this._rbxInfo.Size = new System.Drawing.Size(386, 137);
			this._rbxInfo.TabIndex = 11;
			this._rbxInfo.TabStop = false;
			this._rbxInfo.Text = "";
			// 
			// _tlp
			// 
			this._tlp.ColumnCount = 2;
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._tlp.Controls.Add(this._gbxWorkspacePlace, 0, 3);
			this._tlp.Controls.Add(this._btnCancel, 1, 6);
			this._tlp.Controls.Add(this._rbxInfo, 0, 5);
			this._tlp.Controls.Add(this._btnOK, 0, 6);
			this._tlp.Controls.Add(this._gbxWorkspaceName, 0, 1);
			this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp.Location = new System.Drawing.Point(0, 0);
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 7;
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.Size = new System.Drawing.Size(392, 364);
			this._tlp.TabIndex = 12;
			// 
			// SaveWorkspaceDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(392, 364);
			this.Controls.Add(this._tlp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SaveWorkspaceDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Save Workspace";
			this._gbxWorkspacePlace.ResumeLayout(false);
			this._gbxWorkspacePlace.PerformLayout();
			this._gbxWorkspaceName.ResumeLayout(false);
			this._gbxWorkspaceName.PerformLayout();
			this._tlp.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox _gbxWorkspacePlace;
		private System.Windows.Forms.Label _lblWorkspacePlace;
		private System.Windows.Forms.Button _btnBrowsePlace;
		private System.Windows.Forms.TextBox _tbxWorkspacePlace;
		private System.Windows.Forms.GroupBox _gbxWorkspaceName;
		private System.Windows.Forms.Label _lblWorkspaceName;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.RichTextBox _rbxInfo;
		private System.Windows.Forms.TextBox _tbxWorkspaceName;
		private System.Windows.Forms.TableLayoutPanel _tlp;
	}
}
