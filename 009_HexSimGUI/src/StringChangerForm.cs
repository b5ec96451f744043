/*
 * A modal dialog asks for a replacement string. Every edit of the new text box reruns
 * CheckNewText, which calls the ValidNewText delegate or falls back to a non-blank check. It
 * enables OK only while the result converts to true and otherwise shows the result's text in dark
 * red. OnLoad runs the same check once, so OK starts in the right state. OK and Cancel close the
 * dialog through their DialogResult, and the caller then reads NewText.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    /// <summary>
    /// Asks for a new name or value. The old text is shown read-only above the new text box, and
    /// OK stays disabled until ValidNewText accepts the new text.
    /// </summary>
    public class StringChangerForm : Form
    {
        private Label _lblOld;
        private TextBox _tbxOld;
        private Label _lblNew;
        private TextBox _tbxNew;
        private Label _lblMessage;
        private Button _btnOK;
        private Button _btnCancel;

        public delegate MethodResult NewTextValidator(string newText);

        /// <summary>
        /// With no validator, any text that is not blank is accepted.
        /// </summary>
        public NewTextValidator ValidNewText;

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public string OldText
        {
            get { return _tbxOld.Text; }
            set { _tbxOld.Text = value; }
        }

        public bool OldTextVisible
        {
            get { return _tbxOld.Visible; }
            set { _tbxOld.Visible = value; _lblOld.Visible = value; }
        }

        public string NewText
        {
            get { return _tbxNew.Text; }
        }

        public StringChangerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// TextChanged is already wired here, so this assignment runs CheckNewText before any
        /// validator can be assigned; the check in OnLoad repeats it with the caller's validator.
        /// </summary>
        public StringChangerForm(string initialText) : this()
        {
            _tbxNew.Text = initialText;
        }

        private void InitializeComponent()
        {
            this._lblOld = new Label();
            this._tbxOld = new TextBox();
            this._lblNew = new Label();
            this._tbxNew = new TextBox();
            this._lblMessage = new Label();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this.SuspendLayout();
            // 
            // _lblOld
            // 
            this._lblOld.AutoSize = true;
            this._lblOld.Location = new Point(8, 12);
            this._lblOld.Name = "_lblOld";
            this._lblOld.Text = "Old";
            // 
            // _tbxOld
            // 
            this._tbxOld.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._tbxOld.Location = new Point(48, 9);
            this._tbxOld.Name = "_tbxOld";
            this._tbxOld.ReadOnly = true;
            this._tbxOld.Size = new Size(268, 20);
            this._tbxOld.TabStop = false;
            // 
            // _lblNew
            // 
            this._lblNew.AutoSize = true;
            this._lblNew.Location = new Point(8, 40);
            this._lblNew.Name = "_lblNew";
            this._lblNew.Text = "New";
            // 
            // _tbxNew
            // 
            this._tbxNew.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._tbxNew.Location = new Point(48, 37);
            this._tbxNew.Name = "_tbxNew";
            this._tbxNew.Size = new Size(268, 20);
            this._tbxNew.TabIndex = 0;
            this._tbxNew.TextChanged += new EventHandler(this._tbxNew_TextChanged);
            // 
            // _lblMessage
            // 
            this._lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._lblMessage.ForeColor = Color.DarkRed;
            this._lblMessage.Location = new Point(8, 62);
            this._lblMessage.Name = "_lblMessage";
            this._lblMessage.Size = new Size(308, 30);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Location = new Point(160, 96);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new Size(75, 23);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new Point(241, 96);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            // 
            // StringChangerForm
            // 
            this.AcceptButton = this._btnOK;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new Size(324, 127);
            this.Controls.Add(this._lblOld);
            this.Controls.Add(this._tbxOld);
            this.Controls.Add(this._lblNew);
            this.Controls.Add(this._tbxNew);
            this.Controls.Add(this._lblMessage);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StringChangerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Change Text";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs the validator on the current new text and shows its message.
        /// </summary>
        private MethodResult CheckNewText()
        {
            string newText = _tbxNew.Text;
            // Example: with no validator, a text of two spaces trims to "", so the result is
            // false, OK is disabled and the label shows the result's text.
            MethodResult result = (ValidNewText != null)
                ? ValidNewText(newText)
                : new MethodResult(newText.Trim() != "", "", "Text may not be blank.");
            _btnOK.Enabled = result;
            _lblMessage.Text = result ? "" : result.Text;
            return result;
        }

        private void _tbxNew_TextChanged(object sender, EventArgs e)
        {
            CheckNewText();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            CheckNewText();
            _tbxNew.SelectAll();
            _tbxNew.Focus();
        }
    }
}
