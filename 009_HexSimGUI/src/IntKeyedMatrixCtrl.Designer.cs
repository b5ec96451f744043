namespace HexSimGUI
{
    partial class IntKeyedMatrixCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblLeftSideTitle;
        private System.Windows.Forms.DataGridView _dgv;
        private ValidationToolTip _vtt;
        private System.Windows.Forms.Label _lblRightSideTitle;
        private System.Windows.Forms.ContextMenuStrip _ctxMenu;
        private System.Windows.Forms.ToolStripMenuItem _ctxImport;
        private System.Windows.Forms.ToolStripMenuItem _ctxExport;
        private System.Windows.Forms.ToolStripMenuItem _ctxClear;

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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._lblLeftSideTitle = new System.Windows.Forms.Label();
            this._dgv = new System.Windows.Forms.DataGridView();
            this._lblRightSideTitle = new System.Windows.Forms.Label();
            this._vtt = new ValidationToolTip(this.components);
            this._ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ctxImport = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxExport = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxClear = new System.Windows.Forms.ToolStripMenuItem();
            this._tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 2;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.Controls.Add(this._lblLeftSideTitle, 0, 0);
            this._tlp.Controls.Add(this._dgv, 0, 1);
            this._tlp.Controls.Add(this._lblRightSideTitle, 1, 0);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Margin = new System.Windows.Forms.Padding(0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 2;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Size = new System.Drawing.Size(400, 300);
            this._tlp.TabIndex = 0;
            // 
            // _lblLeftSideTitle
            // 
            this._lblLeftSideTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblLeftSideTitle.AutoSize = true;
            this._lblLeftSideTitle.Location = new System.Drawing.Point(3, 8);
            this._lblLeftSideTitle.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this._lblLeftSideTitle.Name = "_lblLeftSideTitle";
            this._lblLeftSideTitle.Size = new System.Drawing.Size(96, 13);
            this._lblLeftSideTitle.TabIndex = 0;
            this._lblLeftSideTitle.Text = "Left Side Title Text";
            this._lblLeftSideTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblLeftSideTitle.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblLeftSideTitle.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeColumns = false;
            this._dgv.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._tlp.SetColumnSpan(this._dgv, 2);
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dgv.DefaultCellStyle = dataGridViewCellStyle2;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(3, 27);
            this._dgv.MultiSelect = false;
            this._dgv.Name = "_dgv";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgv.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._dgv.RowHeadersWidth = 100;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this._dgv.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgv.Size = new System.Drawing.Size(394, 270);
            this._dgv.TabIndex = 1;
            this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this._dgv_CellPainting);
            this._dgv.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
            this._dgv.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
            // 
            // _lblRightSideTitle
            // 
            this._lblRightSideTitle.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblRightSideTitle.AutoSize = true;
            this._lblRightSideTitle.Location = new System.Drawing.Point(294, 8);
            this._lblRightSideTitle.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this._lblRightSideTitle.Name = "_lblRightSideTitle";
            this._lblRightSideTitle.Size = new System.Drawing.Size(103, 13);
            this._lblRightSideTitle.TabIndex = 2;
            this._lblRightSideTitle.Text = "Right Side Title Text";
            this._lblRightSideTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._lblRightSideTitle.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblRightSideTitle.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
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
            // _ctxMenu
            // 
            this._ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxImport,
            this._ctxExport,
            this._ctxClear});
            this._ctxMenu.Name = "_ctxMenuDgv";
            this._ctxMenu.ShowImageMargin = false;
            this._ctxMenu.Size = new System.Drawing.Size(171, 70);
            // 
            // _ctxImport
            // 
            this._ctxImport.Name = "_ctxImport";
            this._ctxImport.Size = new System.Drawing.Size(170, 22);
            this._ctxImport.Text = "Import Data Points";
            this._ctxImport.Click += new System.EventHandler(this._ctxImport_Click);
            // 
            // _ctxExport
            // 
            this._ctxExport.Name = "_ctxExport";
            this._ctxExport.Size = new System.Drawing.Size(170, 22);
            this._ctxExport.Text = "Export Data Points";
            this._ctxExport.Click += new System.EventHandler(this._ctxExport_Click);
            // 
            // _ctxClear
            // 
            this._ctxClear.Name = "_ctxClear";
            this._ctxClear.Size = new System.Drawing.Size(170, 22);
            this._ctxClear.Text = "Clear";
            this._ctxClear.Click += new System.EventHandler(this._ctxClear_Click);
            // 
            // IntKeyedMatrixCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tlp);
            this.Name = "IntKeyedMatrixCtrl";
            this.Size = new System.Drawing.Size(400, 300);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
