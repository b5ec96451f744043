/*
 * Defines an "Explored Area Running Sum" function with active spatial data and one smoothing row.
 * GetMenuItemUpdaterFunctionSubtypes leaves it out of the menu list.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Explored Area Running Sum")]
    public class ExploredRunningSumUpdaterFunction : UpdaterFunction
    {
        public ExploredRunningSumUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            this.AccumulateSpatialData.IsActive = true;
            AddParameter("smoothing", new UfpdPositiveInt());
        }
    }   // END class ExploredRunningSumUpdaterFunction
}
