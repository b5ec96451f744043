using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HexSimGUI
{
    partial class HexSimEventTriggersDialog
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
    this.components = new System.ComponentModel.Container();
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HexSimEventTriggersDialog));
    this._tlp = new System.Windows.Forms.TableLayoutPanel();
    this._nbxPeriodSteps = new HexSimGUIUtils.NumIntBox();
    this._ckbPeriodSteps = new System.Windows.Forms.CheckBox();
    this._btnCancel = new System.Windows.Forms.Button();
    this._lblStartStep = new System.Windows.Forms.Label();
    this._ckbStopStep = new System.Windows.Forms.CheckBox();
    this._ckbPeriod = new System.Windows.Forms.CheckBox();
    this._ckbTriggersOnce = new System.Windows.Forms.CheckBox();
    this._tbxEventName = new System.Windows.Forms.TextBox();
    this._btnOK = new System.Windows.Forms.Button();
    this._nbxPeriod = new HexSimGUIUtils.NumIntBox();
    this._nbxStopStep = new HexSimGUIUtils.NumIntBox();
    this._nbxStartStep = new HexSimGUIUtils.NumIntBox();
    this._vtt = new ValidationToolTip(this.components);
    this._tlp.SuspendLayout();
    this.SuspendLayout();

    // 
    // _tlp
    // 
    this._tlp.ColumnCount = 2;
    this._tlp.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
    this._tlp.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
    this._tlp.Controls.Add( this._nbxPeriodSteps, 1, 8 );
    this._tlp.Controls.Add( this._ckbPeriodSteps, 0, 8 );
    this._tlp.Controls.Add( this._btnCancel, 1, 9 );
    this._tlp.Controls.Add( this._lblStartStep, 0, 5 );
    this._tlp.Controls.Add( this._ckbStopStep, 0, 6 );
    this._tlp.Controls.Add( this._ckbPeriod, 0, 7 );
    this._tlp.Controls.Add( this._ckbTriggersOnce, 0, 3 );
    this._tlp.Controls.Add( this._tbxEventName, 0, 1 );
    this._tlp.Controls.Add( this._btnOK, 0, 9 );
    this._tlp.Controls.Add( this._nbxPeriod, 1, 7 );
    this._tlp.Controls.Add( this._nbxStopStep, 1, 6 );
    this._tlp.Controls.Add( this._nbxStartStep, 1, 5 );
    this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
    this._tlp.Location = new System.Drawing.Point( 0, 0 );
    this._tlp.Name = "_tlp";
    this._tlp.RowCount = 10;
    this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 8F ) );
    this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
    this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 8F ) );
    this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
    this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 8F ) );
    this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
    this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
    this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
    this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle() );
    this._tlp.RowStyles.Add( new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F) );
    this._tlp.Size = new System.Drawing.Size(292, 218);
    this._tlp.TabIndex = 0;

    // 
    // _nbxPeriodSteps
    // 
    this._nbxPeriodSteps.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
    this._nbxPeriodSteps.Location = new System.Drawing.Point( 153, 154 );
    this._nbxPeriodSteps.Name = "_nbxPeriodSteps";
    this._nbxPeriodSteps.Number = 0;
    this._nbxPeriodSteps.Size = new System.Drawing.Size(136, 20);
    this._nbxPeriodSteps.TabIndex = 7;
    this._nbxPeriodSteps.Text = "0";
    this._nbxPeriodSteps.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
    this._nbxPeriodSteps.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
    this._nbxPeriodSteps.Validated += new System.EventHandler( this._nbxPeriodSteps_Validated );
    // 
    // _ckbPeriodSteps
    // 
    this._ckbPeriodSteps.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Left) ) );
    this._ckbPeriodSteps.AutoSize = true;
    this._ckbPeriodSteps.Location = new System.Drawing.Point(3, 155);
    this._ckbPeriodSteps.Name = "_ckbPeriodSteps";
    this._ckbPeriodSteps.Size = new System.Drawing.Size(131, 17);
    this._ckbPeriodSteps.TabIndex = 6;
    this._ckbPeriodSteps.Text = "Time Steps Per Period";
    this._ckbPeriodSteps.UseVisualStyleBackColor = true;
    this._ckbPeriodSteps.CheckedChanged += new System.EventHandler(this._ckbPeriodSteps_CheckedChanged);
    // 
    // _btnCancel
    // 
    this._btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
    this._btnCancel.Location = new System.Drawing.Point(214, 192);
    this._btnCancel.Name = "_btnCancel";
    this._btnCancel.Size = new System.Drawing.Size(75, 23);
    this._btnCancel.TabIndex = 9;
    this._btnCancel.Text = "Cancel";
    this._btnCancel.UseVisualStyleBackColor = true;
    this._btnCancel.Click += new System.EventHandler( this._btnCancel_Click );
    // 
    // _lblStartStep
    // 
    this._lblStartStep.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Left) ) );
    this._lblStartStep.AutoSize = true;
    this._lblStartStep.Location = new System.Drawing.Point(3, 79);
    this._lblStartStep.Name = "_lblStartStep";
    this._lblStartStep.Size = new System.Drawing.Size(107, 13);
    this._lblStartStep.TabIndex = 4;
    this._lblStartStep.Text = "Starting At Time Step";
    this._lblStartStep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    // 
    // _ckbStopStep
    // 
    this._ckbStopStep.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Left ) ) );
    this._ckbStopStep.AutoSize = true;
    this._ckbStopStep.Location = new System.Drawing.Point(3, 103);
    this._ckbStopStep.Name = "_ckbStopStep";
    this._ckbStopStep.Size = new System.Drawing.Size(144, 17);
    this._ckbStopStep.TabIndex = 2;
    this._ckbStopStep.Text = "Stopping After Time Step";
    this._ckbStopStep.UseVisualStyleBackColor = true;
    this._ckbStopStep.CheckedChanged += new System.EventHandler(this._ckbStopStep_CheckedChanged);
    // 
    // _ckbPeriod
    // 
    this._ckbPeriod.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Left ) ) );
    this._ckbPeriod.AutoSize = true;
    this._ckbPeriod.Location = new System.Drawing.Point(3, 129);
    this._ckbPeriod.Name = "_ckbPeriod";
    this._ckbPeriod.Size = new System.Drawing.Size(122, 17);
    this._ckbPeriod.TabIndex = 4;
    this._ckbPeriod.Text = "Triggers With Period";
    this._ckbPeriod.UseVisualStyleBackColor = true;
    this._ckbPeriod.CheckedChanged += new System.EventHandler(this._ckbPeriod_CheckedChanged);
    // 
    // _ckbTriggersOnce
    // 
    this._ckbTriggersOnce.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Left ) ) );
    this._ckbTriggersOnce.AutoSize = true;
    this._ckbTriggersOnce.Location = new System.Drawing.Point(3, 45);
    this._ckbTriggersOnce.Name = "_ckbTriggersOnce";
    this._ckbTriggersOnce.Size = new System.Drawing.Size(93, 17);
    this._ckbTriggersOnce.TabIndex = 0;
    this._ckbTriggersOnce.Text = "Triggers Once";
    this._ckbTriggersOnce.UseVisualStyleBackColor = true;
    this._ckbTriggersOnce.CheckedChanged += new System.EventHandler(this._ckbOccursOnce_CheckedChanged);
    // 
    // _tbxEventName
    // 
    this._tbxEventName.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
    this._tbxEventName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this._tlp.SetColumnSpan( this._tbxEventName, 2 );
    this._tbxEventName.Location = new System.Drawing.Point(3, 11);
    this._tbxEventName.Name = "_tbxEventName";
    this._tbxEventName.ReadOnly = true;
    this._tbxEventName.Size = new System.Drawing.Size(286, 20);
    this._tbxEventName.TabIndex = 10;
    this._tbxEventName.TabStop = false;
    // 
    // _btnOK
    // 
    this._btnOK.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
    this._btnOK.Location = new System.Drawing.Point(3, 192);
    this._btnOK.Name = "_btnOK";
    this._btnOK.Size = new System.Drawing.Size(75, 23);
    this._btnOK.TabIndex = 8;
    this._btnOK.Text = "OK";
    this._btnOK.UseVisualStyleBackColor = true;
    this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
    // 
    // _nbxPeriod
    // 
    this._nbxPeriod.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
    this._nbxPeriod.Location = new System.Drawing.Point(153, 128);
    this._nbxPeriod.Name = "_nbxPeriod";
    this._nbxPeriod.Number = 0;
    this._nbxPeriod.Size = new System.Drawing.Size(136, 20);
    this._nbxPeriod.TabIndex = 5;
    this._nbxPeriod.Text = "0";
    this._nbxPeriod.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
    this._nbxPeriod.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
    this._nbxPeriod.Validated += new System.EventHandler( this._nbxPeriod_Validated );
    // 
    // _nbxStopStep
    // 
    this._nbxStopStep.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
    this._nbxStopStep.Location = new System.Drawing.Point(153, 102);
    this._nbxStopStep.Name = "_nbxStopStep";
    this._nbxStopStep.Number = 0;
    this._nbxStopStep.Size = new System.Drawing.Size(136, 20);
    this._nbxStopStep.TabIndex = 3;
    this._nbxStopStep.Text = "0";
    this._nbxStopStep.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
    this._nbxStopStep.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
    this._nbxStopStep.Validated += new System.EventHandler( this._nbxStopStep_Validated );
    // 
    // _nbxStartStep
    // 
    this._nbxStartStep.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
    this._nbxStartStep.Location = new System.Drawing.Point(153, 76);
    this._nbxStartStep.Name = "_nbxStartStep";
    this._nbxStartStep.Number = 0;
    this._nbxStartStep.Size = new System.Drawing.Size(136, 20);
    this._nbxStartStep.TabIndex = 1;
    this._nbxStartStep.Text = "0";
    this._nbxStartStep.MouseEnter += new System.EventHandler( this.validation_MouseEnter );
    this._nbxStartStep.MouseLeave += new System.EventHandler( this.validation_MouseLeave );
    this._nbxStartStep.Validated += new System.EventHandler( this._nbxStartStep_Validated );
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
    // HexSimEventTriggersDialog
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(292, 218);
    this.Controls.Add( this._tlp );
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
    this.Icon = ( (System.Drawing.Icon) ( resources.GetObject( "$this.Icon" ) ) );
    this.Name = "HexSimEventTriggersDialog";
    this.Text = "Event Triggers";
    this._tlp.ResumeLayout( false );
    this._tlp.PerformLayout();
    this.ResumeLayout( false );

        }

        #endregion

    }
}
