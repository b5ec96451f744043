/*
 * Shows a control's validation state. An invalid MethodResult colours the control's text red and
 * shows the result's Text as an error tooltip. A valid one restores the system text colour and
 * sets an empty tooltip. Both constructors apply the same icon, title and delays.
 */
using System.Windows.Forms;
using System.Drawing;

using HexSimGUIUtils;
using HexSimDomain;

namespace HexSimGUI
{
    public class ValidationToolTip : ToolTip
    {
        public ValidationToolTip(System.ComponentModel.IContainer container) : base(container) { SetToDefaultConfiguration(); }
        public ValidationToolTip() { SetToDefaultConfiguration(); }

        public void SetValidation(Control ctrl, MethodResult isValid)
        {
            // MethodResult is used directly as a condition, so true means valid.
            ctrl.ForeColor = isValid ? SystemColors.ControlText : Color.Red;
            string toolTip = isValid ? "" : isValid.Text;
            this.SetToolTip(ctrl, toolTip);
        }

        public void SetValidation(DropDownBaseSelectorCtrl ctrl, MethodResult isValid)
        {
            Color c = isValid ? SystemColors.ControlText : Color.Red;
            ctrl.SelectionForeColor = c;
            // ForeColor changes only in DrawMode.Normal; owner-draw modes get only
            // SelectionForeColor.
            if (ctrl.DrawMode == DrawMode.Normal) ctrl.ForeColor = c;

            string toolTip = isValid ? "" : isValid.Text;
            this.SetToolTip(ctrl, toolTip);
        }

        void SetToDefaultConfiguration()
        {
            this.ToolTipIcon = ToolTipIcon.Error;
            this.ToolTipTitle = "Invalid Data";

            this.AutomaticDelay = 200;
            this.AutoPopDelay = 2000;
            this.InitialDelay = 200;
            this.ReshowDelay = 40;

            return;
        }
    }
}
