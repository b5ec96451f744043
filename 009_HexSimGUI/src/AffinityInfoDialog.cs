/*
 * Modal dialog that hosts an AffinityInfoCtrl for editing an AffinityInfo together with its
 * PopParameters. Callers call SetDataSource before showing it and read DialogResult afterwards.
 * The buttons only set that result; the hosted control does the editing.
 */
using System;
using System.Windows.Forms;

using HexSimDomain;

namespace HexSimGUI
{
	public class AffinityInfoDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Button _btnOK;
		private Button _btnCancel;
		private AffinityInfoCtrl _affinityCtrl;
		private const string TITLE_SUFFIX = "Affinity Data";

		public AffinityInfoDialog()
		{
			this.InitializeComponent();
			this.Text = TITLE_SUFFIX;
			// Captured after InitializeComponent, so the form can be enlarged but never shrunk
			// below its designed size.
			this.MinimumSize = this.Size;
		}

		public void SetDataSource(AffinityInfo info, PopParameters pop)
		{
			if (info != null)
			{
				// A null info keeps the plain suffix title from the constructor; a subtype
				// described as "X" gives "X Affinity Data".
				string title = AttributeUtils.GetDescription(info.SubType);
				this.Text = string.Format("{0} {1}", title, TITLE_SUFFIX);
			}

			// OK stays disabled for missing info or subtype unspecified. Cancel is always available.
			_btnOK.Enabled = (info != null && info.SubType != AffinityInfo.AffinitySubType.unspecified);

			// Forwarded even when info is null, so the control always receives the same pair the
			// dialog was given.
			_affinityCtrl.SetDataSource(info, pop);
		}

		#region Control Implementation

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modally shown form closes it with this result.
			this.DialogResult = DialogResult.OK;
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

        #endregion

		protected override void OnLoad(EventArgs e)
		{
			_affinityCtrl.Select();
			base.OnLoad(e);
		}
		
		protected override void OnEnter(EventArgs e)
		{
			this.ValidateChildren();
			base.OnEnter(e);
		}
		

		#region Disposal and Generated Code
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AffinityInfoDialog));
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._affinityCtrl = new HexSimGUI.AffinityInfoCtrl();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._btnOK.Location = new System.Drawing.Point(3, 170);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 0;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.Location = new System.Drawing.Point(254, 170);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 1;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _affinityCtrl
			// 
			this._affinityCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._affinityCtrl.Location = new System.Drawing.Point(0, 0);
			this._affinityCtrl.Name = "_affinityCtrl";
			this._affinityCtrl.Size = new System.Drawing.Size(332, 164);
			this._affinityCtrl.TabIndex = 2;
			// 
			// AffinityInfoDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(332, 196);
			this.Controls.Add(this._affinityCtrl);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "AffinityInfoDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = TITLE_SUFFIX;
			this.ResumeLayout(false);

		}
		#endregion
		
		#endregion
	}
}
