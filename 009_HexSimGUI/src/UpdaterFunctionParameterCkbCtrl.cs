/*
 * Shows one parameter of an UpdaterFunction as a label and a check box, and writes each toggle
 * back to that parameter. SetDataSource binds the function and parameter index, takes the label
 * text from the parameter's table row and loads the current value. Each load or toggle refreshes
 * the validation tooltip, which appears on mouse-over only when it holds text. When the control
 * loads, it moves the check box to the shared label column width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using HexSimDomain;

namespace HexSimGUI
{
	/// <summary>
	/// Edits a boolean updater function parameter whose true and false texts are "1" and "0" with
	/// a check box.
	/// </summary>
	public class UpdaterFunctionParameterCkbCtrl : UserControl, IUpdaterFunctionParameterCtrl
	{
		private IContainer components;
		private Label _lbl;
		private CheckBox _ckb;
		private ValidationToolTip _vtt;
		UpdaterFunction _curSrc;
		int _parameterIndex;
		/// <summary>
		/// Label column width set by SetLblRequestedWidth; zero means the label's own width decides
		/// where the check box goes.
		/// </summary>
		int _lblRequestedWidth;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._lbl = new System.Windows.Forms.Label();
			this._ckb = new System.Windows.Forms.CheckBox();
			this._vtt = new HexSimGUI.ValidationToolTip(this.components);
			this.SuspendLayout();
			// 
			// _lbl
			// 
			this._lbl.Anchor = AnchorStyles.Left;
			this._lbl.AutoSize = true;
			this._lbl.Location = new System.Drawing.Point(0, 9);
			this._lbl.Name = "_lbl";
			this._lbl.Size = new System.Drawing.Size(84, 13);
			this._lbl.TabIndex = 0;
			this._lbl.Text = "Parameter Label";
			this._lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _ckb
			// 
			this._ckb.Anchor = AnchorStyles.Left;
			this._ckb.AutoSize = true;
			this._ckb.Location = new System.Drawing.Point(87, 8);
			this._ckb.Name = "_ckb";
			this._ckb.Size = new System.Drawing.Size(15, 14);
			this._ckb.TabIndex = 1;
			this._ckb.UseVisualStyleBackColor = true;
			this._ckb.MouseEnter += new EventHandler(validation_MouseEnter);
			this._ckb.MouseLeave += new EventHandler(validation_MouseLeave);
			this._ckb.CheckedChanged += new EventHandler(_ckb_CheckedChanged);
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
			// UpdaterFunctionParameterCkbCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._lbl);
			this.Controls.Add(this._ckb);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "UpdaterFunctionParameterCkbCtrl";
			this.Size = new System.Drawing.Size(250, 30);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public UpdaterFunctionParameterCkbCtrl()
		{
			InitializeComponent();
			_lblRequestedWidth = 0;
		}

		/// <summary>
		/// Must be called before UpdateState, which reads _curSrc.
		/// </summary>
		public void SetDataSource(UpdaterFunction curSrc, int parameterIndex)
		{
			_curSrc = curSrc;
			_parameterIndex = parameterIndex;

			DataRow dr = _curSrc.ParametersTable.Rows[_parameterIndex];
			_lbl.Text = dr["Name"].ToString();

			UpdateState();
		}

		public void UpdateState()
		{
			// Unhook while the box is set, so showing the stored value does not write it back.
			_ckb.CheckedChanged -= new EventHandler(_ckb_CheckedChanged);
			_ckb.Checked = _curSrc.GetParameterAsBool(_parameterIndex);
			_ckb.CheckedChanged += new EventHandler(_ckb_CheckedChanged);

			UpdateValidationState();
		}

		public void SetLblRequestedWidth(int width)
		{
			_lblRequestedWidth = width;
		}

		public int GetLblRequiredWidth()
		{
			// The label width plus its left and right margins, the same value AdjustCtrlLayout
			// starts from.
			return _lbl.Width + _lbl.Margin.Horizontal;
		}

		public void UpdateValidationState()
		{
			_vtt.SetValidation(_ckb, _curSrc.ValidParameter(_parameterIndex));
		}

		void AdjustCtrlLayout()
		{
			this.SuspendLayout();

			// The check box sits where the combo box of UpdaterFunctionParameterCbxCtrl sits, so
			// the inputs of all parameters line up.
			int nextX = _lbl.Width + _lbl.Margin.Horizontal;
			// For example, a label 84 wide with margins of 3 gives 90; a requested width of 120
			// wins, and a left check box margin of 3 puts the box at 123.
			if (_lblRequestedWidth > nextX)
				nextX = _lblRequestedWidth;

			nextX += _ckb.Margin.Left;
			Point p = new Point(nextX, _ckb.Location.Y);
			_ckb.Location = p;

			this.ResumeLayout();
		}

		void _ckb_CheckedChanged(object sender, EventArgs e)
		{
			// Stored as "1" or "0".
			_curSrc.SetParameter(_parameterIndex, _ckb.Checked);

			UpdateValidationState();
		}

		#region parmeter validation tooltips
		void validation_MouseEnter(object sender, EventArgs e)
		{
			Control ctrl = sender as Control;

			string s = _vtt.GetToolTip(ctrl);

			// An empty tooltip text means there is nothing to show.
			if (s != "")
			{
				_vtt.Active = true;
				_vtt.Show(s, ctrl);
			}
		}

		void validation_MouseLeave(object sender, EventArgs e)
		{
			Control ctrl = sender as Control;

			if (_vtt.Active)
				_vtt.Hide(ctrl);

			_vtt.Active = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			// Layout runs only here, so SetLblRequestedWidth must come before the control loads;
			// later calls do not move the box.
			AdjustCtrlLayout();

			base.OnLoad(e);
		}
		#endregion
	}
}
