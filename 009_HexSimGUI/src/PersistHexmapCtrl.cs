/*
 * Editor control for a PersistHexmap event. SetDataSource stores the event, and UpdateState copies
 * its fields into the controls and into the spatial-data and moving-window sub-editors. Each
 * Validated or CheckedChanged handler writes the edited value back into the event and then
 * refreshes error tooltips from the event's own Valid* checks. Hovering a control shows its
 * tooltip only when that tooltip has text.
 */
using System;
using System.Windows.Forms;

using HexSimDomain;

namespace HexSimGUI
{
	public class PersistHexmapCtrl : HexSimEventCtrl
	{
		private System.ComponentModel.IContainer components;
		private TextBox _tbxDescribe;
		private TabPage _tabDescribe;
		private TableLayoutPanel _tlp;
		private Label _lblHexmapName;
		private TabPage _tabProps;
		private TabControl _tabCtrl;
		private TextBox _tbxHexmapName;
		private ValidationToolTip _vtt;
		private SpatialDataGeneratorCtrl _sdgCtrl;
		private Label _lblSaveFrequency;
		private HexSimGUIUtils.NumIntBox _nbxSaveFrequency;
		private Label _lblSaveFrequenceyPostfix;
		private TableLayoutPanel tlpScaling;
		private CheckBox _ckbUseScaling;
		private Label _lblScaleMin;
		private Label _lblScaleMax;
		private HexSimGUIUtils.NumDoubleBox _nbxScaleMin;
		private HexSimGUIUtils.NumDoubleBox _nbxScaleMax;
		private MovingWindowCtrl _mwCtrl;

		/// <summary>
		/// Set only by SetDataSource; the edit handlers dereference it without a null check, so
		/// SetDataSource must come before any user input.
		/// </summary>
		private PersistHexmap _curEv;
		
