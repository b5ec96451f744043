using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HexSimGUI
{
    public partial class StageTraitBuilderDialog
    {
        private IContainer                    components;

        private TableLayoutPanel              _tlp;
        private ValidationToolTip             _vtt;
        private Button                        _btnOK;
        private Button                        _btnCancel;
        private Label                         _lblTraitName;
        private Label                         _lblNumberOfStages;

        private Label                         _lblTraitType;
        private HexSimGUIUtils.NumIntBox      _nbxNumberOfStages;
        private TextBox                       _tbxTraitName;
        private RadioButton                   _rbnAccumulated;
        private RadioButton                   _rbnProbabilistic;

        private Label                         _lblAccumulatorName;
        private Label                         _lblHexSimEventName;
        private TextBox                       _tbxAccumulatorName;
        private TextBox                       _tbxHexSimEventName;

        private Label                         _lblHexSimEvent;
        private Label                         _lblAccumulator;
        private Label                         _lblStageTrait;
        private Label                         _lblFatalError;
        private Label _lblTraitPrefix;
        private TextBox _tbxStagePrefix;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StageTraitBuilderDialog));
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblTraitName = new System.Windows.Forms.Label();
            this._btnOK = new System.Windows.Forms.Button();
            this._tbxAccumulatorName = new System.Windows.Forms.TextBox();
            this._lblNumberOfStages = new System.Windows.Forms.Label();
            this._lblHexSimEventName = new System.Windows.Forms.Label();
            this._tbxHexSimEventName = new System.Windows.Forms.TextBox();
            this._lblTraitType = new System.Windows.Forms.Label();
            this._lblAccumulatorName = new System.Windows.Forms.Label();
            this._lblHexSimEvent = new System.Windows.Forms.Label();
            this._lblAccumulator = new System.Windows.Forms.Label();
            this._lblStageTrait = new System.Windows.Forms.Label();
            this._tbxTraitName = new System.Windows.Forms.TextBox();
            this._nbxNumberOfStages = new HexSimGUIUtils.NumIntBox();
            this._rbnAccumulated = new System.Windows.Forms.RadioButton();
            this._rbnProbabilistic = new System.Windows.Forms.RadioButton();
            this._lblTraitPrefix = new System.Windows.Forms.Label();
            this._tbxStagePrefix = new System.Windows.Forms.TextBox();
            this._lblFatalError = new System.Windows.Forms.Label();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 4;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.Controls.Add(this._btnCancel, 3, 13);
            this._tlp.Controls.Add(this._lblTraitName, 0, 1);
            this._tlp.Controls.Add(this._btnOK, 2, 13);
            this._tlp.Controls.Add(this._tbxAccumulatorName, 2, 8);
            this._tlp.Controls.Add(this._lblNumberOfStages, 0, 2);
            this._tlp.Controls.Add(this._lblHexSimEventName, 0, 11);
            this._tlp.Controls.Add(this._tbxHexSimEventName, 2, 11);
            this._tlp.Controls.Add(this._lblTraitType, 0, 4);
            this._tlp.Controls.Add(this._lblAccumulatorName, 0, 8);
            this._tlp.Controls.Add(this._lblHexSimEvent, 0, 10);
            this._tlp.Controls.Add(this._lblAccumulator, 0, 7);
            this._tlp.Controls.Add(this._lblStageTrait, 0, 0);
            this._tlp.Controls.Add(this._tbxTraitName, 1, 1);
            this._tlp.Controls.Add(this._nbxNumberOfStages, 1, 2);
            this._tlp.Controls.Add(this._rbnAccumulated, 1, 4);
            this._tlp.Controls.Add(this._rbnProbabilistic, 1, 5);
            this._tlp.Controls.Add(this._lblTraitPrefix, 0, 3);
            this._tlp.Controls.Add(this._tbxStagePrefix, 1, 3);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 14;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tlp.Size = new System.Drawing.Size(372, 314);
            this._tlp.TabIndex = 0;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnCancel.Location = new System.Drawing.Point(294, 288);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 9;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblTraitName
            // 
            this._lblTraitName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraitName.AutoSize = true;
            this._lblTraitName.Location = new System.Drawing.Point(3, 27);
            this._lblTraitName.Name = "_lblTraitName";
            this._lblTraitName.Size = new System.Drawing.Size(90, 13);
            this._lblTraitName.TabIndex = 0;
            this._lblTraitName.Text = "Stage Trait Name";
            this._lblTraitName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblTraitName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnOK.Location = new System.Drawing.Point(213, 288);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 8;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _tbxAccumulatorName
            // 
            this._tbxAccumulatorName.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            this._tlp.SetColumnSpan(this._tbxAccumulatorName, 2);
            this._tbxAccumulatorName.Location = new System.Drawing.Point(128, 181);
            this._tbxAccumulatorName.Name = "_tbxAccumulatorName";
            this._tbxAccumulatorName.Size = new System.Drawing.Size(241, 20);
            this._tbxAccumulatorName.TabIndex = 5;
            this._tbxAccumulatorName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._tbxAccumulatorName.Validated += new System.EventHandler(this._tbxAccumulatorName_Validated);
            this._tbxAccumulatorName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _lblNumberOfStages
            // 
            this._lblNumberOfStages.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblNumberOfStages.AutoSize = true;
            this._lblNumberOfStages.Location = new System.Drawing.Point(3, 53);
            this._lblNumberOfStages.Name = "_lblNumberOfStages";
            this._lblNumberOfStages.Size = new System.Drawing.Size(92, 13);
            this._lblNumberOfStages.TabIndex = 1;
            this._lblNumberOfStages.Text = "Number of Stages";
            this._lblNumberOfStages.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblNumberOfStages.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _lblHexSimEventName
            // 
            this._lblHexSimEventName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblHexSimEventName.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblHexSimEventName, 2);
            this._lblHexSimEventName.Location = new System.Drawing.Point(3, 243);
            this._lblHexSimEventName.Name = "_lblHexSimEventName";
            this._lblHexSimEventName.Size = new System.Drawing.Size(105, 13);
            this._lblHexSimEventName.TabIndex = 2;
            this._lblHexSimEventName.Text = "HexSim Event Name";
            this._lblHexSimEventName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblHexSimEventName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _tbxHexSimEventName
            // 
            this._tbxHexSimEventName.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            this._tlp.SetColumnSpan(this._tbxHexSimEventName, 2);
            this._tbxHexSimEventName.Location = new System.Drawing.Point(128, 240);
            this._tbxHexSimEventName.Name = "_tbxHexSimEventName";
            this._tbxHexSimEventName.Size = new System.Drawing.Size(241, 20);
            this._tbxHexSimEventName.TabIndex = 7;
            this._tbxHexSimEventName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._tbxHexSimEventName.Validated += new System.EventHandler(this._tbxHexSimEventName_Validated);
            this._tbxHexSimEventName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _lblTraitType
            // 
            this._lblTraitType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraitType.AutoSize = true;
            this._lblTraitType.Location = new System.Drawing.Point(3, 115);
            this._lblTraitType.Name = "_lblTraitType";
            this._tlp.SetRowSpan(this._lblTraitType, 2);
            this._lblTraitType.Size = new System.Drawing.Size(86, 13);
            this._lblTraitType.TabIndex = 2;
            this._lblTraitType.Text = "Stage Trait Type";
            // 
            // _lblAccumulatorName
            // 
            this._lblAccumulatorName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblAccumulatorName.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblAccumulatorName, 2);
            this._lblAccumulatorName.Location = new System.Drawing.Point(3, 184);
            this._lblAccumulatorName.Name = "_lblAccumulatorName";
            this._lblAccumulatorName.Size = new System.Drawing.Size(119, 13);
            this._lblAccumulatorName.TabIndex = 2;
            this._lblAccumulatorName.Text = "Age Accumulator Name";
            this._lblAccumulatorName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblAccumulatorName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _lblHexSimEvent
            // 
            this._lblHexSimEvent.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            this._lblHexSimEvent.AutoSize = true;
            this._lblHexSimEvent.BackColor = System.Drawing.SystemColors.Control;
            this._tlp.SetColumnSpan(this._lblHexSimEvent, 4);
            this._lblHexSimEvent.Location = new System.Drawing.Point(0, 216);
            this._lblHexSimEvent.Margin = new System.Windows.Forms.Padding(0);
            this._lblHexSimEvent.Name = "_lblHexSimEvent";
            this._lblHexSimEvent.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this._lblHexSimEvent.Size = new System.Drawing.Size(372, 21);
            this._lblHexSimEvent.TabIndex = 7;
            this._lblHexSimEvent.Text = "Associated HexSim Event";
            this._lblHexSimEvent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblAccumulator
            // 
            this._lblAccumulator.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            this._lblAccumulator.AutoSize = true;
            this._lblAccumulator.BackColor = System.Drawing.SystemColors.Control;
            this._tlp.SetColumnSpan(this._lblAccumulator, 4);
            this._lblAccumulator.Location = new System.Drawing.Point(0, 157);
            this._lblAccumulator.Margin = new System.Windows.Forms.Padding(0);
            this._lblAccumulator.Name = "_lblAccumulator";
            this._lblAccumulator.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this._lblAccumulator.Size = new System.Drawing.Size(372, 21);
            this._lblAccumulator.TabIndex = 8;
            this._lblAccumulator.Text = "Age Accumulator Parameters";
            this._lblAccumulator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblStageTrait
            // 
            this._lblStageTrait.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            this._lblStageTrait.AutoSize = true;
            this._lblStageTrait.BackColor = System.Drawing.SystemColors.Control;
            this._tlp.SetColumnSpan(this._lblStageTrait, 4);
            this._lblStageTrait.Location = new System.Drawing.Point(0, 0);
            this._lblStageTrait.Margin = new System.Windows.Forms.Padding(0);
            this._lblStageTrait.Name = "_lblStageTrait";
            this._lblStageTrait.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this._lblStageTrait.Size = new System.Drawing.Size(372, 21);
            this._lblStageTrait.TabIndex = 9;
            this._lblStageTrait.Text = "Stage Trait Parameters";
            this._lblStageTrait.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbxTraitName
            // 
            this._tbxTraitName.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            this._tlp.SetColumnSpan(this._tbxTraitName, 3);
            this._tbxTraitName.Location = new System.Drawing.Point(101, 24);
            this._tbxTraitName.Name = "_tbxTraitName";
            this._tbxTraitName.Size = new System.Drawing.Size(268, 20);
            this._tbxTraitName.TabIndex = 0;
            this._tbxTraitName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._tbxTraitName.Validated += new System.EventHandler(this._tbxTraitName_Validated);
            this._tbxTraitName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _nbxNumberOfStages
            // 
            this._nbxNumberOfStages.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._tlp.SetColumnSpan(this._nbxNumberOfStages, 2);
            this._nbxNumberOfStages.Location = new System.Drawing.Point(101, 50);
            this._nbxNumberOfStages.Name = "_nbxNumberOfStages";
            this._nbxNumberOfStages.Number = 0;
            this._nbxNumberOfStages.Size = new System.Drawing.Size(83, 20);
            this._nbxNumberOfStages.TabIndex = 1;
            this._nbxNumberOfStages.Text = "0";
            this._nbxNumberOfStages.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxNumberOfStages.Validated += new System.EventHandler(this._nbxNumberOfStages_Validated);
            this._nbxNumberOfStages.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _rbnAccumulated
            // 
            this._rbnAccumulated.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            this._rbnAccumulated.AutoSize = true;
            this._tlp.SetColumnSpan(this._rbnAccumulated, 2);
            this._rbnAccumulated.Location = new System.Drawing.Point(101, 102);
            this._rbnAccumulated.Name = "_rbnAccumulated";
            this._rbnAccumulated.Size = new System.Drawing.Size(187, 17);
            this._rbnAccumulated.TabIndex = 3;
            this._rbnAccumulated.TabStop = true;
            this._rbnAccumulated.Text = "Accumulated";
            this._rbnAccumulated.UseVisualStyleBackColor = true;
            this._rbnAccumulated.Click += new System.EventHandler(this.TraitSelection_Click);
            // 
            // _rbnProbabilistic
            // 
            this._rbnProbabilistic.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            this._rbnProbabilistic.AutoSize = true;
            this._tlp.SetColumnSpan(this._rbnProbabilistic, 2);
            this._rbnProbabilistic.Location = new System.Drawing.Point(101, 125);
            this._rbnProbabilistic.Name = "_rbnProbabilistic";
            this._rbnProbabilistic.Size = new System.Drawing.Size(187, 17);
            this._rbnProbabilistic.TabIndex = 4;
            this._rbnProbabilistic.TabStop = true;
            this._rbnProbabilistic.Text = "Probabilistic";
            this._rbnProbabilistic.UseVisualStyleBackColor = true;
            this._rbnProbabilistic.Click += new System.EventHandler(this.TraitSelection_Click);
            // 
            // _lblTraitPrefix
            // 
            this._lblTraitPrefix.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraitPrefix.AutoSize = true;
            this._lblTraitPrefix.Location = new System.Drawing.Point(3, 79);
            this._lblTraitPrefix.Name = "_lblTraitPrefix";
            this._lblTraitPrefix.Size = new System.Drawing.Size(88, 13);
            this._lblTraitPrefix.TabIndex = 10;
            this._lblTraitPrefix.Text = "Stage Prefix Text";
            this._lblTraitPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbxStagePrefix
            // 
            this._tbxStagePrefix.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
            this._tlp.SetColumnSpan(this._tbxStagePrefix, 2);
            this._tbxStagePrefix.Location = new System.Drawing.Point(101, 76);
            this._tbxStagePrefix.Name = "_tbxStagePrefix";
            this._tbxStagePrefix.Size = new System.Drawing.Size(187, 20);
            this._tbxStagePrefix.TabIndex = 2;
            this._tbxStagePrefix.Validated += new System.EventHandler(this._tbxStagePrefix_Validated);
            // 
            // _lblFatalError
            // 
            this._lblFatalError.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblFatalError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblFatalError.ForeColor = System.Drawing.Color.Red;
            this._lblFatalError.Location = new System.Drawing.Point(0, 0);
            this._lblFatalError.Name = "_lblFatalError";
            this._lblFatalError.Size = new System.Drawing.Size(372, 314);
            this._lblFatalError.TabIndex = 1;
            this._lblFatalError.Text = "Cannot Create Stage Trait !";
            this._lblFatalError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._lblFatalError.Visible = false;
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
            // StageTraitBuilderDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 314);
            this.Controls.Add(this._tlp);
            this.Controls.Add(this._lblFatalError);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ( ( System.Drawing.Icon )( resources.GetObject("$this.Icon") ) );
            this.Name = "StageTraitBuilderDialog";
            this.Text = "Stage Trait Builder";
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
