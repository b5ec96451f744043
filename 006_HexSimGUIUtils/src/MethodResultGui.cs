/*
 * Turns a MethodResult into a Windows Forms MessageBox icon so a dialog can show how severe the
 * result is.
 */
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUIUtils {
    public class MethodResultGui {

        /// <summary>
        /// 返回result的级别的对应的弹窗样式
        /// </summary>
        public static MessageBoxIcon GetLevelIcon(MethodResult mres) {
            // Information is the fallback, kept for any level other than Warning or Error.
            MessageBoxIcon icon = MessageBoxIcon.Information;
            // A missing result is shown as an error.
            if (mres == null) {
                icon = MessageBoxIcon.Error;
            } else {
                switch (mres.Level) {
                    case MethodResult.FailLevel.Warning: {
                            icon = MessageBoxIcon.Warning;
                            break;
                        }
                    case MethodResult.FailLevel.Error: {
                            icon = MessageBoxIcon.Error;
                            break;
                        }
                }
            }
            return icon;
        }

    }
}
