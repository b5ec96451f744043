namespace HexSimGUIUtils
{
    partial class KeyValueDataCtrl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this._lblTitle = new System.Windows.Forms.Label();
            this._dgv = new System.Windows.Forms.DataGridView();
            this._tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _tlpMain
            // 
            this._tlpMain.ColumnCount = 1;
            this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.Controls.Add(this._lblTitle, 0, 0);
            this._tlpMain.Controls.Add(this._dgv, 0, 1);
            this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpMain.Location = new System.Drawing.Point(0, 0);
            this._tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this._tlpMain.Name = "_tlpMain";
            this._tlpMain.RowCount = 2;
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpMain.Size = new System.Drawing.Size(200, 300);
            this._tlpMain.TabIndex = 0;
            // 
            // _lblTitle
            // 
            this._lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTitle.AutoSize = true;
            this._lblTitle.Location = new System.Drawing.Point(3, 3);
            this._lblTitle.Margin = new System.Windows.Forms.Padding(3);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Size = new System.Drawing.Size(27, 13);
            this._lblTitle.TabIndex = 0;
            this._lblTitle.Text = "Title";
            this._lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeColumns = false;
            this._dgv.AllowUserToResizeRows = false;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(0, 19);
            this._dgv.Margin = new System.Windows.Forms.Padding(0);
            this._dgv.Name = "_dgv";
            this._dgv.RowHeadersVisible = false;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgv.Size = new System.Drawing.Size(200, 281);
            this._dgv.TabIndex = 1;
            this._dgv.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
            // 
            // KeyValueDataCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tlpMain);
            this.Name = "KeyValueDataCtrl";
            this.Size = new System.Drawing.Size(200, 300);
            this._tlpMain.ResumeLayout(false);
            this._tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tlpMain;
        private System.Windows.Forms.Label _lblTitle;
        private System.Windows.Forms.DataGridView _dgv;
    }
}
