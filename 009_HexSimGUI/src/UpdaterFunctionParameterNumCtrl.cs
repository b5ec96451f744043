using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using HexSimDomain;

namespace HexSimGUI
{
	/// <summary>
	/// Edits a numeric updater function parameter, or a string parameter that has no list of
	/// valid values, with a text box. The text is written to the function when the box is
	/// validated; the function's own check marks a bad value.
	/// </summary>
	public class UpdaterFunctionParameterNumCtrl : UserControl, IUpdaterFunctionParameterCtrl
	{
		private IContainer components;
		private Label _lbl;
		private TextBox _tbx;
		private ValidationToolTip _vtt;
		UpdaterFunction _curSrc;
		int _parameterIndex;
		int _lblRequestedWidth;
		bool _isString;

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
			this._tbx = new System.Windows.Forms.TextBox();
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
			// _tbx
			// 
			this._tbx.Anchor = AnchorStyles.Left;
			this._tbx.Location = new System.Drawing.Point(87, 5);
			this._tbx.Name = "_tbx";
			this._tbx.Size = new System.Drawing.Size(100, 20);
			this._tbx.TabIndex = 1;
			this._tbx.MouseEnter += new EventHandler(validation_MouseEnter);
			this._tbx.MouseLeave += new EventHandler(validation_MouseLeave);
			this._tbx.Validated += new EventHandler(_tbx_Validated);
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
			// UpdaterFunctionParameterNumCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._lbl);
			this.Controls.Add(this._tbx);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "UpdaterFunctionParameterNumCtrl";
			this.Size = new System.Drawing.Size(250, 30);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// A string parameter is kept as typed and its box takes the rest of the row; a number is
		/// trimmed and shown right-aligned.
		/// </summary>
		public UpdaterFunctionParameterNumCtrl(bool isString)
		{
			InitializeComponent();
			_lblRequestedWidth = 0;
			_isString = isString;
			_tbx.TextAlign = _isString ? HorizontalAlignment.Left : HorizontalAlignment.Right;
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
			_tbx.Text = _curSrc.GetParameterAsString(_parameterIndex);

			UpdateValidationState();
		}

		public void SetLblRequestedWidth(int width)
		{
			_lblRequestedWidth = width;
		}

		public int GetLblRequiredWidth()
		{
			return _lbl.Width + _lbl.Margin.Horizontal;
		}

		public void UpdateValidationState()
		{
			_vtt.SetValidation(_tbx, _curSrc.ValidParameter(_parameterIndex));
		}

		void AdjustCtrlLayout()
		{
			this.SuspendLayout();

			// The box starts where the combo box of UpdaterFunctionParameterCbxCtrl starts, so the
			// inputs of all parameters line up.
			int nextX = _lbl.Width + _lbl.Margin.Horizontal;
			if (_lblRequestedWidth > nextX)
				nextX = _lblRequestedWidth;

			nextX += _tbx.Margin.Left;
			Point p = new Point(nextX, _tbx.Location.Y);
			_tbx.Location = p;
			if (_isString && Width - nextX - _tbx.Margin.Right > _tbx.Width)
			{
				_tbx.Width = Width - nextX - _tbx.Margin.Right;
				_tbx.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			}

			this.ResumeLayout();
		}

		void _tbx_Validated(object sender, EventArgs e)
		{
			string text = _isString ? _tbx.Text : _tbx.Text.Trim();

			_curSrc.SetParameter(_parameterIndex, text);

			UpdateValidationState();
		}

		#region parmeter validation tooltips
		void validation_MouseEnter(object sender, EventArgs e)
		{
			Control ctrl = sender as Control;

			string s = _vtt.GetToolTip(ctrl);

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
			AdjustCtrlLayout();

			base.OnLoad(e);
		}
		#endregion
	}
}
