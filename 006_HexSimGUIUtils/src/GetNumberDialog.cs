/*
 * Prompts for a single number. The text box input is parsed and constrained when the box is
 * validated, and the accepted value is shown again in fixed-point form with no decimals when
 * IntegerOnly is set and Decimals places otherwise. OnLoad resets the value to 0, or to 1 when
 * zero is not allowed, so the constraint properties must be set before the form is shown. OK
 * parses the text again and sets the dialog result, and the caller then reads Number or
 * NumberAsText.
 */
using System;
using System.Windows.Forms;

namespace HexSimGUIUtils {
    public partial class GetNumberDialog : Form {
        /// <summary>
        /// The last accepted value; rejected input falls back to it.
        /// </summary>
        private double _number;
        private bool   _allowZero = true;
        private int    _decimals = 4;
        private bool   _integerOnly;
        private bool   _postiveOnly;

        public bool IntegerOnly {
            get { return _integerOnly; }
            set { _integerOnly = value; }
        }

        public bool PostiveOnly {
            get { return _postiveOnly; }
            set { _postiveOnly = value; }
        }

        public bool AllowZero {
            get { return _allowZero; }
            set { _allowZero = value; }
        }

        public int Decimals {
            get { return _decimals; }
            set { _decimals = value; }
        }

        public string TextAbove {
            get { return _lblTextAbove.Text; }
            set { _lblTextAbove.Text = value; }
        }

        public string TextPrompt {
            get { return _lblNumber.Text; }
            set { _lblNumber.Text = value; }
        }

        public string TextBelow {
            get { return _lblTextBelow.Text; }
            set { _lblTextBelow.Text = value; }
        }

        public double Number {
            get { return _number; }
        }

        public string NumberAsText
        {
            get { return GetNumberAsText(); }
        }

        public GetNumberDialog() {
            InitializeComponent();
            MinimumSize = Size;
        }

        /// <summary>
        /// For example, 3.14159 with Decimals 4 gives "3.1416"; with IntegerOnly set it gives "3".
        /// </summary>
        private string GetNumberAsText()
        {
            int dec = IntegerOnly ? 0 : Decimals;
            return _number.ToString("F" + dec);
        }

        /// <summary>
        /// Text that fails to parse keeps the old value. The value is floored before the zero
        /// check, so 0.7 with IntegerOnly set and AllowZero cleared becomes 0 and is rejected;
        /// flooring also turns -2.5 into -3. Either way, the box is rewritten in normalized form.
        /// </summary>
        private void _txbNumber_Validated(object sender, EventArgs e) {
            double val;

            bool valParsed = Double.TryParse(_txbNumber.Text, out val);
            if (valParsed) {
                if (IntegerOnly) {
                    val = Math.Floor(val);
                }
                if (PostiveOnly && val < 0) {
                    val = _number;
                }
                if (!AllowZero && val == 0) {
                    val = _number;
                }
                _number = val;
            }
            _txbNumber.Text = GetNumberAsText();
        }

        /// <summary>
        /// The text read here is normally the normalized text that Validated wrote when focus left
        /// the box.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e){
            _number = double.Parse(_txbNumber.Text);
            DialogResult = DialogResult.OK;
        }

        private void _btnCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Runs on each load, so a reused dialog starts over from the default instead of the
            // previous answer.
            _number = _allowZero ? 0 : 1;
            _txbNumber.Text = GetNumberAsText();
        }
    }
}