		#region Disposal and Component Designer generated code
		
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
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tbxDescribe = new System.Windows.Forms.TextBox();
			this._tabDescribe = new System.Windows.Forms.TabPage();
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
			this._sdgCtrl = new SpatialDataGeneratorCtrl();
			this._lblSaveFrequency = new System.Windows.Forms.Label();
			this._lblHexmapName = new System.Windows.Forms.Label();
			this._lblSaveFrequenceyPostfix = new System.Windows.Forms.Label();
			this._nbxSaveFrequency = new HexSimGUIUtils.NumIntBox();
			this._tbxHexmapName = new System.Windows.Forms.TextBox();
			this.tlpScaling = new System.Windows.Forms.TableLayoutPanel();
			this._ckbUseScaling = new System.Windows.Forms.CheckBox();
			this._lblScaleMin = new System.Windows.Forms.Label();
			this._lblScaleMax = new System.Windows.Forms.Label();
			this._nbxScaleMin = new HexSimGUIUtils.NumDoubleBox();
			this._nbxScaleMax = new HexSimGUIUtils.NumDoubleBox();
			this._mwCtrl = new MovingWindowCtrl();
			this._tabProps = new System.Windows.Forms.TabPage();
			this._tabCtrl = new System.Windows.Forms.TabControl();
			this._vtt = new ValidationToolTip(this.components);
			this._tabDescribe.SuspendLayout();
			this._tlp.SuspendLayout();
			this.tlpScaling.SuspendLayout();
			this._tabProps.SuspendLayout();
			this._tabCtrl.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tbxDescribe
			// 
			this._tbxDescribe.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._tbxDescribe.Location = new System.Drawing.Point(3, 3);
			this._tbxDescribe.Multiline = true;
			this._tbxDescribe.Name = "_tbxDescribe";
			this._tbxDescribe.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._tbxDescribe.Size = new System.Drawing.Size(186, 68);
			this._tbxDescribe.TabIndex = 0;
			this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
			// 
			// _tabDescribe
			// 
			this._tabDescribe.Controls.Add(this._tbxDescribe);
			this._tabDescribe.Location = new System.Drawing.Point(4, 22);
			this._tabDescribe.Name = "_tabDescribe";
			this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
			this._tabDescribe.Size = new System.Drawing.Size(192, 74);
			this._tabDescribe.TabIndex = 1;
			this._tabDescribe.Text = "Description";
			this._tabDescribe.UseVisualStyleBackColor = true;
			// 
			// _tlp
			// 
			this._tlp.ColumnCount = 3;
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.Controls.Add(this._sdgCtrl, 0, 4);
			this._tlp.Controls.Add(this._lblSaveFrequency, 0, 2);
			this._tlp.Controls.Add(this._lblHexmapName, 0, 0);
			this._tlp.Controls.Add(this._lblSaveFrequenceyPostfix, 2, 2);
			this._tlp.Controls.Add(this._nbxSaveFrequency, 1, 2);
			this._tlp.Controls.Add(this._tbxHexmapName, 1, 0);
			this._tlp.Controls.Add(this.tlpScaling, 0, 8);
			this._tlp.Controls.Add(this._mwCtrl, 0, 6);
			this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp.Location = new System.Drawing.Point(3, 3);
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 9;
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tlp.Size = new System.Drawing.Size(386, 468);
			this._tlp.TabIndex = 0;
			// 
			// _sdgCtrl
			// 
			this._tlp.SetColumnSpan(this._sdgCtrl, 3);
			this._sdgCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._sdgCtrl.Location = new System.Drawing.Point(3, 79);
			this._sdgCtrl.Name = "_sdgCtrl";
			this._sdgCtrl.Size = new System.Drawing.Size(380, 239);
			this._sdgCtrl.TabIndex = 2;
			// 
			// _lblSaveFrequency
			// 
			this._lblSaveFrequency.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._lblSaveFrequency.AutoSize = true;
			this._lblSaveFrequency.Location = new System.Drawing.Point(19, 44);
			this._lblSaveFrequency.Name = "_lblSaveFrequency";
			this._lblSaveFrequency.Size = new System.Drawing.Size(61, 13);
			this._lblSaveFrequency.TabIndex = 12;
			this._lblSaveFrequency.Text = "Save every";
			this._lblSaveFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _lblHexmapName
			// 
			this._lblHexmapName.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblHexmapName.AutoSize = true;
			this._lblHexmapName.Location = new System.Drawing.Point(3, 6);
			this._lblHexmapName.Name = "_lblHexmapName";
			this._lblHexmapName.Size = new System.Drawing.Size(77, 13);
			this._lblHexmapName.TabIndex = 1;
			this._lblHexmapName.Text = "Hexmap Name";
			this._lblHexmapName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblHexmapName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._lblHexmapName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _lblSaveFrequenceyPostfix
			// 
			this._lblSaveFrequenceyPostfix.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblSaveFrequenceyPostfix.AutoSize = true;
			this._lblSaveFrequenceyPostfix.Location = new System.Drawing.Point(152, 44);
			this._lblSaveFrequenceyPostfix.Name = "_lblSaveFrequenceyPostfix";
			this._lblSaveFrequenceyPostfix.Size = new System.Drawing.Size(148, 13);
			this._lblSaveFrequenceyPostfix.TabIndex = 14;
			this._lblSaveFrequenceyPostfix.Text = "time steps (zero = never save)";
			this._lblSaveFrequenceyPostfix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxSaveFrequency
			// 
			this._nbxSaveFrequency.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxSaveFrequency.Location = new System.Drawing.Point(86, 41);
			this._nbxSaveFrequency.Name = "_nbxSaveFrequency";
			this._nbxSaveFrequency.Number = 0;
			this._nbxSaveFrequency.Size = new System.Drawing.Size(60, 20);
			this._nbxSaveFrequency.TabIndex = 1;
			this._nbxSaveFrequency.Text = "0";
			this._nbxSaveFrequency.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._nbxSaveFrequency.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxSaveFrequency.Validated += new System.EventHandler(this._nbxSaveFrequency_Validated);
			// 
			// _tbxHexmapName
			// 
			this._tbxHexmapName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tlp.SetColumnSpan(this._tbxHexmapName, 2);
			this._tbxHexmapName.Location = new System.Drawing.Point(86, 3);
			this._tbxHexmapName.Name = "_tbxHexmapName";
			this._tbxHexmapName.Size = new System.Drawing.Size(297, 20);
			this._tbxHexmapName.TabIndex = 0;
			this._tbxHexmapName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._tbxHexmapName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._tbxHexmapName.Validating += new System.ComponentModel.CancelEventHandler(this._tbxHexmapName_Validating);
			this._tbxHexmapName.Validated += new System.EventHandler(this._tbxHexmapName_Validated);
			// 
			// tlpScaling
			// 
			this.tlpScaling.ColumnCount = 5;
			this._tlp.SetColumnSpan(this.tlpScaling, 3);
			this.tlpScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpScaling.Controls.Add(this._ckbUseScaling, 0, 0);
			this.tlpScaling.Controls.Add(this._lblScaleMin, 1, 0);
			this.tlpScaling.Controls.Add(this._lblScaleMax, 3, 0);
			this.tlpScaling.Controls.Add(this._nbxScaleMin, 2, 0);
			this.tlpScaling.Controls.Add(this._nbxScaleMax, 4, 0);
			this.tlpScaling.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpScaling.Location = new System.Drawing.Point(0, 435);
			this.tlpScaling.Margin = new System.Windows.Forms.Padding(0);
			this.tlpScaling.Name = "tlpScaling";
			this.tlpScaling.RowCount = 1;
			this.tlpScaling.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpScaling.Size = new System.Drawing.Size(386, 33);
			this.tlpScaling.TabIndex = 4;
			// 
			// _ckbUseScaling
			// 
			this._ckbUseScaling.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._ckbUseScaling.AutoSize = true;
			this._ckbUseScaling.Location = new System.Drawing.Point(6, 8);
			this._ckbUseScaling.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this._ckbUseScaling.Name = "_ckbUseScaling";
			this._ckbUseScaling.Size = new System.Drawing.Size(83, 17);
			this._ckbUseScaling.TabIndex = 0;
			this._ckbUseScaling.Text = "Use Scaling";
			this._ckbUseScaling.UseVisualStyleBackColor = true;
			this._ckbUseScaling.CheckedChanged += new System.EventHandler(this._ckbUseScaling_CheckedChanged);
			this._ckbUseScaling.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._ckbUseScaling.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _lblScaleMin
			// 
			this._lblScaleMin.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblScaleMin.AutoSize = true;
			this._lblScaleMin.Location = new System.Drawing.Point(95, 10);
			this._lblScaleMin.Name = "_lblScaleMin";
			this._lblScaleMin.Size = new System.Drawing.Size(24, 13);
			this._lblScaleMin.TabIndex = 1;
			this._lblScaleMin.Text = "Min";
			this._lblScaleMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblScaleMax
			// 
			this._lblScaleMax.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblScaleMax.AutoSize = true;
			this._lblScaleMax.Location = new System.Drawing.Point(231, 10);
			this._lblScaleMax.Name = "_lblScaleMax";
			this._lblScaleMax.Size = new System.Drawing.Size(27, 13);
			this._lblScaleMax.TabIndex = 2;
			this._lblScaleMax.Text = "Max";
			this._lblScaleMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxScaleMin
			// 
			this._nbxScaleMin.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxScaleMin.AutoFormat = false;
			this._nbxScaleMin.Decimals = 4;
			this._nbxScaleMin.Location = new System.Drawing.Point(125, 6);
			this._nbxScaleMin.Name = "_nbxScaleMin";
			this._nbxScaleMin.Number = 0D;
			this._nbxScaleMin.Size = new System.Drawing.Size(100, 20);
			this._nbxScaleMin.TabIndex = 1;
			this._nbxScaleMin.Text = "0.0000";
			this._nbxScaleMin.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._nbxScaleMin.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxScaleMin.Validated += new System.EventHandler(this._nbxScaleMin_Validated);
			// 
			// _nbxScaleMax
			// 
			this._nbxScaleMax.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._nbxScaleMax.AutoFormat = false;
			this._nbxScaleMax.Decimals = 4;
			this._nbxScaleMax.Location = new System.Drawing.Point(264, 6);
			this._nbxScaleMax.Name = "_nbxScaleMax";
			this._nbxScaleMax.Number = 0D;
			this._nbxScaleMax.Size = new System.Drawing.Size(100, 20);
			this._nbxScaleMax.TabIndex = 2;
			this._nbxScaleMax.Text = "0.0000";
			this._nbxScaleMax.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._nbxScaleMax.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxScaleMax.Validated += new System.EventHandler(this._nbxScaleMax_Validated);
			// 
			// _mwCtrl
			// 
			this._tlp.SetColumnSpan(this._mwCtrl, 3);
			this._mwCtrl.Location = new System.Drawing.Point(3, 336);
			this._mwCtrl.MinimumSize = new System.Drawing.Size(0, 88);
			this._mwCtrl.Name = "_mwCtrl";
			this._mwCtrl.Size = new System.Drawing.Size(380, 88);
			this._mwCtrl.TabIndex = 3;
			// 
			// _tabProps
			// 
			this._tabProps.Controls.Add(this._tlp);
			this._tabProps.Location = new System.Drawing.Point(4, 22);
			this._tabProps.Name = "_tabProps";
			this._tabProps.Padding = new System.Windows.Forms.Padding(3);
			this._tabProps.Size = new System.Drawing.Size(392, 474);
			this._tabProps.TabIndex = 0;
			this._tabProps.Text = "Properties";
			this._tabProps.UseVisualStyleBackColor = true;
			// 
			// _tabCtrl
			// 
			this._tabCtrl.Controls.Add(this._tabProps);
			this._tabCtrl.Controls.Add(this._tabDescribe);
			this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tabCtrl.Location = new System.Drawing.Point(0, 0);
			this._tabCtrl.Name = "_tabCtrl";
			this._tabCtrl.SelectedIndex = 0;
			this._tabCtrl.Size = new System.Drawing.Size(400, 500);
			this._tabCtrl.TabIndex = 2;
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
			// PersistHexmapCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._tabCtrl);
			this.Name = "PersistHexmapCtrl";
			this.Size = new System.Drawing.Size(400, 500);
			this._tabDescribe.ResumeLayout(false);
			this._tabDescribe.PerformLayout();
			this._tlp.ResumeLayout(false);
			this._tlp.PerformLayout();
			this.tlpScaling.ResumeLayout(false);
			this.tlpScaling.PerformLayout();
			this._tabProps.ResumeLayout(false);
			this._tabCtrl.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		
		public PersistHexmapCtrl()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// The cast throws if src is not a PersistHexmap; pars is ignored.
		/// </summary>
		public override void SetDataSource(Object src, params Object[] pars)
		{
			_curEv = (PersistHexmap)src;
			UpdateState();
		}
		
