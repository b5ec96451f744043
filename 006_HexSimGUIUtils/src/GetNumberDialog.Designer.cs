namespace HexSimGUIUtils {
    using System.ComponentModel;
    
    partial class GetNumberDialog {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (GetNumberDialog));
            this._lblNumber = new System.Windows.Forms.Label();
            this._txbNumber = new System.Windows.Forms.TextBox();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblTextBelow = new System.Windows.Forms.Label();
            this._lblTextAbove = new System.Windows.Forms.Label();
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblNumber
            // 
            this._lblNumber.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblNumber.AutoSize = true;
            this._lblNumber.Location = new System.Drawing.Point(57, 36);
            this._lblNumber.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblNumber.Name = "_lblNumber";
            this._lblNumber.Size = new System.Drawing.Size(74, 13);
            this._lblNumber.TabIndex = 0;
            this._lblNumber.Text = "Number Value";
            this._lblNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txbNumber
            // 
            this._txbNumber.AcceptsTab = true;
            this._txbNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._tlp.SetColumnSpan(this._txbNumber, 2);
            this._txbNumber.Location = new System.Drawing.Point(135, 33);
            this._txbNumber.Margin = new System.Windows.Forms.Padding(2);
            this._txbNumber.Name = "_txbNumber";
            this._txbNumber.Size = new System.Drawing.Size(80, 20);
            this._txbNumber.TabIndex = 1;
            this._txbNumber.Validated += new System.EventHandler(this._txbNumber_Validated);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._btnOK.Location = new System.Drawing.Point(2, 88);
            this._btnOK.Margin = new System.Windows.Forms.Padding(2);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._btnCancel.Location = new System.Drawing.Point(195, 88);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.Controls.Add(this._lblNumber, 0, 2);
            this._tlp.Controls.Add(this._btnOK, 0, 5);
            this._tlp.Controls.Add(this._btnCancel, 3, 5);
            this._tlp.Controls.Add(this._lblTextBelow, 0, 4);
            this._tlp.Controls.Add(this._txbNumber, 1, 2);
            this._tlp.Controls.Add(this._lblTextAbove, 0, 0);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 6;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this._tlp.Size = new System.Drawing.Size(272, 114);
            this._tlp.TabIndex = 4;
            // 
            // _lblTextBelow
            // 
            this._lblTextBelow.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblTextBelow, 3);
            this._lblTextBelow.Location = new System.Drawing.Point(3, 63);
            this._lblTextBelow.Name = "_lblTextBelow";
            this._lblTextBelow.Size = new System.Drawing.Size(35, 13);
            this._lblTextBelow.TabIndex = 5;
            this._lblTextBelow.Text = "label2";
            this._lblTextBelow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblTextAbove
            // 
            this._lblTextAbove.AutoSize = true;
            this._tlp.SetColumnSpan(this._lblTextAbove, 3);
            this._lblTextAbove.Location = new System.Drawing.Point(3, 0);
            this._lblTextAbove.Name = "_lblTextAbove";
            this._lblTextAbove.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this._lblTextAbove.Size = new System.Drawing.Size(35, 17);
            this._lblTextAbove.TabIndex = 4;
            this._lblTextAbove.Text = "label1";
            this._lblTextAbove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GetNumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 114);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GetNumberDialog";
            this.Text = "GetNumberDialog";
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _lblNumber;
        private System.Windows.Forms.TextBox _txbNumber;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblTextAbove;
        private System.Windows.Forms.Label _lblTextBelow;
    }
}
