using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HexSimGUI
{
  partial class GeneticTraitInfoCtrl2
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

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._tlp = new System.Windows.Forms.TableLayoutPanel();
      this._tbxName = new System.Windows.Forms.TextBox();
      this._lblName = new System.Windows.Forms.Label();
      this._spl = new System.Windows.Forms.SplitContainer();
      this._tlpTraits = new System.Windows.Forms.TableLayoutPanel();
      this._lblTraitValues = new System.Windows.Forms.Label();
      this._dgv = new System.Windows.Forms.DataGridView();
      this._ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._ctxAdd = new System.Windows.Forms.ToolStripMenuItem();
      this._ctxDelete = new System.Windows.Forms.ToolStripMenuItem();
      this._gtlaCtrl = new HexSimGUI.GeneticTraitInfo2LociAndAllelesCtrl();
      this._vtt = new HexSimGUI.ValidationToolTip(this.components);
      this._ctxSep1 = new ToolStripSeparator();
      this._ctxImport = new ToolStripMenuItem();
      this._ctxExport = new ToolStripMenuItem();
      this._tlp.SuspendLayout();
      this._spl.Panel1.SuspendLayout();
      this._spl.Panel2.SuspendLayout();
      this._spl.SuspendLayout();
      this._tlpTraits.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
      this._ctxMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // _tlp
      // 
      this._tlp.ColumnCount = 2;
      this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlp.Controls.Add(this._tbxName, 1, 0);
      this._tlp.Controls.Add(this._lblName, 0, 0);
      this._tlp.Controls.Add(this._spl, 0, 2);
      this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tlp.Location = new System.Drawing.Point(0, 0);
      this._tlp.Name = "_tlp";
      this._tlp.RowCount = 3;
      this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
      this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlp.Size = new System.Drawing.Size(390, 490);
      this._tlp.TabIndex = 2;
      // 
      // _tbxName
      // 
      this._tbxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._tbxName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this._tbxName.Location = new System.Drawing.Point(44, 3);
      this._tbxName.Name = "_tbxName";
      this._tbxName.Size = new System.Drawing.Size(343, 20);
      this._tbxName.TabIndex = 0;
      this._tbxName.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._tbxName.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      this._tbxName.Validating += new System.ComponentModel.CancelEventHandler(this._tbxName_Validating);
      this._tbxName.Validated += new System.EventHandler(this._tbxName_Validated);
      // 
      // _lblName
      // 
      this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblName.AutoSize = true;
      this._lblName.Location = new System.Drawing.Point(3, 6);
      this._lblName.Name = "_lblName";
      this._lblName.Size = new System.Drawing.Size(35, 13);
      this._lblName.TabIndex = 8;
      this._lblName.Text = COL_NAME_NAME;
      this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _spl
      // 
      this._tlp.SetColumnSpan(this._spl, 2);
      this._spl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._spl.Location = new System.Drawing.Point(3, 37);
      this._spl.Name = "_spl";
      this._spl.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // _spl.Panel1
      // 
      this._spl.Panel1.Controls.Add(this._gtlaCtrl);
      // 
      // _spl.Panel2
      // 
      this._spl.Panel2.Controls.Add(this._tlpTraits);
      this._spl.Size = new System.Drawing.Size(384, 450);
      this._spl.SplitterDistance = 263;
      this._spl.SplitterWidth = 12;
      this._spl.TabIndex = 12;
      // 
      // _tlpTraits
      // 
      this._tlpTraits.ColumnCount = 1;
      this._tlpTraits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpTraits.Controls.Add(this._lblTraitValues, 0, 0);
      this._tlpTraits.Controls.Add(this._dgv, 0, 1);
      this._tlpTraits.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tlpTraits.Location = new System.Drawing.Point(0, 0);
      this._tlpTraits.Margin = new System.Windows.Forms.Padding(0);
      this._tlpTraits.Name = "_tlpTraits";
      this._tlpTraits.RowCount = 2;
      this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tlpTraits.Size = new System.Drawing.Size(384, 175);
      this._tlpTraits.TabIndex = 0;
      // 
      // _lblTraitValues
      // 
      this._lblTraitValues.AutoSize = true;
      this._lblTraitValues.Location = new System.Drawing.Point(3, 0);
      this._lblTraitValues.Name = "_lblTraitValues";
      this._lblTraitValues.Size = new System.Drawing.Size(63, 13);
      this._lblTraitValues.TabIndex = 10;
      this._lblTraitValues.Text = "Trait Values";
      this._lblTraitValues.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
      this._lblTraitValues.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
      // 
      // _dgv
      // 
      this._dgv.AllowUserToAddRows = false;
      this._dgv.AllowUserToDeleteRows = false;
      this._dgv.AllowUserToResizeRows = false;
      this._dgv.BackgroundColor = System.Drawing.SystemColors.Window;
      this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this._dgv.Dock = System.Windows.Forms.DockStyle.Fill;
      this._dgv.Location = new System.Drawing.Point(0, 13);
      this._dgv.Margin = new System.Windows.Forms.Padding(0);
      this._dgv.Name = "_dgv";
      this._dgv.RowHeadersVisible = false;
      this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      this._dgv.Size = new System.Drawing.Size(384, 162);
      this._dgv.TabIndex = 0;
      this._dgv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgv_CellMouseDown);
      this._dgv.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this._dgv_CellPainting);
      this._dgv.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this._dgv_CellParsing);
      this._dgv.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgv_CellValidated);
      this._dgv.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._dgv_CellValidating);
      this._dgv.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._dgv_DataError);
      this._dgv.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgv_RowsAdded);
      // 
      // _ctxMenu
      // 
      this._ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ctxAdd,
            this._ctxDelete,
            this._ctxSep1,
            this._ctxImport,
            this._ctxExport});
      this._ctxMenu.Name = "_ctxMenu";
      this._ctxMenu.Size = new System.Drawing.Size(153, 120);
      this._ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this._ctxMenu_Opening);
      // 
      // _ctxAdd
      // 
      this._ctxAdd.Name = "_ctxAdd";
      this._ctxAdd.Size = new System.Drawing.Size(152, 22);
      this._ctxAdd.Text = "Add";
      this._ctxAdd.Click += new System.EventHandler(this._ctxAdd_Click);
      // 
      // _ctxDelete
      // 
      this._ctxDelete.Name = "_ctxDelete";
      this._ctxDelete.Size = new System.Drawing.Size(152, 22);
      this._ctxDelete.Text = "Delete";
      this._ctxDelete.Click += new System.EventHandler(this._ctxDelete_Click);
      // 
      // _gtlaCtrl
      // 
      this._gtlaCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._gtlaCtrl.Location = new System.Drawing.Point(0, 0);
      this._gtlaCtrl.Name = "_gtlaCtrl";
      this._gtlaCtrl.Size = new System.Drawing.Size(384, 263);
      this._gtlaCtrl.TabIndex = 0;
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
      // _ctxSep1
      // 
      this._ctxSep1.Name = "_ctxSep1";
      this._ctxSep1.Size = new System.Drawing.Size(149, 6);
      // 
      // _ctxImport
      // 
      this._ctxImport.Name = "_ctxImport";
      this._ctxImport.Size = new System.Drawing.Size(152, 22);
      this._ctxImport.Text = "Import";
      this._ctxImport.Click += new System.EventHandler(this._ctxImport_Click);
      // 
      // _ctxExport
      // 
      this._ctxExport.Name = "_ctxExport";
      this._ctxExport.Size = new System.Drawing.Size(152, 22);
      this._ctxExport.Text = "Export";
      this._ctxExport.Click += new System.EventHandler(this._ctxExport_Click);
      // 
      // GeneticTraitInfoCtrl2
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this._tlp);
      this.Name = "GeneticTraitInfoCtrl2";
      this.Size = new System.Drawing.Size(390, 490);
      this._tlp.ResumeLayout(false);
      this._tlp.PerformLayout();
      this._spl.Panel1.ResumeLayout(false);
      this._spl.Panel2.ResumeLayout(false);
      this._spl.ResumeLayout(false);
      this._tlpTraits.ResumeLayout(false);
      this._tlpTraits.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
      this._ctxMenu.ResumeLayout(false);
      this.ResumeLayout(false);

    }



    #endregion

    private System.Windows.Forms.TableLayoutPanel _tlp;
    private System.Windows.Forms.TextBox _tbxName;
    private System.Windows.Forms.Label _lblName;
    private HexSimGUI.ValidationToolTip _vtt;
    private System.Windows.Forms.ContextMenuStrip _ctxMenu;
    private System.Windows.Forms.ToolStripMenuItem _ctxAdd;
    private System.Windows.Forms.ToolStripMenuItem _ctxDelete;
    private HexSimGUI.GeneticTraitInfo2LociAndAllelesCtrl _gtlaCtrl;
    private System.Windows.Forms.SplitContainer _spl;
    private System.Windows.Forms.TableLayoutPanel _tlpTraits;
    private System.Windows.Forms.Label _lblTraitValues;
    private System.Windows.Forms.DataGridView _dgv;
    private System.Windows.Forms.ToolStripSeparator _ctxSep1;
    private System.Windows.Forms.ToolStripMenuItem _ctxImport;
    private System.Windows.Forms.ToolStripMenuItem _ctxExport;

  }
}
