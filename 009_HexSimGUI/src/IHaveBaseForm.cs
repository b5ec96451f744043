/*
 * Lets a control or dialog expose its BaseForm through a read-only property.
 */
using System.Windows.Forms;
using HexSimDomain;

namespace HexSimGUI
{
    public interface IHaveBaseForm
    {
        BaseForm TheBaseForm { get; }
    }
}
