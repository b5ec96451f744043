using System;
using System.Windows.Forms;

namespace HexSimGUI
{
    partial class InteractionInstanceMatrixCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this._dgv = new System.Windows.Forms.DataGridView();
            this._ctx = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ctxAdd = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxEdit = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxSep1 = new System.Windows.Forms.ToolStripSeparator();
            this._ctxCopy = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxPaste = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxLikelihood = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxSetp2 = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this._ctx.SuspendLayout();
            this.SuspendLayout();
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
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgv.ContextMenuStrip = this._ctx;
            this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new System.Drawing.Point(0, 0);
            this._dgv.MultiSelect = false;
            this._dgv.Name = "_dgv";
            this._dgv.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgv.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this._dgv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            this._dgv.RowHeadersWidth = 100;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgv.Size = new System.Drawing.Size(300, 200);
            this._dgv.TabIndex = 0;
            this._dgv.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellDoubleClick);
            this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
            this._dgv.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
            // 
            // _ctx
            // 
            this._ctx.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxAdd,
            this._ctxEdit,
            this._ctxDelete,
            this._ctxSep1,
            this._ctxCopy,
            this._ctxPaste,
            this._ctxSetp2,
            this._ctxLikelihood});
            this._ctx.Name = "_ctx";
            this._ctx.Size = new System.Drawing.Size(207, 170);
            this._ctx.Opening += new System.ComponentModel.CancelEventHandler(this._ctx_Opening);
            // 
            // _ctxAdd
            // 
            this._ctxAdd.Name = "_ctxAdd";
            this._ctxAdd.Size = new System.Drawing.Size(206, 22);
            this._ctxAdd.Text = "Add an Outcome";
            this._ctxAdd.Click += new System.EventHandler(this._ctxAdd_Click);
            // 
            // _ctxEdit
            // 
            this._ctxEdit.Name = "_ctxEdit";
            this._ctxEdit.Size = new System.Drawing.Size(206, 22);
            this._ctxEdit.Text = "Edit Selected Outcome";
            this._ctxEdit.Click += new System.EventHandler(this._ctxEdit_Click);
            // 
            // _ctxDelete
            // 
            this._ctxDelete.Name = "_ctxDelete";
            this._ctxDelete.Size = new System.Drawing.Size(206, 22);
            this._ctxDelete.Text = "Delete Selected Outcome";
            this._ctxDelete.Click += new System.EventHandler(this._ctxDelete_Click);
            // 
            // _ctxSep1
            // 
            this._ctxSep1.Name = "_ctxSep1";
            this._ctxSep1.Size = new System.Drawing.Size(203, 6);
            // 
            // _ctxCopy
            // 
            this._ctxCopy.Name = "_ctxCopy";
            this._ctxCopy.Size = new System.Drawing.Size(206, 22);
            this._ctxCopy.Text = "Copy Selected Outcome";
            this._ctxCopy.Click += new System.EventHandler(this._ctxCopy_Click);
            // 
            // _ctxPaste
            // 
            this._ctxPaste.Name = "_ctxPaste";
            this._ctxPaste.Size = new System.Drawing.Size(206, 22);
            this._ctxPaste.Text = "Paste Copied Outcome";
            this._ctxPaste.Click += new System.EventHandler(this._ctxPaste_Click);
            // 
            // _ctxLikelihood
            // 
            this._ctxLikelihood.Name = "_ctxLikelihood";
            this._ctxLikelihood.Size = new System.Drawing.Size(206, 22);
            this._ctxLikelihood.Text = "Set Outcome Likelihood";
            this._ctxLikelihood.Click += new System.EventHandler(this._ctxLikelihood_Click);
            // 
            // _ctxSetp2
            // 
            this._ctxSetp2.Name = "_ctxSetp2";
            this._ctxSetp2.Size = new System.Drawing.Size(203, 6);
            // 
            // InteractionInstanceMatrixCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._dgv);
            this.Name = "InteractionInstanceMatrixCtrl";
            this.Size = new System.Drawing.Size(300, 200);
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this._ctx.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DataGridView _dgv;
        private ContextMenuStrip _ctx;
        private ToolStripMenuItem _ctxAdd;
        private ToolStripMenuItem _ctxEdit;
        private ToolStripMenuItem _ctxDelete;
        private ToolStripSeparator _ctxSep1;
        private ToolStripMenuItem _ctxCopy;
        private ToolStripMenuItem _ctxPaste;
        private ToolStripSeparator _ctxSetp2;
        private ToolStripMenuItem _ctxLikelihood;
    }
}
