namespace HexSimGUI
{
    partial class HexagonSelectorDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HexagonSelectorDialog));
            this._bntOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnLeft = new HexSimGUIUtils.HexagonalButton();
            this._btnDownLeft = new HexSimGUIUtils.HexagonalButton();
            this._btnDownRight = new HexSimGUIUtils.HexagonalButton();
            this._btnRight = new HexSimGUIUtils.HexagonalButton();
            this._btnUpRight = new HexSimGUIUtils.HexagonalButton();
            this._btnUpLeft = new HexSimGUIUtils.HexagonalButton();
            this._btnCenter = new HexSimGUIUtils.HexagonalButton();
            this.SuspendLayout();
            // 
            // _bntOK
            // 
            this._bntOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._bntOK.Location = new System.Drawing.Point(3, 233);
            this._bntOK.Name = "_bntOK";
            this._bntOK.Size = new System.Drawing.Size(75, 23);
            this._bntOK.TabIndex = 6;
            this._bntOK.Text = "OK";
            this._bntOK.UseVisualStyleBackColor = true;
            this._bntOK.Click += new System.EventHandler(this._bntOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.Location = new System.Drawing.Point(214, 233);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnLeft
            // 
            this._btnLeft.Location = new System.Drawing.Point(22, 71);
            this._btnLeft.Name = "_btnLeft";
            this._btnLeft.Size = new System.Drawing.Size(80, 80);
            this._btnLeft.TabIndex = 5;
            this._btnLeft.Text = "Left";
            this._btnLeft.UseVisualStyleBackColor = true;
            // 
            // _btnDownLeft
            // 
            this._btnDownLeft.Location = new System.Drawing.Point(64, 133);
            this._btnDownLeft.Name = "_btnDownLeft";
            this._btnDownLeft.Size = new System.Drawing.Size(80, 80);
            this._btnDownLeft.TabIndex = 4;
            this._btnDownLeft.Text = "Down/Left";
            this._btnDownLeft.UseVisualStyleBackColor = true;
            // 
            // _btnDownRight
            // 
            this._btnDownRight.Location = new System.Drawing.Point(148, 133);
            this._btnDownRight.Name = "_btnDownRight";
            this._btnDownRight.Size = new System.Drawing.Size(80, 80);
            this._btnDownRight.TabIndex = 3;
            this._btnDownRight.Text = "Down/Right";
            this._btnDownRight.UseVisualStyleBackColor = true;
            // 
            // _btnRight
            // 
            this._btnRight.Location = new System.Drawing.Point(190, 71);
            this._btnRight.Name = "_btnRight";
            this._btnRight.Size = new System.Drawing.Size(80, 80);
            this._btnRight.TabIndex = 2;
            this._btnRight.Text = "Right";
            this._btnRight.UseVisualStyleBackColor = true;
            // 
            // _btnUpRight
            // 
            this._btnUpRight.Location = new System.Drawing.Point(148, 9);
            this._btnUpRight.Name = "_btnUpRight";
            this._btnUpRight.Size = new System.Drawing.Size(80, 80);
            this._btnUpRight.TabIndex = 1;
            this._btnUpRight.Text = "Up/Right";
            this._btnUpRight.UseVisualStyleBackColor = true;
            // 
            // _btnUpLeft
            // 
            this._btnUpLeft.Location = new System.Drawing.Point(64, 9);
            this._btnUpLeft.Name = "_btnUpLeft";
            this._btnUpLeft.Size = new System.Drawing.Size(80, 80);
            this._btnUpLeft.TabIndex = 0;
            this._btnUpLeft.Text = "Up/Left";
            this._btnUpLeft.UseVisualStyleBackColor = true;
            // 
            // _btnCenter
            // 
            this._btnCenter.Location = new System.Drawing.Point(106, 71);
            this._btnCenter.Name = "_btnCenter";
            this._btnCenter.Size = new System.Drawing.Size(80, 80);
            this._btnCenter.TabIndex = 8;
            this._btnCenter.Text = "Center";
            this._btnCenter.UseVisualStyleBackColor = true;
            // 
            // HexagonSelectorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 259);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._bntOK);
            this.Controls.Add(this._btnLeft);
            this.Controls.Add(this._btnDownLeft);
            this.Controls.Add(this._btnDownRight);
            this.Controls.Add(this._btnRight);
            this.Controls.Add(this._btnUpRight);
            this.Controls.Add(this._btnUpLeft);
            this.Controls.Add(this._btnCenter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HexagonSelectorDialog";
            this.Text = "Select Neighboring Hexagon";
            this.ResumeLayout(false);

        }

        #endregion

        private HexSimGUIUtils.HexagonalButton _btnCenter;
        private HexSimGUIUtils.HexagonalButton _btnUpLeft;
        private HexSimGUIUtils.HexagonalButton _btnUpRight;
        private HexSimGUIUtils.HexagonalButton _btnRight;
        private HexSimGUIUtils.HexagonalButton _btnDownRight;
        private HexSimGUIUtils.HexagonalButton _btnDownLeft;
        private HexSimGUIUtils.HexagonalButton _btnLeft;
        private System.Windows.Forms.Button _bntOK;
        private System.Windows.Forms.Button _btnCancel;
    }
}
