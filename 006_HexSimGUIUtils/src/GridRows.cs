using System.Windows.Forms;

namespace HexSimGUIUtils
{
  /// <summary>
  /// Adds rows to a grid with their values already in their cells. Mono raises RowsAdded before
  /// it fills the values that Rows.Add(values) is given, so a RowsAdded handler that reads the new
  /// row would find it empty.
  /// </summary>
  public static class GridRows
  {
    /// <summary>
    /// Adds a row holding the values in column order and returns its index.
    /// </summary>
    public static int Add(DataGridView dgv, params object[] values)
    {
      DataGridViewRow row = new DataGridViewRow();
      row.CreateCells(dgv, values);
      return dgv.Rows.Add(row);
    }
  }
}
