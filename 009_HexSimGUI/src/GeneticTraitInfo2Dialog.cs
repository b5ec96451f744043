/*
 * Modal dialog that edits a GeneticTraitInfo2 through an embedded GeneticTraitInfoCtrl2.
 * SetDataSource must run before OK is clicked: it keeps a clone of the incoming trait as a
 * snapshot and hands the caller's own object to the control, which edits it in place. On OK the
 * snapshot is compared with the edited object, and a changed result needs the user's confirmation
 * before the dialog returns OK.
 */
using System;
using System.Windows.Forms;

using HexSimDomain;

namespace HexSimGUI
{
    public class GeneticTraitInfo2Dialog : Form, IindivTraitDialog
    {
        PopParameters _pop;
        /// <summary>
        /// Clone taken in SetDataSource; the baseline that _btnOK_Click compares the edited trait
        /// against.
        /// </summary>
        GeneticTraitInfo2 _origInfo;
        /// <summary>
        /// The caller's own trait object, which the embedded control edits directly.
        /// </summary>
        GeneticTraitInfo2 _workInfo;
        
        public GeneticTraitInfo2Dialog()
        {
            InitializeComponent();
            // Pins the designer-set size as the smallest the sizable window may shrink to.
            this.MinimumSize = this.Size;
        }

        public void SetDataSource(TraitInfo info, HexSimDomain.PopParameters pop)
        {
            GeneticTraitInfo2 gi = info as GeneticTraitInfo2;
            if (gi != null)
            {
                _pop = pop;
                this.Text = AttributeUtils.GetDescription(info) + " Trait Data";
                // The clone is taken before the control receives gi, so the snapshot holds the
                // values as they were on entry.
                _origInfo = (GeneticTraitInfo2)info.Clone();
                _workInfo = gi;
                _traitInfoCtrl.SetDataSource(gi, pop);
            }
            else
            {
                // Reached for null or for any TraitInfo that is not a GeneticTraitInfo2.
                string s = "GeneticTraitInfo2Dialog ctor got non-GeneticTraitInfo2 arg";
                throw new HexSimException(s);
            }
        }

        void _btnOK_Click(object sender, EventArgs e)
        {
            string s;
            // _origInfo stays null until SetDataSource runs, so OK relies on that call having been
            // made.
            TraitInfo.TraitValueDifference d = _origInfo.GetTraitValueDifference(_workInfo);
            // Only a changed result asks the user to confirm. Any other difference value closes
            // the dialog straight away.
            if (d == TraitInfo.TraitValueDifference.changed)
            {
                s = "Changes made to this Trait's Data will clear\n" +
                    "the current trait and combination settings\n" +
                    "Of any HexSim Event or Population data\n" +
                    "that references this Trait.";

                System.Windows.Forms.DialogResult r = MessageBox.Show(s, "Confirm Changes", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                // Anything but OK on the confirmation leaves DialogResult unset, so the dialog
                // stays open for more edits.
                if (r != System.Windows.Forms.DialogResult.OK)
                    return;
            }
            // Setting DialogResult on a modal form closes it and becomes ShowDialog's return
            // value.
            this.DialogResult = DialogResult.OK;
        }

        void _btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Gives the trait control focus before the form is first shown.
            _traitInfoCtrl.Select();
            base.OnLoad(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            // ValidateChildren raises validation on the child controls each time the form is
            // entered.
            this.ValidateChildren();
            base.OnEnter(e);
        }

        /// <summary>
        /// Explicit interface implementation, so callers holding an IindivTraitDialog can show it
        /// modally.
        /// </summary>
        System.Windows.Forms.DialogResult IindivTraitDialog.ShowDialog()
        {
            return base.ShowDialog();
        }

        #region Designer code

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneticTraitInfo2Dialog));
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._traitInfoCtrl = new HexSimGUI.GeneticTraitInfoCtrl2();
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 2;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlp.Controls.Add(this._btnCancel, 1, 1);
            this._tlp.Controls.Add(this._btnOK, 0, 1);
            this._tlp.Controls.Add(this._traitInfoCtrl, 0, 0);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 2;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(392, 474);
            this._tlp.TabIndex = 0;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.Location = new System.Drawing.Point(314, 448);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnOK.Location = new System.Drawing.Point(3, 448);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _traitInfoCtrl
            // 
            this._tlp.SetColumnSpan(this._traitInfoCtrl, 2);
            this._traitInfoCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._traitInfoCtrl.Location = new System.Drawing.Point(3, 3);
            this._traitInfoCtrl.Name = "_traitInfoCtrl";
            this._traitInfoCtrl.Size = new System.Drawing.Size(386, 439);
            this._traitInfoCtrl.TabIndex = 7;
            // 
            // GeneticTraitInfo2Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 474);
            this.Controls.Add(this._tlp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GeneticTraitInfo2Dialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "GeneticTraitInfo2Dialog";
            this._tlp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private GeneticTraitInfoCtrl2 _traitInfoCtrl;

        #endregion
    }
}