		public override void InitState()
		{

		}
		
		public override void UpdateState()
		{
			// After SetDataSource(null) the controls keep their previous values.
			if (_curEv == null)
			{
				return;
			}

			_tbxDescribe.Text = _curEv.Description;
			_tbxHexmapName.Text = _curEv.HexmapName;

			_nbxSaveFrequency.Number = _curEv.SaveFrequency;
			// Validated straight after loading, so a stored invalid value is flagged before any
			// edit.
			_vtt.SetValidation(_nbxSaveFrequency, _curEv.ValidSaveFrequency());

			_nbxScaleMin.Number = _curEv.ScaleMin;
			_nbxScaleMax.Number = _curEv.ScaleMax;
			// If this raises CheckedChanged, the handler sees equal values and writes nothing
			// back.
			_ckbUseScaling.Checked = _curEv.UseScaling;
			ToggleUseScalingCtrls();

			_sdgCtrl.SetDataSource(_curEv.GeneratorData, _curEv.TheScenario, true, true, true);
			_mwCtrl.SetDataSource(_curEv);
		}
		
		public override MethodResult Reload()
		{
			// Delegates to the event; the controls are not refreshed here.
			return _curEv.Reload();
		}

		private void ToggleUseScalingCtrls()
		{
			_ckbUseScaling.Enabled = _curEv.IsUseScalingAllowed;

			// The min and max boxes are editable only while scaling is on.
			bool enabled = (_curEv != null && _curEv.UseScaling);

			_nbxScaleMin.Enabled = enabled;
			_nbxScaleMax.Enabled = enabled;
		}

