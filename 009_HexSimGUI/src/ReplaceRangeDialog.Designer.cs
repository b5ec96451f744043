#pragma warning disable 1591

namespace HexSimGUI
{
    partial class ReplaceRangeDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplaceRangeDialog));
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblSeriesName = new System.Windows.Forms.Label();
            this._lbxSteps = new System.Windows.Forms.ListBox();
            this._rbxUpperMsg = new System.Windows.Forms.RichTextBox();
            this._btnAccept = new System.Windows.Forms.Button();
            this._rbnCreate = new System.Windows.Forms.RadioButton();
            this._rbnOverwrite = new System.Windows.Forms.RadioButton();
            this._lblRules = new System.Windows.Forms.Label();
            this._lblSteps = new System.Windows.Forms.Label();
            this._rbxLowerMsg = new System.Windows.Forms.RichTextBox();
            this._scc = new HexSimGUI.ScoreConversionsCtrl();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.Location = new System.Drawing.Point(379, 440);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(103, 23);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblSeriesName
            // 
            this._lblSeriesName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lblSeriesName.AutoSize = true;
            this._lblSeriesName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSeriesName.Location = new System.Drawing.Point(9, 9);
            this._lblSeriesName.Name = "_lblSeriesName";
            this._lblSeriesName.Size = new System.Drawing.Size(46, 13);
            this._lblSeriesName.TabIndex = 9;
            this._lblSeriesName.Text = "Series:";
            // 
            // _lbxSteps
            // 
            this._lbxSteps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lbxSteps.FormattingEnabled = true;
            this._lbxSteps.IntegralHeight = false;
            this._lbxSteps.Location = new System.Drawing.Point(410, 148);
            this._lbxSteps.Name = "_lbxSteps";
            this._lbxSteps.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this._lbxSteps.Size = new System.Drawing.Size(72, 220);
            this._lbxSteps.TabIndex = 1;
            // 
            // _rbxUpperMsg
            // 
            this._rbxUpperMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._rbxUpperMsg.BackColor = System.Drawing.SystemColors.Control;
            this._rbxUpperMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._rbxUpperMsg.Location = new System.Drawing.Point(12, 40);
            this._rbxUpperMsg.Name = "_rbxUpperMsg";
            this._rbxUpperMsg.ReadOnly = true;
            this._rbxUpperMsg.Size = new System.Drawing.Size(470, 80);
            this._rbxUpperMsg.TabIndex = 11;
            this._rbxUpperMsg.TabStop = false;
            this._rbxUpperMsg.Text = resources.GetString("_rbxUpperMsg.Text");
            // 
            // _btnAccept
            // 
            this._btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnAccept.Location = new System.Drawing.Point(379, 411);
            this._btnAccept.Name = "_btnAccept";
            this._btnAccept.Size = new System.Drawing.Size(103, 23);
            this._btnAccept.TabIndex = 4;
            this._btnAccept.Text = "Apply Conversions";
            this._btnAccept.UseVisualStyleBackColor = true;
            this._btnAccept.Click += new System.EventHandler(this._btnAccept_Click);
            // 
            // _rbnCreate
            // 
            this._rbnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._rbnCreate.AutoSize = true;
            this._rbnCreate.Location = new System.Drawing.Point(12, 414);
            this._rbnCreate.Name = "_rbnCreate";
            this._rbnCreate.Size = new System.Drawing.Size(142, 17);
            this._rbnCreate.TabIndex = 2;
            this._rbnCreate.TabStop = true;
            this._rbnCreate.Text = "Create New Spatial Data";
            this._rbnCreate.UseVisualStyleBackColor = true;
            this._rbnCreate.CheckedChanged += new System.EventHandler(this._rbnCreate_CheckedChanged);
            // 
            // _rbnOverwrite
            // 
            this._rbnOverwrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._rbnOverwrite.AutoSize = true;
            this._rbnOverwrite.Location = new System.Drawing.Point(12, 443);
            this._rbnOverwrite.Name = "_rbnOverwrite";
            this._rbnOverwrite.Size = new System.Drawing.Size(176, 17);
            this._rbnOverwrite.TabIndex = 3;
            this._rbnOverwrite.TabStop = true;
            this._rbnOverwrite.Text = "Overwrite Selected Spatial Data";
            this._rbnOverwrite.UseVisualStyleBackColor = true;
            this._rbnOverwrite.CheckedChanged += new System.EventHandler(this._rbnOverwrite_CheckedChanged);
            // 
            // _lblRules
            // 
            this._lblRules.AutoSize = true;
            this._lblRules.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRules.Location = new System.Drawing.Point(9, 132);
            this._lblRules.Name = "_lblRules";
            this._lblRules.Size = new System.Drawing.Size(110, 13);
            this._lblRules.TabIndex = 14;
            this._lblRules.Text = "Conversion Rules:";
            // 
            // _lblSteps
            // 
            this._lblSteps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._lblSteps.AutoSize = true;
            this._lblSteps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSteps.Location = new System.Drawing.Point(407, 132);
            this._lblSteps.Name = "_lblSteps";
            this._lblSteps.Size = new System.Drawing.Size(43, 13);
            this._lblSteps.TabIndex = 15;
            this._lblSteps.Text = "Steps:";
            // 
            // _rbxLowerMsg
            // 
            this._rbxLowerMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._rbxLowerMsg.BackColor = System.Drawing.SystemColors.Control;
            this._rbxLowerMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._rbxLowerMsg.Location = new System.Drawing.Point(12, 376);
            this._rbxLowerMsg.Name = "_rbxLowerMsg";
            this._rbxLowerMsg.ReadOnly = true;
            this._rbxLowerMsg.Size = new System.Drawing.Size(468, 30);
            this._rbxLowerMsg.TabIndex = 16;
            this._rbxLowerMsg.TabStop = false;
            this._rbxLowerMsg.Text = "(Lower Message Area)";
            // 
            // _scc
            // 
            this._scc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._scc.Location = new System.Drawing.Point(12, 148);
            this._scc.Name = "_scc";
            this._scc.Size = new System.Drawing.Size(378, 220);
            this._scc.TabIndex = 0;
            // 
            // ReplaceRangeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 472);
            this.Controls.Add(this._rbxLowerMsg);
            this.Controls.Add(this._lblSteps);
            this.Controls.Add(this._lblRules);
            this.Controls.Add(this._rbnOverwrite);
            this.Controls.Add(this._rbnCreate);
            this.Controls.Add(this._scc);
            this.Controls.Add(this._rbxUpperMsg);
            this.Controls.Add(this._lbxSteps);
            this.Controls.Add(this._lblSeriesName);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnAccept);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReplaceRangeDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Hexagon Values Conversion";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ScoreConversionsCtrl _scc;
        private System.Windows.Forms.Button _btnAccept;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.RadioButton _rbnCreate;
        private System.Windows.Forms.RadioButton _rbnOverwrite;
        private System.Windows.Forms.Label _lblSeriesName;
        private System.Windows.Forms.ListBox _lbxSteps;
        private System.Windows.Forms.Label _lblRules;
        private System.Windows.Forms.Label _lblSteps;
        private System.Windows.Forms.RichTextBox _rbxUpperMsg;
        private System.Windows.Forms.RichTextBox _rbxLowerMsg;
    }
}
