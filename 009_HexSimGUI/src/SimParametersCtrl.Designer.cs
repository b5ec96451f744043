using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HexSimGUI
{ 
	partial class SimParametersCtrl
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblSteps;
        private HexSimGUIUtils.NumIntBox _nbxSteps;
        private ValidationToolTip _vtt;
        private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxMatrixStochasticity;
        private System.Windows.Forms.Label _lblMatrixStochasticity;
		private HexSimGUIUtils.NumIntBox _nbxStartLogStep;
		private System.Windows.Forms.Label _lblStartLogStep;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
				components.Dispose();

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tlp = new System.Windows.Forms.TableLayoutPanel();
			this._nbxStartLogStep = new HexSimGUIUtils.NumIntBox();
			this._lblStartLogStep = new System.Windows.Forms.Label();
			this._nbxSteps = new HexSimGUIUtils.NumIntBox();
			this._lblSteps = new System.Windows.Forms.Label();
			this._cbxMatrixStochasticity = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
			this._lblMatrixStochasticity = new System.Windows.Forms.Label();
			this._vtt = new ValidationToolTip(this.components);
			this._tlp.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tlp
			// 
			this._tlp.ColumnCount = 2;
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tlp.Controls.Add(this._nbxSteps, 1, 0);
			this._tlp.Controls.Add(this._lblSteps, 0, 0);
			this._tlp.Controls.Add(this._cbxMatrixStochasticity, 1, 2);
			this._tlp.Controls.Add(this._lblMatrixStochasticity, 0, 2);
			this._tlp.Controls.Add(this._nbxStartLogStep, 1, 1);
			this._tlp.Controls.Add(this._lblStartLogStep, 0, 1);
			this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tlp.Location = new System.Drawing.Point(0, 0);
			this._tlp.Name = "_tlp";
			this._tlp.RowCount = 3;
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._tlp.Size = new System.Drawing.Size(220, 84);
			this._tlp.TabIndex = 0;
			// 
			// _nbxStartLogStep
			// 
			this._nbxStartLogStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._nbxStartLogStep.Location = new System.Drawing.Point(121, 30);
			this._nbxStartLogStep.Name = "_nbxStartLogStep";
			this._nbxStartLogStep.Number = 0;
			this._nbxStartLogStep.Size = new System.Drawing.Size(96, 20);
			this._nbxStartLogStep.TabIndex = 2;
			this._nbxStartLogStep.Text = "1";
			this._nbxStartLogStep.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._nbxStartLogStep.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxStartLogStep.Validated += new System.EventHandler(this._nbxStartLogStep_Validated);
			// 
			// _lblStartLogStep
			// 
			this._lblStartLogStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this._lblStartLogStep.AutoSize = true;
			this._lblStartLogStep.Location = new System.Drawing.Point(3, 34);
			this._lblStartLogStep.Name = "_lblStartLogStep";
			this._lblStartLogStep.Size = new System.Drawing.Size(107, 13);
			this._lblStartLogStep.TabIndex = 6;
			this._lblStartLogStep.Text = "Start Logging at Step";
			this._lblStartLogStep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _nbxSteps
			// 
			this._nbxSteps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._nbxSteps.Location = new System.Drawing.Point(121, 3);
			this._nbxSteps.Name = "_nbxSteps";
			this._nbxSteps.Number = 0;
			this._nbxSteps.Size = new System.Drawing.Size(96, 20);
			this._nbxSteps.TabIndex = 1;
			this._nbxSteps.Text = "1";
			this._nbxSteps.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._nbxSteps.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			this._nbxSteps.Validated += new System.EventHandler(this._nbxSteps_Validated);
			// 
			// _lblSteps
			// 
			this._lblSteps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this._lblSteps.AutoSize = true;
			this._lblSteps.Location = new System.Drawing.Point(3, 7);
			this._lblSteps.Name = "_lblSteps";
			this._lblSteps.Size = new System.Drawing.Size(112, 13);
			this._lblSteps.TabIndex = 5;
			this._lblSteps.Text = "Number of Time Steps";
			this._lblSteps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbxMatrixStochasticity
			// 
			this._cbxMatrixStochasticity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._cbxMatrixStochasticity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._cbxMatrixStochasticity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxMatrixStochasticity.ForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxMatrixStochasticity.FormattingEnabled = true;
			this._cbxMatrixStochasticity.Location = new System.Drawing.Point(121, 58);
			this._cbxMatrixStochasticity.Name = "_cbxMatrixStochasticity";
			this._cbxMatrixStochasticity.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._cbxMatrixStochasticity.Size = new System.Drawing.Size(96, 21);
			this._cbxMatrixStochasticity.TabIndex = 3;
			this._cbxMatrixStochasticity.SelectedIndexChanged += new System.EventHandler(this._cbxMatrixStochasticity_SelectedIndexChanged);
			this._cbxMatrixStochasticity.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
			this._cbxMatrixStochasticity.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
			// 
			// _lblMatrixStochasticity
			// 
			this._lblMatrixStochasticity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this._lblMatrixStochasticity.AutoSize = true;
			this._lblMatrixStochasticity.Location = new System.Drawing.Point(3, 62);
			this._lblMatrixStochasticity.Name = "_lblMatrixStochasticity";
			this._lblMatrixStochasticity.Size = new System.Drawing.Size(99, 13);
			this._lblMatrixStochasticity.TabIndex = 7;
			this._lblMatrixStochasticity.Text = "Stochasticity Model";
			this._lblMatrixStochasticity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _vtt
			// 
			this._vtt.Active = false;
			this._vtt.AutomaticDelay = 200;
			this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
			this._vtt.ToolTipTitle = "Invalid Data";
			// 
			// SimParametersCtrl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._tlp);
			this.Name = "SimParametersCtrl";
			this.Size = new System.Drawing.Size(220, 84);
			this._tlp.ResumeLayout(false);
			this._tlp.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
