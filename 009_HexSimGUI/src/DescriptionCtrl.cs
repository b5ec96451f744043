/*
 * Binds one PopParameters to a multiline box and copies the box text into its Description when the
 * box validates. SetDataSource shows the description, or a blank box when passed null.
 */
using System;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// The population's free-text description. The text is written back when the box loses
    /// focus, as in the event editors' Description tabs.
    /// </summary>
    public class DescriptionCtrl : UserControl
    {
        private TextBox _tbxDescribe;
        private PopParameters _curPop;

        public DescriptionCtrl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._tbxDescribe = new TextBox();
            this.SuspendLayout();
            // 
            // _tbxDescribe
            // 
            this._tbxDescribe.Dock = DockStyle.Fill;
            this._tbxDescribe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbxDescribe.Multiline = true;
            this._tbxDescribe.Name = "_tbxDescribe";
            this._tbxDescribe.ScrollBars = ScrollBars.Vertical;
            this._tbxDescribe.TabIndex = 0;
            this._tbxDescribe.Validated += new EventHandler(this._tbxDescribe_Validated);
            // 
            // DescriptionCtrl
            // 
            this.Controls.Add(this._tbxDescribe);
            this.Name = "DescriptionCtrl";
            this.Size = new System.Drawing.Size(412, 434);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void SetDataSource(PopParameters pop)
        {
            _curPop = pop;
            _tbxDescribe.Text = (_curPop != null) ? _curPop.Description : "";
        }

        private void _tbxDescribe_Validated(object sender, EventArgs e)
        {
            // While no population is bound, edits stay only in the box.
            if (_curPop != null)
                _curPop.Description = _tbxDescribe.Text;
        }
    }
}