		private void _tbxHexmapName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void _tbxHexmapName_Validated(object sender, System.EventArgs e)
		{
			// The name is written back only when it changed, but it is revalidated either way. The
			// result goes on both the textbox and its label so that hovering either one shows the
			// message.
			if (_tbxHexmapName.Text != _curEv.HexmapName)
			{
				_curEv.HexmapName = _tbxHexmapName.Text;
			}

			MethodResult result = _curEv.ValidHexMapName();
			_vtt.SetValidation(_tbxHexmapName, result);
			_vtt.SetValidation(_lblHexmapName, result);
		}

		private void _nbxSaveFrequency_Validated(object sender, System.EventArgs e)
		{
			// A negative entry is dropped and the box is reset from the event; typing -5 over a
			// stored 10 shows 10 again. Zero is accepted.
			if (_nbxSaveFrequency.Number >= 0)
			{
				_curEv.SaveFrequency = _nbxSaveFrequency.Number;
			}

			_nbxSaveFrequency.Number = _curEv.SaveFrequency;
			_vtt.SetValidation(_nbxSaveFrequency, _curEv.ValidSaveFrequency());
		}

		private void _ckbUseScaling_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_curEv.UseScaling != _ckbUseScaling.Checked)
			{
				_curEv.UseScaling = _ckbUseScaling.Checked;
			}

