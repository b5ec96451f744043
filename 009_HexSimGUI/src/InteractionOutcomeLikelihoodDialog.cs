/*
 * Asks for a likelihood in percent: the caller sets OutcomeLikelihood before showing the dialog
 * and reads it back after OK. OK tests the value on a fresh InteractionOutcome, so no real outcome
 * is touched. If the test fails, it shows the message and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUIUtils;

namespace HexSimGUI
{
    /// <summary>
    /// Asks for the likelihood of one interaction outcome, in percent. OK is refused while the
    /// value is outside [0,100].
    /// </summary>
    public class InteractionOutcomeLikelihoodDialog : Form
    {
        private Label _lblLikelihood;
        private NumDoubleBox _nbxLikelihood;
        private Button _btnOK;
        private Button _btnCancel;

        public InteractionOutcomeLikelihoodDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the number box directly, so the value read is whatever the box last
        /// parsed.
        /// </summary>
        public double OutcomeLikelihood
        {
            get { return _nbxLikelihood.Number; }
            set { _nbxLikelihood.Number = value; }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Moving the focus lets the number box parse text typed just before Enter.
            _btnOK.Focus();
            // The outcome's own rule decides which likelihoods are valid.
            InteractionOutcome check = new InteractionOutcome();
            check.OutcomeLikelihood = OutcomeLikelihood;
            MethodResult result = check.ValidOutcomeLikelihood();
            if (!result)
            {
                MessageBox.Show(this, result.Text, "Outcome Likelihood", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this._lblLikelihood = new Label();
            this._nbxLikelihood = new NumDoubleBox();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this.SuspendLayout();
            // 
            // _lblLikelihood
            // 
            this._lblLikelihood.AutoSize = true;
            this._lblLikelihood.Location = new Point(8, 12);
            this._lblLikelihood.Name = "_lblLikelihood";
            this._lblLikelihood.Text = "Outcome Likelihood (%)";
            // 
            // _nbxLikelihood
            // 
            this._nbxLikelihood.Location = new Point(150, 9);
            this._nbxLikelihood.Name = "_nbxLikelihood";
            this._nbxLikelihood.Size = new Size(80, 20);
            this._nbxLikelihood.TabIndex = 0;
            // 
            // _btnOK
            // 
            this._btnOK.Location = new Point(74, 44);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new Size(75, 23);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new Point(155, 44);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            // 
            // InteractionOutcomeLikelihoodDialog
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new Size(240, 76);
            this.Controls.Add(this._lblLikelihood);
            this.Controls.Add(this._nbxLikelihood);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InteractionOutcomeLikelihoodDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Outcome Likelihood";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
