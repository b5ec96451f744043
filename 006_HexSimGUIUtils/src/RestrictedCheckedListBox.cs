using System;
using System.Text;
using System.Windows.Forms;

namespace HexSimGUIUtils
{
    /// <summary>
    /// This is more of a functionality class than a UI class.
    /// It builds on a .Net Framework widget called CheckedListBox,
    /// which is a list box with a checkbox beside each list item.
    /// This extension class models its functionality based on 
    /// the (Win32?) file browser dialog, in which a multi-selection
    /// of items can be made by dragging with mouse or some key-modifie button
    /// down, which selects (highlights) the desired item; then, 
    /// clicking on any one individual item's checkbox (or the keypress space)
    /// will change the state of that particular checkbox and all other
    /// selected (highlighted) items.
    /// </summary>
    public class RestrictedCheckedListBox : CheckedListBox
    {
        // because we can call the update from either the mouseup or the mouseclick,
        // we need to ignore the second call
        private bool _ignoreCheck = false;

        public string CheckedStateAsString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0} has {1} items:", Name, Items.Count);
            for ( int i = 0; i < Items.Count; i++ )
            {
                bool isChecked = GetItemChecked( i );
                sb.AppendFormat( "\n[{0}] {1}",
                                 isChecked ? "X" : " ",
                                 Items[i].ToString() );
            }

            return sb.ToString();
        }

        #region Enforcing multi-select checkbox updates from .net framework methods

        /// <summary>
        /// Raising the selection-changed event after a space press lets the selection logic copy
        /// the new check state to the other highlighted items.
        /// </summary>
        protected override void OnKeyUp( KeyEventArgs e )
        {
            base.OnKeyUp( e );

            // we should only get here from a space-bar key press on a checkable item
            if ( e.KeyCode == Keys.Space )
            {
                // when the check state was changed on a selected item,
                // it changes all the other selected items to the same state
                OnSelectedIndexChanged( new EventArgs() );
            }
        }

        /// <summary>
        /// While the block is set, the new value is forced to the current one, so the click does
        /// not toggle the check.
        /// </summary>
        protected override void OnItemCheck( ItemCheckEventArgs ice )
        {
            if ( _ignoreCheck ) { ice.NewValue = ice.CurrentValue; }
            base.OnItemCheck( ice );
        }

        /// <summary>
        /// The block is set when the button goes down, before the list box handles the press.
        /// </summary>
        protected override void WndProc( ref Message m )
        {
            const int WM_LBUTTONDOWN = 0x0201;
            if ( m.Msg == WM_LBUTTONDOWN )
            {
                int x = (short)( m.LParam.ToInt64() & 0xFFFF );
                _ignoreCheck = ( x > SystemInformation.MenuCheckSize.Width );
            }
            base.WndProc( ref m );
        }

        /// <summary>
        /// A click to the right of the check box width only highlights the item and does not toggle
        /// its check.
        /// </summary>
        protected override void OnMouseClick( MouseEventArgs e )
        {
            // this prevents us from getting here from anywhere on the list item except the actual check box
            _ignoreCheck = ( e.X > SystemInformation.MenuCheckSize.Width );
            base.OnMouseClick( e );
        }

        /// <summary>
        /// The block is cleared here, so it lasts only for a single click.
        /// </summary>
        protected override void OnMouseUp( MouseEventArgs e )
        {
            _ignoreCheck = false; // once the mouseup has come and gone, drop the block
            base.OnMouseUp( e );
        }

        #endregion Enforcing multi-select checkbox updates from .net framework methods

    }
}
