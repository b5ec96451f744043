/*
 * Shows a progress bar that can be updated and closed from any thread: SetValue posts itself to
 * the UI thread without waiting, while CloseDialog blocks until the close has run there.
 */
using System.Windows.Forms;

namespace HexSimGUIUtils {
    public partial class ProgressDialog : Form {

        private delegate void SetValueCallback(uint max, uint value);

        /// <summary>
        /// A disposed dialog is ignored. On the UI thread the maximum is set first and the value is
        /// clamped to it, so max 100 with value 130 shows 100.
        /// </summary>
        public void SetValue(uint max, uint value) {
            if (IsDisposed) return;

            if (InvokeRequired) {
                SetValueCallback d = new SetValueCallback(SetValue);
                BeginInvoke(d,max, value);
            } else {
                _progressBar.Maximum = (int)max;
                if (value > max) value = max;
                Value = value;
            }
        }

        /// <summary>
        /// Write-only; Update repaints at once, so progress shows even while the UI thread is busy.
        /// </summary>
        public uint Value {
            set {
                _progressBar.Value = (int)value;
                _progressBar.Update();
            }
        }

        public ProgressDialog() {
            InitializeComponent();
        }

        public ProgressDialog(string title, int minValue, int maxValue)
            : this() {
            Text = title;
            _progressBar.Minimum = minValue;
            _progressBar.Maximum = maxValue;
        }

        private delegate void CloseDialogCallback();

        public void CloseDialog() {
            if (InvokeRequired) {
                CloseDialogCallback d = new CloseDialogCallback(CloseDialog);
                Invoke(d);
            } else {
                Close();
            }
        }
    }
}