			ToggleUseScalingCtrls();

			// Both bounds are revalidated against the event after the toggle.
			_vtt.SetValidation(_nbxScaleMin, _curEv.ValidScaleMin());
			_vtt.SetValidation(_nbxScaleMax, _curEv.ValidScaleMax());
		}

		private void _nbxScaleMin_Validated(object sender, System.EventArgs e)
		{
			// Narrowed to float before comparing and storing. Both bounds are re-checked, so a
			// min/max pair is re-evaluated after either edit.
			float val = (float) _nbxScaleMin.Number;

			if (_curEv.ScaleMin != val)
			{
				_curEv.ScaleMin = val;
			}

			_vtt.SetValidation(_nbxScaleMin, _curEv.ValidScaleMin());
			_vtt.SetValidation(_nbxScaleMax, _curEv.ValidScaleMax());
		}

		private void _nbxScaleMax_Validated(object sender, System.EventArgs e)
		{
			float val = (float)_nbxScaleMax.Number;

			if (_curEv.ScaleMax != val)
			{
				_curEv.ScaleMax = val;
			}

			_vtt.SetValidation(_nbxScaleMin, _curEv.ValidScaleMin());
			_vtt.SetValidation(_nbxScaleMax, _curEv.ValidScaleMax());
		}

		private void _tbxDescribe_Validated(object sender, System.EventArgs e)
		{
			_curEv.Description = _tbxDescribe.Text;
		}

		private void validation_MouseEnter(object sender, System.EventArgs e)
		{
			Control ctrl = (Control)sender;
			String tip = _vtt.GetToolTip(ctrl);
			// Controls without tooltip text show nothing and leave the tooltip inactive.
			if (tip != "")
			{
				_vtt.Active = true;
				_vtt.Show(tip, ctrl);
			}
		}

		private void validation_MouseLeave(object sender, System.EventArgs e)
		{
			Control ctrl = (Control)sender;
			// Deactivated after hiding so the tooltip does not pop up by itself between hovers.
			if (_vtt.Active) _vtt.Hide(ctrl);
			_vtt.Active = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			// InitState is empty, so loading adds nothing beyond the base OnLoad.
			this.InitState();
			base.OnLoad(e);
		}

	}
}
