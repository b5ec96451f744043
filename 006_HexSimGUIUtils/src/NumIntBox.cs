using System;
using System.Windows.Forms;

namespace HexSimGUIUtils
{
   /// <summary>
   /// Text box designed to enter a single number
   /// </summary>
   public class NumIntBox : TextBox
   {
      private int _intVal;

      /// <summary>
      /// Get/set number in the box, as integer
      /// </summary>
      public int Number
      {
         get { return _intVal; }
         set { _intVal = value; SetTextToNumber(_intVal); }
      }

      /// <summary>
      /// Constructor
      /// </summary>
      public NumIntBox()
      {
         _intVal = 0;
      }

      #region Overrides, handlers
      /// <see cref="Control.OnLeave"/>
      protected override void OnLeave(EventArgs e)
      {
         try
         {
            // int.Parse throws on empty, non-numeric or out-of-range text; the catch then leaves
            // _intVal unchanged, so the box reverts to the last valid number.
            int num = int.Parse(Text);
            _intVal = num;
         }
         catch // likely that the number is improperly formatted
         { }

         // Rewriting the text also normalizes accepted input to the integer's own formatting, e.g.
         // "+007" becomes "7".
         SetTextToNumber(_intVal); // even on ok state, override  with how we would format it
         base.OnLeave(e);
      }
      #endregion

      /// <summary>
      /// Write formatted number to the textbox
      /// </summary>
      /// <param name="value"></param>
      private void SetTextToNumber(double value) 
      {
         Text = value.ToString();
      }
   }
}
