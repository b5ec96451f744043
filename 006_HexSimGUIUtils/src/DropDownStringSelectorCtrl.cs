/*
 * A string selector in which the empty string is shown as placeholder text. InitSelectionItems
 * loads the list, optionally with the placeholder first. SetSelection selects the matching item,
 * or appends it if allowed. GetSelectionText maps the shown text back. ToComboText and
 * FromComboText convert through the same _emptyStringText, so placeholder items already added keep
 * the old text if EmptyStringText changes later.
 */
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;

namespace HexSimGUIUtils
{
    public class DropDownStringSelectorCtrl : DropDownBaseSelectorCtrl
    {
        static string DEFAULT_EMPTY_STRING = ">>> None Selected <<<";

        string _emptyStringText = DEFAULT_EMPTY_STRING;
        [Description("The text displayed in the selector list for an empty string.")]
        public string EmptyStringText
        {
            get { return _emptyStringText; }
            set { _emptyStringText = value; }
        }

        public void InitSelectionItems( IEnumerable<string> selectionItems )
        {
            InitSelectionItems( selectionItems, false );
        }

        public void InitSelectionItems( IEnumerable<string> selectionItems, bool allowEmpty )
        {
            BeginUpdate();

            Items.Clear();
            if ( allowEmpty ) { Items.Add( ToComboText( "" ) ); }

            foreach( string selectionText in selectionItems )
            {
                Items.Add( selectionText );
            }

            EndUpdate();
        }

        public void SetSelection( string selectionText, bool allowInsert )
        {
            if ( selectionText == null ) { selectionText = ""; }
            // Null and "" both become the placeholder text, so they select the empty entry.
            string comboText = ToComboText( selectionText );
            if ( comboText == null ) { comboText = ""; }

            int selectIndex = -1;
            for ( int i = 0; i < Items.Count; i++ )
            {
                // There is no break, so with duplicate items the last match is selected.
                if ( (string)Items[i] == comboText ) { selectIndex = i; }
            }

            if ( selectIndex > -1 ) { SelectedIndex = selectIndex; return; }

            // get here if the selectionText isn't in the current item list

            if ( allowInsert ) { SelectedIndex = Items.Add( comboText ); }
        }

        public string GetSelectionText()
        {
            // With no selection, the placeholder is returned, and FromComboText turns it into "",
            // the same as choosing the empty entry.
            string text = ToComboText( "" );

            int lsi = SelectedIndex;
            if ( lsi > -1 ) { text = Items[lsi].ToString(); }

            return FromComboText( text );
        }

        private string ToComboText( string s )
        {
            return ( s == "" ) ? _emptyStringText : s;
        }

        private string FromComboText( string s )
        {
            return ( s == _emptyStringText ) ? "" : s;
        }
    }
}
