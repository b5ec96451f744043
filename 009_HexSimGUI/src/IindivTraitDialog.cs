/*
 * Contract for modal trait dialogs that are bound to trait info and a population before being
 * shown.
 */
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    public interface IindivTraitDialog
    {
        void SetDataSource(TraitInfo info, PopParameters pop);

        DialogResult ShowDialog();
    }
}
