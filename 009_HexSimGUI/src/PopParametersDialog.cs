/*
 * Shows one population's parameters in a resizable tool window with a Close button. The owner
 * creates it with the population. On Load the inner control is bound to that population and the
 * title is set. UpdateState later re-reads both after the population or scenario changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Modeless window hosting a PopParametersCtrl for one population. PopParametersMgrCtrl keeps
    /// at most one per population.
    /// </summary>
    public class PopParametersDialog : Form
    {
        private PopParametersCtrl _ppCtrl;
        private Panel _pnlButtons;
        private Button _btnClose;
        /// <summary>
        /// Set only in the constructor, and used by the owner to find the open window of a given
        /// population object.
        /// </summary>
        private PopParameters _pop;

        public PopParameters Population
        {
            get { return _pop; }
        }

        public PopParametersDialog(PopParameters pop)
        {
            _pop = pop;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._ppCtrl = new PopParametersCtrl();
            this._pnlButtons = new Panel();
            this._btnClose = new Button();
            this._pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ppCtrl
            // 
            this._ppCtrl.Dock = DockStyle.Fill;
            this._ppCtrl.Name = "_ppCtrl";
            this._ppCtrl.TabIndex = 0;
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Controls.Add(this._btnClose);
            this._pnlButtons.Dock = DockStyle.Bottom;
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new Size(420, 29);
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnClose.Location = new Point(342, 3);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new Size(75, 23);
            this._btnClose.TabIndex = 1;
            this._btnClose.Text = "Close";
            this._btnClose.Click += new EventHandler(this._btnClose_Click);
            // 
            // PopParametersDialog
            // 
            this.ClientSize = new Size(this._ppCtrl.Width, this._ppCtrl.Height + this._pnlButtons.Height);
            this.Controls.Add(this._ppCtrl);
            this.Controls.Add(this._pnlButtons);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MinimumSize = this.Size;
            this.Name = "PopParametersDialog";
            this.ShowInTaskbar = false;
            this.Text = "Population Parameters";
            this._pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The title names the scenario and the population, as event dialogs do.
        /// </summary>
        public void RefreshDialogTitle()
        {
            Text = String.Format("{0} | {1}", _pop.TheScenario.DisplayName, _pop.QualifiedName);
        }

        public void UpdateState()
        {
            _ppCtrl.UpdateState();
            RefreshDialogTitle();
        }

        private void _btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Binding happens here, before the base call raises Load to other handlers, so the
            // control holds data by the time they run.
            _ppCtrl.SetDataSource(_pop);
            RefreshDialogTitle();
            base.OnLoad(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // A pending edit is written before focus moves to another window.
            ValidateChildren();
            base.OnDeactivate(e);
        }
    }
}
