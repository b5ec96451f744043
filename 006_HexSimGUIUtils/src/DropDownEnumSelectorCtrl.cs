using HexSimDomain;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HexSimGUIUtils
{
    /// <summary>
    /// Combo box for selecting enums
    /// </summary>
    public class DropDownEnumSelectorCtrl : DropDownBaseSelectorCtrl
   {
      /// <summary>
      /// Set the enum type and populate the selection list
      /// </summary>
      /// <param name="enumType">Enum type</param>
      public void InitSelectionItems(Type enumType)
      {
         // Each item is a KeyValuePair: the string Value is displayed, and the enum Key serves as
         // the value.
         this.DisplayMember = "Value";
         this.ValueMember = "Key";
         // BeginUpdate suspends repainting while the list is rebuilt, until EndUpdate.
         this.BeginUpdate();
         Items.Clear();
         foreach (KeyValuePair<Enum, string>kvp in EnumUtils.ToList(enumType))
         {
            object o = kvp as object;
            Items.Add(o);
         }
         this.EndUpdate();
      }

      /// <summary>
      /// Remove this enum from the item list
      /// </summary>
      /// <param name="enumValue">Enum</param>
      public void RemoveItem(Enum enumValue)
      {
         for (int i = 0; i < Items.Count; i++)
         {
            // Enum.Equals compares type as well as value, so a value of another enum type with the
            // same number does not match.
            if (((KeyValuePair<Enum, string>)Items[i]).Key.Equals(enumValue))
            {
               Items.RemoveAt(i);
            }
         }
      }

      /// <summary>
      /// Set the selected item to this enum
      /// </summary>
      /// <param name="enumValue">Enum</param>
      public void SetSelection(Enum enumValue)
      {
         for (int i = 0; i < Items.Count; i++)
         {
            if (((KeyValuePair<Enum, string>)Items[i]).Key.Equals(enumValue))
            {
               // Only the first match is selected; if nothing matches, the current selection is
               // left unchanged.
               SelectedIndex = i;
               return;
            }
         }
      }

      /// <summary>
      /// Get the currently selected enum value
      /// </summary>
      /// <returns>Value, if selected, null otherwise</returns>
      public Enum GetSelectionValue()
      {
         Enum value = null;
         int idx = SelectedIndex;
         // SelectedIndex is -1 when nothing is selected, and null is then returned.
         if (idx > -1)
         {
            value = ((KeyValuePair<Enum, string>)Items[idx]).Key;
         }
         return value;
      }      
   }
}
