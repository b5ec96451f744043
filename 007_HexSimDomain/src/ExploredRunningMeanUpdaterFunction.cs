/*
 * Defines an "Explored Area Running Mean" function with active spatial data and one smoothing row.
 * GetMenuItemUpdaterFunctionSubtypes leaves it out of the menu list.
 */
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Explored Area Running Mean")]
    public class ExploredRunningMeanUpdaterFunction : UpdaterFunction
    {
        public ExploredRunningMeanUpdaterFunction(Accumulate parent)
            : base(parent)
        {
            this.AccumulateSpatialData.IsActive = true;
            AddParameter("smoothing", new UfpdPositiveInt());
        }
 
    }   // END class ExploredRunningMeanUpdaterFunction
}
