using System.Drawing;
using System.Windows.Forms;

namespace HexSimViewer
{
    /// <summary>
    /// Asks for the replicate and time step to jump to in playback.
    /// </summary>
    internal class RepStepSelectorDialog : Form
    {
        private Label _lblReplicate;
        private Label _lblStep;
        private NumericUpDown _nudReplicate;
        private NumericUpDown _nudStep;
        private Button _btnOK;
        private Button _btnCancel;

        public uint Replicate
        {
            get { return (uint)_nudReplicate.Value; }
            set { _nudReplicate.Value = value; }
        }

        public uint Step
        {
            get { return (uint)_nudStep.Value; }
            set { _nudStep.Value = value; }
        }

        public RepStepSelectorDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._lblReplicate = new Label();
            this._lblStep = new Label();
            this._nudReplicate = new NumericUpDown();
            this._nudStep = new NumericUpDown();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this.SuspendLayout();
            //
            // _lblReplicate
            //
            this._lblReplicate.AutoSize = true;
            this._lblReplicate.Location = new Point(12, 16);
            this._lblReplicate.Text = "Replicate:";
            //
            // _nudReplicate
            //
            this._nudReplicate.Location = new Point(90, 12);
            this._nudReplicate.Size = new Size(100, 20);
            this._nudReplicate.Minimum = 1;
            this._nudReplicate.Maximum = uint.MaxValue;
            //
            // _lblStep
            //
            this._lblStep.AutoSize = true;
            this._lblStep.Location = new Point(12, 46);
            this._lblStep.Text = "Time Step:";
            //
            // _nudStep
            //
            this._nudStep.Location = new Point(90, 42);
            this._nudStep.Size = new Size(100, 20);
            this._nudStep.Minimum = 0;
            this._nudStep.Maximum = uint.MaxValue;
            //
            // _btnOK
            //
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Location = new Point(34, 78);
            this._btnOK.Size = new Size(75, 23);
            this._btnOK.Text = "OK";
            //
            // _btnCancel
            //
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new Point(115, 78);
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.Text = "Cancel";
            //
            // RepStepSelectorDialog
            //
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new Size(204, 113);
            this.Controls.Add(this._lblReplicate);
            this.Controls.Add(this._nudReplicate);
            this.Controls.Add(this._lblStep);
            this.Controls.Add(this._nudStep);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Jump To Step";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
