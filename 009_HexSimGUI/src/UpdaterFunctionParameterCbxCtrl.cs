/*
 * A WinForms user control that shows one parameter of an UpdaterFunction as a label next to a
 * drop-down list. SetDataSource binds it to a parameter index, and UpdateState rebuilds the list
 * and selects the current value. For bool parameters the list holds the true and false texts;
 * otherwise it holds the valid string pairs with an empty entry first. Choosing an item writes its
 * key back through SetParameter and refreshes the validation tooltip, which shows while the mouse
 * is over the list. On load, the list is moved right of the label or of a requested label width,
 * whichever is wider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using HexSimDomain;

namespace HexSimGUI
{
	public class UpdaterFunctionParameterCbxCtrl : UserControl, IUpdaterFunctionParameterCtrl
	{
		private IContainer components;
		private Label _lbl;
		private ComboBox _cbx;
		private ValidationToolTip _vtt;
		UpdaterFunction _curSrc;
		int _parameterIndex;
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
			this._cbx = new System.Windows.Forms.ComboBox();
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
			// _cbx
			// 
			this._cbx.Anchor = AnchorStyles.Left;
			this._cbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbx.FormattingEnabled = true;
			this._cbx.Location = new System.Drawing.Point(87, 5);
			this._cbx.Name = "_cbx";
			this._cbx.Size = new System.Drawing.Size(159, 21);
			this._cbx.TabIndex = 1;
			this._cbx.MouseEnter += new EventHandler(validation_MouseEnter);
			this._cbx.MouseLeave += new EventHandler(validation_MouseLeave);
			this._cbx.SelectedValueChanged += new EventHandler(_cbx_SelectedValueChanged);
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
			// UpdaterFunctionParameterCbxCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._lbl);
			this.Controls.Add(this._cbx);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "UpdaterFunctionParameterCbxCtrl";
			this.Size = new System.Drawing.Size(250, 30);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public UpdaterFunctionParameterCbxCtrl()
		{
			InitializeComponent();
			_lblRequestedWidth = 0;
		}

		public void SetDataSource(UpdaterFunction curSrc, int parameterIndex)
		{
			_curSrc = curSrc;
			_parameterIndex = parameterIndex;

			// The label text comes from the "Name" column. SetDataSource must run before
			// UpdateState, which dereferences _curSrc.
			DataRow dr = _curSrc.ParametersTable.Rows[_parameterIndex];
			_lbl.Text = dr["Name"].ToString();

			UpdateState();
		}

		public void UpdateState()
		{
			UpdaterFunctionParameterData pd = _curSrc.GetParameterData(_parameterIndex);

			string curParVal = _curSrc.GetParameterAsString(_parameterIndex);

			List<KeyValuePair<string, string>> l = new List<KeyValuePair<string, string>>();
			if (pd.Type == typeof(bool))
			{
				l.Add(new KeyValuePair<string, string>("1", pd.TrueText));
				l.Add(new KeyValuePair<string, string>("0", pd.FalseText));
			}
			else // string type
			{
				l = pd.ValidStringPairs;
				l.Insert(0, new KeyValuePair<string, string>("", ToComboText("")));
				// A match needs both the key and the display text ToComboText makes from it. For
				// example, a current value of "" matches the entry inserted at index 0.
				int curInd = l.FindIndex(kvp => kvp.Key == curParVal && kvp.Value == ToComboText(curParVal));
				if (curInd < 0) // curParVal will never be an empty string because if it was, it is already found by the lambda function and curInd will never be < 0
				{
					// the value already set, add an item at range position 1 for it
					l.Insert(1, new KeyValuePair<string, string>(curParVal, ToComboText(curParVal)));
				}
			}

			// The handler is detached so that clearing and rebinding the list does not call
			// SetParameter with intermediate selections.
			_cbx.SelectedValueChanged -= new EventHandler(_cbx_SelectedValueChanged);
			_cbx.DataSource = null;
			_cbx.Items.Clear();
			_cbx.DataSource = l;
			_cbx.ValueMember = "Key";
			_cbx.DisplayMember = "Value";
			_cbx.SelectedValueChanged += new EventHandler(_cbx_SelectedValueChanged);
			_cbx.SelectedValue = curParVal;

			UpdateValidationState();
		}

		public void SetLblRequestedWidth(int width)
		{
			_lblRequestedWidth = width;
		}

		public int GetLblRequiredWidth()
		{
			// Uses the same measure that AdjustCtrlLayout compares against the requested width.
			return _lbl.Width + _lbl.Margin.Horizontal;
		}

		public void UpdateValidationState()
		{
			_vtt.SetValidation(_cbx, _curSrc.ValidParameter(_parameterIndex));
		}

		void AdjustCtrlLayout()
		{
			this.SuspendLayout();

			// For example, if label width plus margins is 90 and the requested width is 120, the
			// list is placed at 120 plus its own left margin.
			int nextX = _lbl.Width + _lbl.Margin.Horizontal;
			if (_lblRequestedWidth > nextX)
				nextX = _lblRequestedWidth;

			nextX += _cbx.Margin.Left;
			Point p = new Point(nextX, _cbx.Location.Y);
			_cbx.Location = p;

			this.ResumeLayout();
		}

		void _cbx_SelectedValueChanged(object sender, EventArgs e)
		{
			// Because ValueMember is "Key", this is the key of the chosen pair, not its display
			// text.
			string sel = _cbx.SelectedValue as string;

			_curSrc.SetParameter(_parameterIndex, sel);

			UpdateValidationState();
		}

		static string COMBO_EMPTY_STRING = ">>> None Selected <<<";
		protected string ToComboText(string s)
		{
			return s == "" ? COMBO_EMPTY_STRING : s;
		}

		protected string FromComboText(string s)
		{
			return s == COMBO_EMPTY_STRING ? "" : s;
		}

		#region parmeter validation tooltips
		void validation_MouseEnter(object sender, EventArgs e)
		{
			Control ctrl = sender as Control;

			string s = _vtt.GetToolTip(ctrl);

			// The tooltip is only activated when the control has validation text.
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
