namespace HexSimGUIUtils
{
    partial class CategoriesRampDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoriesRampDialog));
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblFirst = new System.Windows.Forms.Label();
            this._lblLast = new System.Windows.Forms.Label();
            this._tbxFirst = new System.Windows.Forms.TextBox();
            this._tbxLast = new System.Windows.Forms.TextBox();
            this._lblInitial = new System.Windows.Forms.Label();
            this._lblIncrement = new System.Windows.Forms.Label();
            this._nbxIncrement = new NumIntBox();
            this._nbxInitial = new NumIntBox();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnOK.Location = new System.Drawing.Point(12, 147);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.Location = new System.Drawing.Point(205, 147);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblFirst
            // 
            this._lblFirst.AutoSize = true;
            this._lblFirst.Location = new System.Drawing.Point(12, 21);
            this._lblFirst.Name = "_lblFirst";
            this._lblFirst.Size = new System.Drawing.Size(75, 13);
            this._lblFirst.TabIndex = 2;
            this._lblFirst.Text = "Initial category";
            this._lblFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLast
            // 
            this._lblLast.AutoSize = true;
            this._lblLast.Location = new System.Drawing.Point(12, 47);
            this._lblLast.Name = "_lblLast";
            this._lblLast.Size = new System.Drawing.Size(73, 13);
            this._lblLast.TabIndex = 3;
            this._lblLast.Text = "Final category";
            this._lblLast.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tbxFirst
            // 
            this._tbxFirst.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxFirst.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._tbxFirst.Location = new System.Drawing.Point(93, 17);
            this._tbxFirst.Name = "_tbxFirst";
            this._tbxFirst.ReadOnly = true;
            this._tbxFirst.Size = new System.Drawing.Size(187, 20);
            this._tbxFirst.TabIndex = 4;
            this._tbxFirst.TabStop = false;
            // 
            // _tbxLast
            // 
            this._tbxLast.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxLast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._tbxLast.Location = new System.Drawing.Point(93, 43);
            this._tbxLast.Name = "_tbxLast";
            this._tbxLast.ReadOnly = true;
            this._tbxLast.Size = new System.Drawing.Size(187, 20);
            this._tbxLast.TabIndex = 5;
            this._tbxLast.TabStop = false;
            // 
            // _lblInitial
            // 
            this._lblInitial.AutoSize = true;
            this._lblInitial.Location = new System.Drawing.Point(12, 84);
            this._lblInitial.Name = "_lblInitial";
            this._lblInitial.Size = new System.Drawing.Size(60, 13);
            this._lblInitial.TabIndex = 8;
            this._lblInitial.Text = "Initial value";
            this._lblInitial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblIncrement
            // 
            this._lblIncrement.AutoSize = true;
            this._lblIncrement.Location = new System.Drawing.Point(12, 110);
            this._lblIncrement.Name = "_lblIncrement";
            this._lblIncrement.Size = new System.Drawing.Size(68, 13);
            this._lblIncrement.TabIndex = 9;
            this._lblIncrement.Text = "Increment by";
            this._lblIncrement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxIncrement
            // 
            this._nbxIncrement.Location = new System.Drawing.Point(93, 106);
            this._nbxIncrement.Name = "_nbxIncrement";
            this._nbxIncrement.Number = 0;
            this._nbxIncrement.Size = new System.Drawing.Size(75, 20);
            this._nbxIncrement.TabIndex = 1;
            this._nbxIncrement.Text = "0";
            // 
            // _nbxInitial
            // 
            this._nbxInitial.Location = new System.Drawing.Point(93, 80);
            this._nbxInitial.Name = "_nbxInitial";
            this._nbxInitial.Number = 0;
            this._nbxInitial.Size = new System.Drawing.Size(75, 20);
            this._nbxInitial.TabIndex = 0;
            this._nbxInitial.Text = "0";
            // 
            // CategoriesRampDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 182);
            this.Controls.Add(this._lblIncrement);
            this.Controls.Add(this._lblInitial);
            this.Controls.Add(this._nbxIncrement);
            this.Controls.Add(this._nbxInitial);
            this.Controls.Add(this._tbxLast);
            this.Controls.Add(this._tbxFirst);
            this.Controls.Add(this._lblLast);
            this.Controls.Add(this._lblFirst);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CategoriesRampDialog";
            this.Text = "Ramp Selected Weights";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lblFirst;
        private System.Windows.Forms.Label _lblLast;
        private System.Windows.Forms.TextBox _tbxFirst;
        private System.Windows.Forms.TextBox _tbxLast;
        private NumIntBox _nbxInitial;
        private NumIntBox _nbxIncrement;
        private System.Windows.Forms.Label _lblInitial;
        private System.Windows.Forms.Label _lblIncrement;
    }
}
