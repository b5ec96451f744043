using System.Drawing;
using System.Text;
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace HexSimGUIUtils
{
   /// <summary>
   /// Delegating of when button on tab item is clicked
   /// </summary>
   public class TabButtonEventArgs : EventArgs
   {
      private int _tabPageIndex;

      /// <summary>
      /// Get index of tab button
      /// </summary>
      public int TabPageIndex
      {
         get { return _tabPageIndex; }
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="tabPageIndex">tab button index</param>
      public TabButtonEventArgs(int tabPageIndex)           
      {
         _tabPageIndex = tabPageIndex;
      }
   }

   /// <summary>
   /// A tab control with font autosizing and a clickable button on each tab item
   /// </summary>
   public class TabControlPlus : TabControl
   {      
      /// <summary>
      /// Measuring this text gives tabs a usable width before any page is added.
      /// </summary>
      private const string MIN_ITEM_TEXT = "ABCDEFG"; // starting minimum text by which to size the tab items
      private Size _curTextSize;
      private int _maxTextWidth;
      private int _boxWidth; // this is the width of tab button
      private int _tabMargin;
      Dictionary<TabPage, bool> _showBox;

      /// <summary>
      /// Event signature for tab button click
      /// </summary>
      public delegate void TabButtonClickedEventHandler(object sender, TabButtonEventArgs e);
      /// <summary>
      /// Event for when tab button clicked
      /// </summary>
      public event TabButtonClickedEventHandler TabButtonClicked;

      /// <summary>
      /// Invoker
      /// </summary>
      /// <param name="e">Arguments indicating which tab page was clicked</param>
      protected void OnTabButtonClicked(TabButtonEventArgs e)
      {
         if (TabButtonClicked != null)
            TabButtonClicked(this, e);
      }
      
      /// <summary>
      /// Get and set the tab items size. Width will be changed to size
      /// of text within button plus padding on each side
      /// </summary>
      public new Size ItemSize
      {
         get { return base.ItemSize; }
         set 
         {
            // The close box is square, with a side equal to the text height.
            _boxWidth = value.Height;
            // Example: a 60x15 text size with margin 3 gives 60+15+6 = 81 wide and 15+6 = 21 high.
            // Every set adds the box and margins to the value passed in, so callers pass a text
            // size, never the current ItemSize.
            base.ItemSize = new Size(value.Width + _boxWidth + _tabMargin*2, value.Height + _tabMargin*2); // padding on each side for the box plus the delimiter box 
         }
      }

      /// <summary>
      /// Constructor
      /// </summary>
      public TabControlPlus()
      {
         _showBox = new Dictionary<TabPage, bool>();
         _tabMargin = 3; // pad around text that goes inside tab page buttons
         // OwnerDrawFixed is needed for OnDrawItem to run. Fixed size mode gives every tab the
         // same width, which is the widest measured text.
         DrawMode = TabDrawMode.OwnerDrawFixed;
         SizeMode = TabSizeMode.Fixed; // note there is a bug with tabcontrol where trying to reduce size throws exception on svisible tab pages
         _curTextSize = TextRenderer.MeasureText(MIN_ITEM_TEXT, Font);
         _maxTextWidth = _curTextSize.Width;
         // The ItemSize setter reads _tabMargin and _boxWidth, so the margin must be set before
         // this call.
         ItemSize = _curTextSize; // do this after we set stuff up
         HotTrack = true; // do this last, or we get an exception
      }

      /// <summary>
      /// Replace text within a tab button
      /// </summary>
      /// <param name="tabPage">Tab page whose button to replace text in</param>
      /// <param name="text">New text for the button</param>
      public void SetTabText(TabPage tabPage, string text)
      {
         if (this.TabPages.Contains(tabPage))
         {
            tabPage.Text = text;
            // The new text may be wider or narrower than the old, so the shared tab width is
            // recomputed.
            UpdateItemTextWidth(null);
         }
      }

      /// <summary>
      /// Replace text within a tab button
      /// </summary>
      /// <param name="tabIndex">Index of tab in TabPages</param>
      /// <param name="text">New text for the button</param>
      public void SetTabText(int tabIndex, string text)
      {
         if (tabIndex >= 0 && tabIndex < TabPages.Count)
         {
            TabPages[tabIndex].Text = text;
            UpdateItemTextWidth(null);
         }
      }

      /// <summary>
      /// Omit the tab button from this tabPage from the tabContol
      /// </summary>
      /// <param name="tabPage"></param>
      public void HideTabButton(TabPage tabPage)
      {
         // Pages not in TabPages are ignored.
         if (this.TabPages.Contains(tabPage))
         {
            if (_showBox.ContainsKey(tabPage))
            {
               _showBox[tabPage] = false;
            }
            else
            {
               _showBox.Add(tabPage, false);
            }
         }
      }

      /// <summary>
      /// Omit the tab button from this tabPage from the tabContol
      /// </summary>
      /// <param name="tabIndex">Index of tab in TabPages</param>
      public void HideTabButton(int tabIndex)
      {
         if (tabIndex >= 0 && tabIndex < TabPages.Count)
         {
            HideTabButton(TabPages[tabIndex]);
         }
      }

      /// <summary>
      /// When removing or changing text within tabPage we force a recalcuation of max text length
      /// unless it is the max text tab page that we are about to remove
      /// </summary>
      /// <param name="skipPage">max text tab page we are removing</param>
      private void UpdateItemTextWidth(TabPage skipPage)
      {
         // If no page is counted, the width stays -1 and is passed to ItemSize as it is.
         int maxWidth = -1; // we always want a max
         foreach (TabPage page in this.TabPages)
         {
            // A "W" on each side adds room around the text; the capacity covers the text plus the
            // two pads.
            StringBuilder sizeTest = new StringBuilder("W", page.Text.Length + 3);
            sizeTest.Append(page.Text);
            sizeTest.Append("W");

            Size testSize = TextRenderer.MeasureText(sizeTest.ToString(), Font);
            // The page being removed is left out in case it is still enumerated here.
            if (page != skipPage)
            {
               if (maxWidth < testSize.Width)
               {
                  maxWidth = testSize.Width;
               }
            }
         }
         _curTextSize.Width = maxWidth;
         ItemSize = _curTextSize;
      }

      /// <summary>
      /// Magic to determine if the tab button is at the mouse click point
      /// </summary>
      /// <param name="tabIndex">Index to tab button</param>
      /// <param name="pt">Point of mouse</param>
      /// <returns></returns>
      private bool InTabButton(int tabIndex, Point pt)
      {
         bool retVal = false;
         if (tabIndex < TabPages.Count)
         {
         Rectangle rTab = GetTabRect(tabIndex);
         Rectangle r = rTab;
         r.Inflate(-_tabMargin, -_tabMargin); // handle padding
            Rectangle r2 = new Rectangle(0, 0, _boxWidth, _boxWidth);
            // The box is right-aligned in the padded tab rectangle and vertically centred. This
            // geometry must match OnDrawItem, or clicks will miss the drawn box.
            r2.X = r.Right - r2.Width;
            r2.Y = r.Top + (r.Height - r2.Height) / 2;
            retVal = r2.Contains(pt);
         }
         return retVal;
      }
      
      #region Overrides, handlers, base class internals
      /// <summary>
      /// This custom draws the tab button, because we want to put a delimiter with text
      /// </summary>
      /// <see cref="TabControl.OnDrawItem"/>      
      protected override void OnDrawItem(DrawItemEventArgs e)
      {
         
         System.Drawing.Rectangle rTab = GetTabRect(e.Index);
         Brush bubTextColor, bubColor;
         Pen bubPen;

         // handle hottrack sizer, Note even if we don't draw it, still need to create it for hit test
         Rectangle rHot = new Rectangle();
         if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
         {
            rHot = rTab;
            rHot.Height = 2;
            bubTextColor = Brushes.Black;
            bubColor = Brushes.Silver;
            bubPen = new Pen(Color.DarkBlue, 2.0f);
         }
        
         if ((e.State & DrawItemState.HotLight) == DrawItemState.HotLight)
         {
            rHot = rTab;
            rHot.Height = 2;
            bubTextColor = Brushes.DarkBlue;
            bubColor = Brushes.LightGray;
            bubPen = new Pen(Color.DarkBlue, 2.0f);
         } 
         else
         {
            bubTextColor = Brushes.DarkBlue;
            bubColor = Brushes.LightGray;            
            bubPen = new Pen(Color.DarkBlue, 2.0f);
         }

         // An orange 2 px strip marks the top edge of a selected or hot-tracked tab.
         if (rHot.Width > 0) e.Graphics.FillRectangle(Brushes.DarkOrange, rHot);

         // now draw tab button text with delimiter box
         Rectangle r = rTab;
         r.Inflate(-_tabMargin, -_tabMargin); // handle padding
         
         Rectangle r2 = new Rectangle(0,0, _boxWidth, _boxWidth);
         r2.X = r.Right - r2.Width;
         r2.Y = r.Top + (r.Height - r2.Height) / 2;

         string s = TabPages[e.Index].Text;
         Rectangle r1 = r;
         // The text area is narrowed so the text is not drawn under the box; the ellipsis trimming
         // shortens text that does not fit.
         if (_showBox[TabPages[e.Index]]) 
            r1.Width -= r2.Width; 

         StringFormat sf = new StringFormat();
         sf.Alignment = StringAlignment.Center;
         sf.LineAlignment = StringAlignment.Center;
         sf.Trimming = StringTrimming.EllipsisCharacter;
         e.Graphics.DrawString(s, e.Font, bubTextColor, r1, sf);

         if (_showBox[TabPages[e.Index]])
         {
            e.Graphics.FillRectangle(bubColor, r2);                     
            // The 2 px inset keeps the two diagonals of the X inside the filled square.
            r2.Inflate(-2, -2);
            e.Graphics.DrawLine(bubPen, r2.Left, r2.Top, r2.Right, r2.Bottom);
            e.Graphics.DrawLine(bubPen, r2.Left, r2.Bottom, r2.Right, r2.Top);
         }

         // cleanup
         sf.Dispose();         
         bubPen.Dispose();
      }
     
      /// <see cref="Control.OnMouseDown"/>
      protected override void OnMouseDown(MouseEventArgs e)
      {
         bool hit = false;
         for (int i = 0; i < TabPages.Count; i++)
         {
            // Only tabs whose box is shown are hit-tested.
            if (_showBox[TabPages[i]])
            {
               hit = InTabButton(i, new System.Drawing.Point(e.X, e.Y));
               if (hit)
               {                  
                  OnTabButtonClicked(new TabButtonEventArgs(i)); // tell user
                  break;
               }
            }
         }         
         // A click on a box is not passed to the base class, so it raises TabButtonClicked without
         // also selecting that tab.
         if (!hit) base.OnMouseDown(e); // allow processing of clicking on tab label, as well
      }

      /// <see cref="Control.OnControlAdded"/>
      protected override void OnControlAdded(ControlEventArgs e)
      {
         base.OnControlAdded(e);
         TabPage tabPage = e.Control as TabPage;
         if (tabPage != null)
         {
            // Re-adding a page shows its box again, even if it was hidden before.
            if (!_showBox.ContainsKey(tabPage))
            {
               _showBox.Add((TabPage)e.Control, true);
            }
            else
            {
               _showBox[tabPage] = true;
            }
            UpdateItemTextWidth(null);
         }
      }

      /// <see cref="Control.OnControlRemoved"/>
      protected override void OnControlRemoved(ControlEventArgs e)
      {
         base.OnControlRemoved(e);
         TabPage tabPage = e.Control as TabPage;
         if (tabPage != null)
         {
            UpdateItemTextWidth(tabPage);
            if (_showBox.ContainsKey(tabPage))
            {
               // Removing the entry keeps the dictionary from holding pages that are no longer in
               // the control.
               _showBox.Remove(tabPage);
            }
         }
      }
      
      #endregion
   }
}
