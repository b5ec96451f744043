/*
 * Owner-draws the items of a combo box so that the item last committed as the selection keeps its
 * own text color inside the open list, separate from the item under the cursor. The constructor
 * switches to fixed owner drawing and creates two brushes, and the color setters replace them.
 * OnSelectedIndexChanged records the chosen index, and OnDrawItem picks a brush for each item by
 * comparing it with that index. Dispose releases both brushes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace HexSimGUIUtils
{
    /// <summary>
    /// Provides a combo box with drop down items based on ones with a selection
    /// </summary>
    public class DropDownBaseSelectorCtrl : ComboBox
    {
        #region Private Members
        private System.Drawing.SolidBrush _defaultBrush;
        private System.Drawing.SolidBrush _selectionBrush;
        /// <summary>
        /// Starts at -1, so no item uses the selection brush until the selection first changes.
        /// </summary>
        int _curIndex;  // this is the selected index

        #endregion
        #region Properties
        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                // The old brush is released before it is replaced, so a color change leaves only
                // one live brush for this role.
                _defaultBrush.Dispose();
                _defaultBrush = new SolidBrush(value);
            }
        }

        /// <summary>
        /// the color of the selected drop down choice.
        /// </summary>
        public System.Drawing.Color SelectionForeColor
        {
            get
            {
                return _selectionBrush.Color;
            }
            set
            {
                _selectionBrush.Dispose();
                _selectionBrush = new SolidBrush(value);
                base.ForeColor = value;
            }
        }
        #endregion
        public DropDownBaseSelectorCtrl():base()
        {
            _defaultBrush = new SolidBrush(ForeColor);
            _selectionBrush = new SolidBrush(ForeColor);
            _curIndex = -1;
            
            // Set the DrawMode to force drawing
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        #region Controlled Method Updates
        /// <summary>
        /// Both brushes belong to this control and are released only when disposing is true, not on
        /// finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(_defaultBrush!=null)
                {
                    _defaultBrush.Dispose();
                }

                if(_selectionBrush!=null)
                {
                    _selectionBrush.Dispose();
                }
            }
            
            base.Dispose(disposing);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Recorded here so that OnDrawItem can compare each drawn item against the committed
            // selection.
            _curIndex = this.SelectedIndex;
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (this.Enabled)
            {
                e.DrawBackground();
            }

            if (e.Index > -1)
            {
                bool isChosen = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
                bool isSelection = e.Index == _curIndex;
                // Disabled gray comes first, then the highlight text color for the item under the
                // cursor or keyboard, then the selection brush. For example, with SelectedIndex 2
                // while the cursor is on item 4, item 4 gets HighlightText and item 2 gets the
                // selection brush.
                System.Drawing.Brush brush = _defaultBrush;
                if(!this.Enabled)
                {
                    brush = SystemBrushes.GrayText;
                }
                else if (isChosen)
                {
                    brush = SystemBrushes.HighlightText;
                }
                else if (isSelection)
                {
                    brush = _selectionBrush;
                }

                // if no named property to filter by
                object item = (this.DisplayMember ?? "") == "" ? this.Items[e.Index] : this.FilterItemOnProperty(Items[e.Index], this.DisplayMember);

                // With a null or empty DisplayMember the item itself is shown; otherwise the value
                // of the named property is read and its text is drawn.
                string text = item.ToString();

                // Draw the current item text
                e.Graphics.DrawString(text, e.Font, brush, (RectangleF)e.Bounds);
            }

            if(this.Enabled)
            {
                e.DrawFocusRectangle();
            }

            base.OnDrawItem(e);
        }
        #endregion
    }
}
