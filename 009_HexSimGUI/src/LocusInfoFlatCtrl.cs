/*
 * A WinForms control that edits one LocusInfo in place. SetDataSource binds a locus and its
 * population, then UpdateState copies the name, allele count, map location and inheritance into
 * the editors and refreshes the nested distribution control. Each editor's Validated or
 * SelectedIndexChanged handler writes accepted input back to the locus and re-applies its validity
 * to the shared ValidationToolTip, which is shown on mouse enter when the control has a message.
 * SetDataSource must run before any editing, since the handlers use the bound locus without null
 * checks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
	public class LocusInfoFlatCtrl : UserControl
	{
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel _tlp;
		private Label _lblName;
		private Label _lblNumberOfAlleles;
		private TextBox _tbxName;
		private NumIntBox _nbxNumberOfAlleles;
		private NumDoubleBox _nbxMapLocation;
		private Label _lblMapLocation;
		private ValidationToolTip _vtt;
		private DropDownEnumSelectorCtrl _cbxInheritance;
		private Label _lblInheritance;
		private LocusDistributionCtrl _ldCtrl;
		private LocusInfo _curInfo;
		private PopParameters _curPop;

		public LocusInfoFlatCtrl()
			: base()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
			this._lblName = new System.Windows.Forms.Label();
			this._lblNumberOfAlleles = new System.Windows.Forms.Label();
			this._tbxName = new System.Windows.Forms.TextBox();
			this._nbxNumberOfAlleles = new HexSimGUIUtils.NumIntBox();
			this._nbxMapLocation = new HexSimGUIUtils.NumDoubleBox();
			this._cbxInheritance = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
			this._lblMapLocation = new System.Windows.Forms.Label();
			this._lblInheritance = new System.Windows.Forms.Label();
			this._ldCtrl = new HexSimGUI.LocusDistributionCtrl();
			this._vtt = new HexSimGUI.ValidationToolTip(this.components);
			this._tlp.SuspendLayout();
			this.SuspendLayout();
			this._tlp.ColumnCount = 4;
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.Controls.Add(this._lblName, 0, 0);
			this._tlp.Controls.Add(this._lblNumberOfAlleles, 0, 1);
			this._tlp.Controls.Add(this._tbxName, 1, 0);
			this._tlp.Controls.Add(this._nbxNumberOfAlleles, 1, 1);
			this._tlp.Controls.Add(this._nbxMapLocation, 3, 1);
			this._tlp.Controls.Add(this._cbxInheritance, 1, 2);
			this._tlp.Controls.Add(this._lblMapLocation, 2, 1);
			this._tlp.Controls.Add(this._lblInheritance, 0, 2);
			this._tlp.Controls.Add(this._ldCtrl, 0, 3);
			this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp.Location = new System.Drawing.Point(0, 0);
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 4;
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._tlp.Size = new System.Drawing.Size(390, 340);
			this._tlp.TabIndex = 2;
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
			// _lblNumberOfAlleles
			// 
			this._lblNumberOfAlleles.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblNumberOfAlleles.AutoSize = true;
			this._lblNumberOfAlleles.Location = new System.Drawing.Point(3, 32);
			this._lblNumberOfAlleles.Name = "_lblNumberOfAlleles";
			this._lblNumberOfAlleles.Size = new System.Drawing.Size(89, 13);
			this._lblNumberOfAlleles.TabIndex = 1;
			this._lblNumberOfAlleles.Text = "Number of Alleles";
			this._lblNumberOfAlleles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbxName
			// 
			this._tbxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._tbxName, 3);
			this._tbxName.Location = new System.Drawing.Point(98, 3);
			this._tbxName.Name = "_tbxName";
			this._tbxName.Size = new System.Drawing.Size(289, 20);
			this._tbxName.TabIndex = 0;
			this._tbxName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._tbxName.Validated += new System.EventHandler(this._tbxName_Validated);
			this._tbxName.Validating += new System.ComponentModel.CancelEventHandler(this._tbxName_Validating);
			this._tbxName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _nbxNumberOfAlleles
			// 
			this._nbxNumberOfAlleles.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxNumberOfAlleles.Location = new System.Drawing.Point(98, 29);
			this._nbxNumberOfAlleles.Name = "_nbxNumberOfAlleles";
			this._nbxNumberOfAlleles.Number = 0;
			this._nbxNumberOfAlleles.Size = new System.Drawing.Size(100, 20);
			this._nbxNumberOfAlleles.TabIndex = 1;
			this._nbxNumberOfAlleles.Text = "0";
			this._nbxNumberOfAlleles.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxNumberOfAlleles.Validated += new System.EventHandler(this._nbxNumberOfAlleles_Validated);
			this._nbxNumberOfAlleles.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _nbxMapLocation
			// 
			this._nbxMapLocation.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxMapLocation.AutoFormat = false;
			this._nbxMapLocation.Decimals = 4;
			this._nbxMapLocation.Location = new System.Drawing.Point(287, 42);
			this._nbxMapLocation.Name = "_nbxMapLocation";
			this._nbxMapLocation.Number = 0;
            this._tlp.SetRowSpan(this._nbxMapLocation, 2);
			this._nbxMapLocation.Size = new System.Drawing.Size(100, 20);
			this._nbxMapLocation.TabIndex = 4;
			this._nbxMapLocation.Text = "0.0000";
			this._nbxMapLocation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxMapLocation.Validated += new System.EventHandler(this._nbxMapLocation_Validated);
			this._nbxMapLocation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			// 
			// _cbxInheritance
			// 
			this._cbxInheritance.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._cbxInheritance.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxInheritance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxInheritance.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxInheritance.FormattingEnabled = true;
			this._cbxInheritance.Location = new System.Drawing.Point(98, 55);
			this._cbxInheritance.Name = "_cbxInheritance";
			this._cbxInheritance.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxInheritance.Size = new System.Drawing.Size(100, 21);
			this._cbxInheritance.TabIndex = 7;
			this._cbxInheritance.SelectedIndexChanged += new System.EventHandler(this._cbxInheritance_SelectedIndexChanged);
			this._cbxInheritance.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._cbxInheritance.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _lblMapLocation
			// 
			this._lblMapLocation.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblMapLocation.AutoSize = true;
			this._lblMapLocation.Location = new System.Drawing.Point(204, 46);
			this._lblMapLocation.Name = "_lblMapLocation";
			this._lblMapLocation.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._tlp.SetRowSpan(this._lblMapLocation, 2);
			this._lblMapLocation.Size = new System.Drawing.Size(77, 13);
			this._lblMapLocation.TabIndex = 5;
			this._lblMapLocation.Text = "Map Location";
			this._lblMapLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblInheritance
			// 
			this._lblInheritance.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblInheritance.AutoSize = true;
			this._lblInheritance.Location = new System.Drawing.Point(3, 59);
			this._lblInheritance.Name = "_lblInheritance";
			this._lblInheritance.Size = new System.Drawing.Size(87, 13);
			this._lblInheritance.TabIndex = 8;
			this._lblInheritance.Text = "Inheritance Type";
			// 
			// _ldCtrl
			// 
			this._tlp.SetColumnSpan(this._ldCtrl, 4);
			this._ldCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ldCtrl.Location = new System.Drawing.Point(0, 91);
			this._ldCtrl.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
			this._ldCtrl.Name = "_ldCtrl";
			this._ldCtrl.Size = new System.Drawing.Size(390, 249);
			this._ldCtrl.TabIndex = 9;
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
			// LocusInfoFlatCtrl
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._tlp);
			this.Name = "LocusInfoFlatCtrl";
			this.Size = new System.Drawing.Size(390, 340);
			this._tlp.ResumeLayout(false);
			this._tlp.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public LocusInfo CurrentLocus
		{
			get { return _curInfo; }
		}

		public void SetDataSource(LocusInfo curInfo, PopParameters curPop)
		{
			_curInfo = curInfo;
			_curPop = curPop;

			// When the alleleMax preference exists it overrides the locus's MaxAlleles; int.Parse
			// throws if the stored text is not an integer.
			string s = BaseForm.GetPreferenceElement("//genetics/alleleMax");
			if (s != null)
			{
				_curInfo.MaxAlleles = int.Parse(BaseForm.GetPreference("//genetics/alleleMax"));
			}

			// Fills the dropdown from the enum so UpdateState can then select the locus's value.
			_cbxInheritance.InitSelectionItems(typeof(LocusInfo.InheritanceType));

			UpdateState();
		}

		public void UpdateState()
		{
			if (_curInfo == null)
			{
				return;
			}

			_tbxName.Text = _curInfo.Name;

			_nbxNumberOfAlleles.Number = _curInfo.NumberOfAlleles;
			_vtt.SetValidation(_nbxNumberOfAlleles, _curInfo.ValidNumberOfAlleles());

			_nbxMapLocation.Number = _curInfo.MapLocation;
			_vtt.SetValidation(_nbxMapLocation, _curInfo.ValidMapLocation());
			// Map location is editable only when the population uses linkage.
			_nbxMapLocation.Enabled = _curPop.GeneticsData.UseLinkage;

			_cbxInheritance.SetSelection(_curInfo.Inheritance);
			_vtt.SetValidation(_cbxInheritance, _curInfo.ValidInheritanceType());

			_ldCtrl.SetDataSource(_curInfo);
		}

		private void _tbxName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string newName = _tbxName.Text;
			// An empty name restores the old one, selects it and cancels, so focus stays in the
			// box.
			if (newName == "")
			{
				_tbxName.Text = _curInfo.Name;
				_tbxName.Select(0, _tbxName.Text.Length);
				e.Cancel = true;
				return;
			}
			if (newName != _curInfo.Name)
			{
				// The population's genetics data checks the new name; the MethodResult converts to
				// bool for success.
				MethodResult r = _curPop.GeneticsData.IsValidNewName(newName);
				if (!(bool)r)
				{
					_tbxName.Text = _curInfo.Name;
					MessageBox.Show(r.Text, "Invalid Locus Name", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					e.Cancel = true;
				}
			}
		}

		private void _tbxName_Validated(object sender, System.EventArgs e)
		{
			string s = _tbxName.Text.Trim();
			if (s != _curInfo.Name)
			{
				_curInfo.Name = s;
			}
		}

		private void _nbxNumberOfAlleles_Validated(object sender, System.EventArgs e)
		{
			// A count is accepted only from 0 through MaxAlleles; with MaxAlleles 10, entering 12
			// leaves the locus unchanged.
			if (_nbxNumberOfAlleles.Number >= 0 && _nbxNumberOfAlleles.Number <= _curInfo.MaxAlleles)
			{
				_curInfo.NumberOfAlleles = _nbxNumberOfAlleles.Number;
				_ldCtrl.UpdateState();
			}
			// Rewrites the box from the locus, so a rejected entry shows the stored count again.
			_nbxNumberOfAlleles.Number = _curInfo.NumberOfAlleles;
			_vtt.SetValidation(_nbxNumberOfAlleles, _curInfo.ValidNumberOfAlleles());
		}

		private void _nbxMapLocation_Validated(object sender, System.EventArgs e)
		{
			// Negative locations are ignored; accepted values are narrowed to float.
			if (_nbxMapLocation.Number >= 0)
			{
				_curInfo.MapLocation = (float)_nbxMapLocation.Number;
			}
			_nbxMapLocation.Number = _curInfo.MapLocation;
			_vtt.SetValidation(_nbxMapLocation, _curInfo.ValidMapLocation());
		}

		private void _cbxInheritance_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LocusInfo.InheritanceType it = (LocusInfo.InheritanceType)_cbxInheritance.GetSelectionValue();
			// Writes only on a real change, so re-selecting the current value leaves the locus
			// untouched.
			if (_curInfo.Inheritance != it)
			{
				_curInfo.Inheritance = it;
				_vtt.SetValidation(_cbxInheritance, _curInfo.ValidInheritanceType());
			}
		}

		private void _cbxDistributionMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void validation_MouseEnter(object sender, System.EventArgs e)
		{
			Control c = (Control)sender;
			string s = _vtt.GetToolTip(c);
			if (s != "")
			{
				_vtt.Active = true;
				_vtt.Show(s, c);
			}
		}

		private void validation_MouseLeave(object sender, System.EventArgs e)
		{
			Control c = (Control)sender;
			// Hides only a tooltip that was activated on enter, then deactivates it until the next
			// enter.
			if (_vtt.Active)
			{
				_vtt.Hide(c);
			}
			_vtt.Active = false;
		}
	}
}
