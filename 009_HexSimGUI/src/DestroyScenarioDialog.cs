/*
 * A fixed dialog that asks which data of one scenario to delete. The caller shows it and, after an
 * OK result, reads RemoveScenario and RemoveResults, which are the two check boxes' states.
 * Scenario files start ticked and results start unticked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HexSimGUI
{
    /// <summary>
    /// Asks what to delete for one scenario: its scenario files, its results, or both.
    /// </summary>
    public class DestroyScenarioDialog : Form
    {
        private Label _lblPrompt;
        private CheckBox _ckbScenario;
        private CheckBox _ckbResults;
        private Button _btnOK;
        private Button _btnCancel;

        public bool RemoveScenario
        {
            get { return _ckbScenario.Checked; }
        }

        public bool RemoveResults
        {
            get { return _ckbResults.Checked; }
        }

        public DestroyScenarioDialog(string scenarioName)
        {
            InitializeComponent();
            _lblPrompt.Text = string.Format("Delete data of scenario \"{0}\":", scenarioName);
        }

        private void InitializeComponent()
        {
            this._lblPrompt = new Label();
            this._ckbScenario = new CheckBox();
            this._ckbResults = new CheckBox();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this.SuspendLayout();
            // 
            // _lblPrompt
            // 
            this._lblPrompt.Location = new Point(8, 8);
            this._lblPrompt.Name = "_lblPrompt";
            this._lblPrompt.Size = new Size(300, 20);
            // 
            // _ckbScenario
            // 
            this._ckbScenario.AutoSize = true;
            this._ckbScenario.Checked = true;
            this._ckbScenario.Location = new Point(16, 32);
            this._ckbScenario.Name = "_ckbScenario";
            this._ckbScenario.TabIndex = 0;
            this._ckbScenario.Text = "Scenario files";
            this._ckbScenario.CheckedChanged += new EventHandler(this._ckb_CheckedChanged);
            // 
            // _ckbResults
            // 
            this._ckbResults.AutoSize = true;
            this._ckbResults.Location = new Point(16, 56);
            this._ckbResults.Name = "_ckbResults";
            this._ckbResults.TabIndex = 1;
            this._ckbResults.Text = "Simulation results";
            this._ckbResults.CheckedChanged += new EventHandler(this._ckb_CheckedChanged);
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Location = new Point(152, 88);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new Size(75, 23);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "Delete";
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new Point(233, 88);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "Cancel";
            // 
            // DestroyScenarioDialog
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new Size(316, 119);
            this.Controls.Add(this._lblPrompt);
            this.Controls.Add(this._ckbScenario);
            this.Controls.Add(this._ckbResults);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DestroyScenarioDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Delete Scenario";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Delete is offered only while something is ticked.
        /// </summary>
        private void _ckb_CheckedChanged(object sender, EventArgs e)
        {
            // Both check boxes share this handler. Unticking both disables Delete, and ticking
            // either one enables it again.
            _btnOK.Enabled = _ckbScenario.Checked || _ckbResults.Checked;
        }
    }
}
