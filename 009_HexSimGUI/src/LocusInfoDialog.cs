/*
 * Hosts a LocusInfoFlatCtrl above OK and Cancel buttons in a resizable tool window. SetDataSource
 * passes the locus and population straight to that control. The buttons only set DialogResult,
 * which ends a modal ShowDialog call. The dialog itself copies nothing back to the caller.
 */
using System;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Modal editor of one genetic locus. The locus given to SetDataSource is edited in place, so
    /// callers pass a copy and store it back on OK.
    /// </summary>
    public class LocusInfoDialog : Form
    {
        private TableLayoutPanel _tlp;
        private LocusInfoFlatCtrl _locusCtrl;
        private Button _btnOK;
        private Button _btnCancel;

        public LocusInfoDialog()
        {
            InitializeComponent();
            // The designed size is the smallest the layout fits.
            MinimumSize = this.Size;
        }

        private void InitializeComponent()
        {
            this._tlp = new TableLayoutPanel();
            this._locusCtrl = new LocusInfoFlatCtrl();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 2;
            this._tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._tlp.Controls.Add(this._locusCtrl, 0, 0);
            this._tlp.Controls.Add(this._btnOK, 0, 1);
            this._tlp.Controls.Add(this._btnCancel, 1, 1);
            this._tlp.Dock = DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 2;
            this._tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.Size = new System.Drawing.Size(396, 375);
            this._tlp.TabIndex = 0;
            // 
            // _locusCtrl
            // 
            this._tlp.SetColumnSpan(this._locusCtrl, 2);
            this._locusCtrl.Dock = DockStyle.Fill;
            this._locusCtrl.Name = "_locusCtrl";
            this._locusCtrl.TabIndex = 0;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new EventHandler(this._btnCancel_Click);
            // 
            // LocusInfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 375);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "LocusInfoDialog";
            this.ShowInTaskbar = false;
            this.Text = "Locus Data";
            this._tlp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public void SetDataSource(LocusInfo info, PopParameters pop)
        {
            _locusCtrl.SetDataSource(info, pop);
        }

        void _btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it, and the caller reads
            // this value as the result.
            this.DialogResult = DialogResult.OK;
        }

        void _btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void OnEnter(EventArgs e)
        {
            // This forces the validation to update even when the user clicks OK.
            this.ValidateChildren();
            base.OnEnter(e);
        }
    }
}
