/*
 * Hosts one trait editor, picked by the trait's runtime type, in a two-row table with OK and
 * Cancel below it. SetDataSource must be called before the dialog is shown. It sets the caption
 * from the trait's description, then creates the editor and places it in the form. Only after that
 * does it pass the trait and population to the editor. OK and Cancel only set DialogResult, which
 * closes the modal form with that result.
 */
using System;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Modal editor of one accumulated, probabilistic or genetic trait. A genetic trait is edited
    /// by a GeneticTraitInfoCtrl, the others by a TraitInfoCtrl. The trait given to SetDataSource
    /// is edited in place, so callers pass a copy and store it back on OK.
    /// </summary>
    public class TraitInfoDialog : Form, IindivTraitDialog
    {
        private TableLayoutPanel _tlp;
        private Button _btnOK;
        private Button _btnCancel;
        private Control _traitInfoCtrl;

        public TraitInfoDialog()
        {
            InitializeComponent();
            // The designed size becomes the floor, so the form can grow but never shrink below its
            // layout.
            MinimumSize = this.Size;
        }

        private void InitializeComponent()
        {
            this._tlp = new TableLayoutPanel();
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
            this._tlp.Controls.Add(this._btnOK, 0, 1);
            this._tlp.Controls.Add(this._btnCancel, 1, 1);
            this._tlp.Dock = DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 2;
            this._tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new RowStyle());
            this._tlp.Size = new System.Drawing.Size(392, 334);
            this._tlp.TabIndex = 0;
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
            // TraitInfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 334);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "TraitInfoDialog";
            this.ShowInTaskbar = false;
            this.Text = "Trait Data";
            this._tlp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public void SetDataSource(TraitInfo info, PopParameters pop)
        {
            this.Text = AttributeUtils.GetDescription(info) + " Trait Data";
            // The editor is placed in the dialog before it gets the trait, so that its grid is
            // bound within the form.
            GeneticTraitInfoCtrl gtiCtrl = null;
            TraitInfoCtrl tiCtrl = null;
            if (info is GeneticTraitInfo)
                _traitInfoCtrl = gtiCtrl = new GeneticTraitInfoCtrl();
            else
                _traitInfoCtrl = tiCtrl = new TraitInfoCtrl();
            _traitInfoCtrl.Name = "_traitInfoCtrl";
            _traitInfoCtrl.Dock = DockStyle.Fill;
            _traitInfoCtrl.TabIndex = 0;
            _tlp.Controls.Add(_traitInfoCtrl, 0, 0);
            // Spanning both columns puts the editor above both buttons, and the 100% first row
            // gives it all height the button row does not take.
            _tlp.SetColumnSpan(_traitInfoCtrl, 2);
            // Exactly one of the two typed references was set above, so the trait reaches the
            // editor that was created, with the downcast only on the genetic path.
            if (gtiCtrl != null)
                gtiCtrl.SetDataSource((GeneticTraitInfo)info, pop);
            else
                tiCtrl.SetDataSource(info, pop);
        }

        void _btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        void _btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The editor exists only once SetDataSource has run; selecting it gives the editor
            // first focus when the form opens.
            if (_traitInfoCtrl != null)
                _traitInfoCtrl.Select();
            base.OnLoad(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            // This forces the validation to update even when the user clicks OK.
            this.ValidateChildren();
            base.OnEnter(e);
        }
    }
}
