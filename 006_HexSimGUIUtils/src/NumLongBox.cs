/*
 * Holds an Int64 shown as text. Setting Number rewrites the text, and leaving the box parses the
 * text and rewrites it from the stored number.
 */
using System;
using System.Windows.Forms;

namespace HexSimGUIUtils
{
  public class NumLongBox : TextBox
  {
    private Int64 _longVal;

    public Int64 Number
    {
      get { return _longVal; }
      set { _longVal = value; SetTextToNumber(_longVal); }
    }

    public NumLongBox()
    {
      _longVal = 0;
    }

    protected override void OnLeave(EventArgs e)
    {
      try
      {
        Int64 val = Int64.Parse(Text);
        _longVal = val;
      }
      catch { }
      // Also runs after a failed parse, so unparsable text reverts to the last good number.
      SetTextToNumber(_longVal);
      base.OnLeave(e);
    }

    #region Internals

    private void SetTextToNumber(long value)
    {
      Text = value.ToString();
    }

    #endregion
  }
}
