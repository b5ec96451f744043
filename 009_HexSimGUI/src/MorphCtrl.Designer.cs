using System.Windows.Forms;
using HexSimGUIUtils;

namespace HexSimGUI
{
    public partial class MorphCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private ValidationToolTip _vtt;
        private TabControl _tabCtrl;
        private TabPage _tabProps;
        private TableLayoutPanel _tlpProps;
        private TraitAndCombinationSelectorCtrl _tacCtrl;
        private System.Windows.Forms.Label _lblPopulation;
        private System.Windows.Forms.Label _lblNewPopulation;
        private DropDownStringSelectorCtrl _cbxPopulation;
        private DropDownStringSelectorCtrl _cbxNewPopulation;
        private TabPage _tabLogData;
        private LogParametersCtrl _logParams;
        private System.Windows.Forms.TabPage _tabDescribe;
        private System.Windows.Forms.TextBox _tbxDescribe;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._vtt = new ValidationToolTip(this.components);
            this._tabCtrl = new System.Windows.Forms.TabControl();
            this._tabProps = new System.Windows.Forms.TabPage();
            this._tlpProps = new System.Windows.Forms.TableLayoutPanel();
            this._tacCtrl = new TraitAndCombinationSelectorCtrl();
            this._lblPopulation = new System.Windows.Forms.Label();
            this._lblNewPopulation = new System.Windows.Forms.Label();
            this._cbxPopulation = new DropDownStringSelectorCtrl();
            this._cbxNewPopulation = new DropDownStringSelectorCtrl();
            this._tabLogData = new System.Windows.Forms.TabPage();
            this._logParams = new LogParametersCtrl();
            this._tabDescribe = new System.Windows.Forms.TabPage();
            this._tbxDescribe = new System.Windows.Forms.TextBox();
            this._tabCtrl.SuspendLayout();
            this._tabProps.SuspendLayout();
            this._tlpProps.SuspendLayout();
            this._tabLogData.SuspendLayout();
            this._tabDescribe.SuspendLayout();
            this.SuspendLayout();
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
            // _tabCtrl
            // 
            this._tabCtrl.Controls.Add(this._tabProps);
            this._tabCtrl.Controls.Add(this._tabLogData);
            this._tabCtrl.Controls.Add(this._tabDescribe);
            this._tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabCtrl.Location = new System.Drawing.Point(0, 0);
            this._tabCtrl.Name = "_tabCtrl";
            this._tabCtrl.SelectedIndex = 0;
            this._tabCtrl.Size = new System.Drawing.Size(500, 360);
            this._tabCtrl.TabIndex = 0;
            // 
            // _tabProps
            // 
            this._tabProps.Controls.Add(this._tlpProps);
            this._tabProps.Location = new System.Drawing.Point(4, 22);
            this._tabProps.Name = "_tabProps";
            this._tabProps.Padding = new System.Windows.Forms.Padding(3);
            this._tabProps.Size = new System.Drawing.Size(492, 334);
            this._tabProps.TabIndex = 0;
            this._tabProps.Text = "Properties";
            this._tabProps.UseVisualStyleBackColor = true;
            // 
            // _tlpProps
            // 
            this._tlpProps.ColumnCount = 5;
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpProps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpProps.Controls.Add(this._tacCtrl, 4, 0);
            this._tlpProps.Controls.Add(this._lblPopulation, 0, 0);
            this._tlpProps.Controls.Add(this._lblNewPopulation, 0, 2);
            this._tlpProps.Controls.Add(this._cbxPopulation, 1, 0);
            this._tlpProps.Controls.Add(this._cbxNewPopulation, 1, 2);
            this._tlpProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpProps.Location = new System.Drawing.Point(3, 3);
            this._tlpProps.Name = "_tlpProps";
            this._tlpProps.RowCount = 8;
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpProps.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpProps.Size = new System.Drawing.Size(486, 328);
            this._tlpProps.TabIndex = 0;
            // 
            // _tacCtrl
            // 
            this._tacCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tacCtrl.Location = new System.Drawing.Point(289, 3);
            this._tacCtrl.Name = "_tacCtrl";
            this._tlpProps.SetRowSpan(this._tacCtrl, 8);
            this._tacCtrl.Size = new System.Drawing.Size(194, 322);
            this._tacCtrl.TabIndex = 3;
            // 
            // _lblPopulation
            // 
            this._lblPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPopulation.AutoSize = true;
            this._lblPopulation.Location = new System.Drawing.Point(3, 7);
            this._lblPopulation.Name = "_lblPopulation";
            this._lblPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblPopulation.TabIndex = 4;
            this._lblPopulation.Text = "Source Population";
            this._lblPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblNewPopulation
            // 
            this._lblNewPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblNewPopulation.AutoSize = true;
            this._lblNewPopulation.Location = new System.Drawing.Point(3, 7);
            this._lblNewPopulation.Name = "_lblNewPopulation";
            this._lblNewPopulation.Size = new System.Drawing.Size(57, 13);
            this._lblNewPopulation.TabIndex = 4;
            this._lblNewPopulation.Text = "Target Population";
            this._lblNewPopulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbxPopulation
            // 
            this._tlpProps.SetColumnSpan(this._cbxPopulation, 2);
            this._cbxPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._cbxPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.FormattingEnabled = true;
            this._cbxPopulation.Location = new System.Drawing.Point(66, 3);
            this._cbxPopulation.Name = "_cbxPopulation";
            this._cbxPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxPopulation.Size = new System.Drawing.Size(150, 21);
            this._cbxPopulation.TabIndex = 0;
            this._cbxPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxPopulation_SelectedIndexChanged);
            this._cbxPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _cbxNewPopulation
            // 
            this._tlpProps.SetColumnSpan(this._cbxNewPopulation, 2);
            this._cbxNewPopulation.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._cbxNewPopulation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxNewPopulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxNewPopulation.EmptyStringText = ">>> None Selected <<<";
            this._cbxNewPopulation.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxNewPopulation.FormattingEnabled = true;
            this._cbxNewPopulation.Location = new System.Drawing.Point(66, 3);
            this._cbxNewPopulation.Name = "_cbxNewPopulation";
            this._cbxNewPopulation.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxNewPopulation.Size = new System.Drawing.Size(150, 21);
            this._cbxNewPopulation.TabIndex = 0;
            this._cbxNewPopulation.SelectedIndexChanged += new System.EventHandler(this._cbxNewPopulation_SelectedIndexChanged);
            this._cbxNewPopulation.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxNewPopulation.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _tabLogData
            // 
            this._tabLogData.Controls.Add(this._logParams);
            this._tabLogData.Location = new System.Drawing.Point(4, 22);
            this._tabLogData.Name = "_tabLogData";
            this._tabLogData.Padding = new System.Windows.Forms.Padding(3);
            this._tabLogData.Size = new System.Drawing.Size(492, 334);
            this._tabLogData.TabIndex = 3;
            this._tabLogData.Text = "Output";
            this._tabLogData.UseVisualStyleBackColor = true;
            // 
            // _logParams
            // 
            this._logParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this._logParams.Location = new System.Drawing.Point(3, 3);
            this._logParams.Name = "_logParams";
            this._logParams.Size = new System.Drawing.Size(486, 328);
            this._logParams.TabIndex = 0;
            // 
            // _tabDescribe
            // 
            this._tabDescribe.Controls.Add(this._tbxDescribe);
            this._tabDescribe.Location = new System.Drawing.Point(4, 22);
            this._tabDescribe.Name = "_tabDescribe";
            this._tabDescribe.Padding = new System.Windows.Forms.Padding(3);
            this._tabDescribe.Size = new System.Drawing.Size(492, 334);
            this._tabDescribe.TabIndex = 2;
            this._tabDescribe.Text = "Description";
            this._tabDescribe.UseVisualStyleBackColor = true;
            // 
            // _tbxDescribe
            // 
            this._tbxDescribe.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbxDescribe.Location = new System.Drawing.Point(3, 3);
            this._tbxDescribe.Multiline = true;
            this._tbxDescribe.Name = "_tbxDescribe";
            this._tbxDescribe.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._tbxDescribe.Size = new System.Drawing.Size(486, 328);
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new System.EventHandler(this._tbxDescribe_Validated);
            // 
            // IndividualCloneCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tabCtrl);
            this.Name = "IndividualCloneCtrl";
            this.Size = new System.Drawing.Size(500, 360);
            this._tabCtrl.ResumeLayout(false);
            this._tabProps.ResumeLayout(false);
            this._tlpProps.ResumeLayout(false);
            this._tlpProps.PerformLayout();
            this._tabLogData.ResumeLayout(false);
            this._tabDescribe.ResumeLayout(false);
            this._tabDescribe.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
