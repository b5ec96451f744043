using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security;

namespace HexSimGUIUtils
{
    public partial class CategoriesCtrl :   UserControl
    {
        //UserControl overrides dispose to clean up the component list.
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region component definitions
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new global::System.Windows.Forms.DataGridViewCellStyle();
            this._tlp = new global::System.Windows.Forms.TableLayoutPanel();
            this._lblTitle = new global::System.Windows.Forms.Label();
            this._ctx = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this._dgv = new HexSimGUIUtils.VtabDataGridVew();
            this._tlp.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            this.SuspendLayout();
            //
            // _tlp
            //
            this._tlp.ColumnCount = 1;
            this._tlp.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Controls.Add(this._dgv, 0, 1);
            this._tlp.Controls.Add(this._lblTitle, 0, 0);
            this._tlp.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new global::System.Drawing.Point(0, 0);
            this._tlp.Margin = new global::System.Windows.Forms.Padding(0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 2;
            this._tlp.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.Size = new global::System.Drawing.Size(250, 250);
            this._tlp.TabIndex = 1;
            //
            // _lblTitle
            //
            this._lblTitle.AutoSize = true;
            this._lblTitle.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this._lblTitle.Location = new global::System.Drawing.Point(0, 0);
            this._lblTitle.Margin = new global::System.Windows.Forms.Padding(0);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Padding = new global::System.Windows.Forms.Padding(3);
            this._lblTitle.Size = new global::System.Drawing.Size(250, 19);
            this._lblTitle.TabIndex = 1;
            this._lblTitle.Text = "Category Data";
            this._lblTitle.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this._lblTitle.Click += new global::System.EventHandler(this._lblTitle_Click);
            //
            // _ctx
            //
            this._ctx.Name = "_ctx";
            this._ctx.Size = new global::System.Drawing.Size(61, 4);
            this._ctx.Opening += new global::System.ComponentModel.CancelEventHandler(this._ctx_Opening);
            //
            // _dgv
            //
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeRows = false;
            this._dgv.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgv.ContextMenuStrip = this._ctx;
            this._dgv.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this._dgv.Location = new global::System.Drawing.Point(0, 19);
            this._dgv.Margin = new global::System.Windows.Forms.Padding(0);
            this._dgv.MoveByRowFirst = true;
            this._dgv.Name = "_dgv";
            dataGridViewCellStyle5.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = global::System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle5.ForeColor = global::System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = global::System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = global::System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
            this._dgv.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this._dgv.RowHeadersVisible = false;
            this._dgv.SelectionMode = global::System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgv.ShowEditingIcon = false;
            this._dgv.Size = new global::System.Drawing.Size(250, 231);
            this._dgv.TabIndex = 0;
            this._dgv.CellValidated += new global::System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
            // Mono raises CellValidated before the typed value is committed; CellEndEdit comes after.
            this._dgv.CellEndEdit += new global::System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
            this._dgv.CellParsing += new global::System.Windows.Forms.DataGridViewCellParsingEventHandler(this._dgv_CellParsing);
            this._dgv.RowsAdded += new global::System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
            //
            // CategoriesCtrl
            //
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tlp);
            this.Name = "CategoriesCtrl";
            this.Size = new global::System.Drawing.Size(250, 250);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            this.ResumeLayout(false);

        }

        //Required by the Windows Form Designer
        private IContainer components;

        //  Working variables
        private VtabDataGridVew      _dgv;
        private TableLayoutPanel     _tlp;
        private Label                _lblTitle;
        private ContextMenuStrip     _ctx;

        #endregion
    }  //   end class
}   //   end namespace
