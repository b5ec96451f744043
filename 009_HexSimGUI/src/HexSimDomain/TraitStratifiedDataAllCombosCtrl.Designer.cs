using System;
namespace HexSimDomain
{
    public partial class TraitStratifiedDataAllCombosCtrl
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
            if (disposing && (components != null)) {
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
            this._splMain = new System.Windows.Forms.SplitContainer();
            this._tlpTraits = new System.Windows.Forms.TableLayoutPanel();
            this._lblTraits = new System.Windows.Forms.Label();
            this._dgvTraits = new System.Windows.Forms.DataGridView();
            this._tlpCombos = new System.Windows.Forms.TableLayoutPanel();
            this._lblCombos = new System.Windows.Forms.Label();
            this._dgvCombos = new System.Windows.Forms.DataGridView();
            this._vtt = new HexSimGUI.ValidationToolTip(this.components);
            this._splMain.Panel1.SuspendLayout();
            this._splMain.Panel2.SuspendLayout();
            this._splMain.SuspendLayout();
            this._tlpTraits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvTraits)).BeginInit();
            this._tlpCombos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvCombos)).BeginInit();
            this.SuspendLayout();
            // 
            // _splMain
            // 
            this._splMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splMain.Location = new System.Drawing.Point(0, 0);
            this._splMain.Margin = new System.Windows.Forms.Padding(0);
            this._splMain.Name = "_splMain";
            // 
            // _splMain.Panel1
            // 
            this._splMain.Panel1.Controls.Add(this._tlpTraits);
            // 
            // _splMain.Panel2
            // 
            this._splMain.Panel2.Controls.Add(this._tlpCombos);
            this._splMain.Size = new System.Drawing.Size(360, 280);
            this._splMain.SplitterDistance = 144;
            this._splMain.SplitterWidth = 8;
            this._splMain.TabIndex = 1;
            // 
            // _tlpTraits
            // 
            this._tlpTraits.ColumnCount = 1;
            this._tlpTraits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.Controls.Add(this._lblTraits, 0, 0);
            this._tlpTraits.Controls.Add(this._dgvTraits, 0, 1);
            this._tlpTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpTraits.Location = new System.Drawing.Point(0, 0);
            this._tlpTraits.Margin = new System.Windows.Forms.Padding(0);
            this._tlpTraits.Name = "_tlpTraits";
            this._tlpTraits.RowCount = 2;
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpTraits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpTraits.Size = new System.Drawing.Size(144, 280);
            this._tlpTraits.TabIndex = 0;
            // 
            // _lblTraits
            // 
            this._lblTraits.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTraits.AutoSize = true;
            this._lblTraits.Location = new System.Drawing.Point(3, 3);
            this._lblTraits.Margin = new System.Windows.Forms.Padding(3);
            this._lblTraits.Name = "_lblTraits";
            this._lblTraits.Size = new System.Drawing.Size(33, 13);
            this._lblTraits.TabIndex = 0;
            this._lblTraits.Text = "Traits";
            this._lblTraits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblTraits.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblTraits.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _dgvTraits
            // 
            this._dgvTraits.AllowUserToAddRows = false;
            this._dgvTraits.AllowUserToDeleteRows = false;
            this._dgvTraits.AllowUserToResizeColumns = false;
            this._dgvTraits.AllowUserToResizeRows = false;
            this._dgvTraits.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this._dgvTraits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            this._dgvTraits.ColumnHeadersVisible = false;
            this._dgvTraits.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvTraits.Location = new System.Drawing.Point(0, 19);
            this._dgvTraits.Margin = new System.Windows.Forms.Padding(0);
            this._dgvTraits.Name = "_dgvTraits";
            this._dgvTraits.ReadOnly = true;
            this._dgvTraits.RowHeadersVisible = false;
            this._dgvTraits.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            this._dgvTraits.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvTraits.Size = new System.Drawing.Size(144, 261);
            this._dgvTraits.TabIndex = 1;
            this._dgvTraits.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._dgvTraits.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._dgvTraits.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgvTraits_CellContentClick);
            // 
            // _tlpCombos
            // 
            this._tlpCombos.ColumnCount = 1;
            this._tlpCombos.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpCombos.Controls.Add(this._lblCombos, 0, 0);
            this._tlpCombos.Controls.Add(this._dgvCombos, 0, 1);
            this._tlpCombos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlpCombos.Location = new System.Drawing.Point(0, 0);
            this._tlpCombos.Margin = new System.Windows.Forms.Padding(0);
            this._tlpCombos.Name = "_tlpCombos";
            this._tlpCombos.RowCount = 2;
            this._tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpCombos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpCombos.Size = new System.Drawing.Size(208, 280);
            this._tlpCombos.TabIndex = 0;
            // 
            // _lblCombos
            // 
            this._lblCombos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCombos.AutoSize = true;
            this._lblCombos.Location = new System.Drawing.Point(3, 3);
            this._lblCombos.Margin = new System.Windows.Forms.Padding(3);
            this._lblCombos.Name = "_lblCombos";
            this._lblCombos.Size = new System.Drawing.Size(70, 13);
            this._lblCombos.TabIndex = 0;
            this._lblCombos.Text = "Combinations";
            this._lblCombos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblCombos.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._lblCombos.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            // 
            // _dgvCombos
            // 
            this._dgvCombos.AllowUserToAddRows = false;
            this._dgvCombos.AllowUserToDeleteRows = false;
            this._dgvCombos.AllowUserToResizeColumns = false;
            this._dgvCombos.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgvCombos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._dgvCombos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dgvCombos.DefaultCellStyle = dataGridViewCellStyle2;
            this._dgvCombos.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dgvCombos.Location = new System.Drawing.Point(0, 19);
            this._dgvCombos.Margin = new System.Windows.Forms.Padding(0);
            this._dgvCombos.Name = "_dgvCombos";
            this._dgvCombos.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgvCombos.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._dgvCombos.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this._dgvCombos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dgvCombos.Size = new System.Drawing.Size(208, 261);
            this._dgvCombos.TabIndex = 1;
            this._dgvCombos.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._dgvCombos_CellValidated);
            this._dgvCombos.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dgvCombos_CellMouseDown);
            this._dgvCombos.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._dgvCombos_RowsAdded);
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
            // TraitStratifiedDataAllCombosCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._splMain);
            this.Name = "TraitStratifiedDataAllCombosCtrl";
            this.Size = new System.Drawing.Size(360, 280);
            this._splMain.Panel1.ResumeLayout(false);
            this._splMain.Panel2.ResumeLayout(false);
            this._splMain.ResumeLayout(false);
            this._tlpTraits.ResumeLayout(false);
            this._tlpTraits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvTraits)).EndInit();
            this._tlpCombos.ResumeLayout(false);
            this._tlpCombos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvCombos)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Variables
        #region GUI Global Constants
        private const string COL_USE_TRAIT = "_colUseTrait";
        private const string COL_USE_TRAIT_TEXT = "Use";
        private const string COL_TRAIT_NAME = "_colTraitName";
        private const string COL_TRAIT_NAME_TEXT = "Trait Name";
        #endregion

        private System.Windows.Forms.SplitContainer _splMain;
        private System.Windows.Forms.TableLayoutPanel _tlpTraits;
        private System.Windows.Forms.Label _lblTraits;
        private System.Windows.Forms.DataGridView _dgvTraits;
        private System.Windows.Forms.TableLayoutPanel _tlpCombos;
        private System.Windows.Forms.Label _lblCombos;
        private System.Windows.Forms.DataGridView _dgvCombos;
        private HexSimGUI.ValidationToolTip _vtt;
        private TraitStratifiedFloatData _tsData;
        private UInt32 _curIndex;

        private System.Windows.Forms.DataGridViewColumn _colRowCombo;
        private System.Collections.Generic.Dictionary<Int32, string> _colHeaderText;
        #endregion
    }
}
