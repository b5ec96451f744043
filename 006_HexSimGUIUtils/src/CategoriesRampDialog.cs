/*
 * Shows the first and last selected categories in read-only, colour-matched boxes and collects an
 * integer start value and step. Callers fill the boxes with SetFirstCategory and SetLastCategory,
 * optionally preset the start, show the dialog modally, then read InitialValue and IncrementValue.
 * The OK and Cancel buttons set DialogResult, which closes a form shown with ShowDialog.
 */
using System.Windows.Forms;
using System;
using System.Drawing;

namespace HexSimGUIUtils
{
    public partial class CategoriesRampDialog : Form
    {
        public int InitialValue { get { return _nbxInitial.Number; } }
        public int IncrementValue { get { return _nbxIncrement.Number; } }

        public CategoriesRampDialog()
        {
            InitializeComponent();
            _nbxInitial.Number = 0;
            // The step defaults to 1, replacing the designer's 0.
            _nbxIncrement.Number = 1;
        }

        public void SetFirstCategory(string text, Color backColor, Color foreColor)
        {
            SetCategory(_tbxFirst, text, backColor, foreColor);
        }

        public void SetLastCategory(string text, Color backColor, Color foreColor)
        {
            SetCategory(_tbxLast, text, backColor, foreColor);
        }

        public void SetIntialValue(int val)
        {
            _nbxInitial.Number = val;
        }

        /// <summary>
        /// Copies the text and both colours onto the given read-only box.
        /// </summary>
        private void SetCategory(TextBox tbx, string text, Color backColor, Color foreColor)
        {
            tbx.Text = text;
            tbx.BackColor = backColor;
            tbx.ForeColor = foreColor;
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The designed size becomes the minimum, and the height is capped at the height at
            // load time. The dialog can then only be widened, up to the full virtual-screen width.
            MinimumSize = this.Size;
            int oldHeight = Height;
            int screenWidth = SystemInformation.VirtualScreen.Width;
            MaximumSize = new Size(screenWidth, oldHeight);
            base.OnLoad(e);
        }
    }
}
