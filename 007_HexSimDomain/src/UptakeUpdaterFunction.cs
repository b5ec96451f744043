/*
 * Defines the terrestrial "Uptake" updater function, with active spatial data and six parameter
 * rows. Its override makes every row's validation fail while no spatial data series is named.
 */
using System;
using System.ComponentModel;

namespace HexSimDomain
{
    [Description("Uptake")]
    [PopulationTypeRequirement(PopParameters.PopulationType.terrestrial)]
    public class UptakeUpdaterFunction : UpdaterFunction
    {
        public UptakeUpdaterFunction(Accumulate parent): base(parent)
        {
            // Turning this on makes ValidForSimulation check the spatial data source as well.
            this.AccumulateSpatialData.IsActive = true;
            AddParameter("Fraction vs. Quantity", new UfpdBool("Fraction", "Quantity"));
            AddParameter("Equitable vs. Random", new UfpdBool("Equitable", "Random"));            
            AddParameter("Quantity", new UfpdFloat());
            // Row 3 uses UfpdProbability rather than UfpdFloat, unlike the quantity in row 2, so
            // its bounds come from that type.
            AddParameter("Fraction", new UfpdProbability());
            AddParameter("Update", new UfpdBool("Assign", "Add"));
            AddParameter("Respect Bounds", new UfpdBool("Yes", "No"));
        }

        public override MethodResult ValidParameterSpecificConstraint(int rowIndex)
        {
            MethodResult mr = new MethodResult(true);
            // rowIndex is ignored. ValidForSimulation can report this error once for each of the
            // six rows that pass their generic checks when no series is set.
            if (this._accumulateSpatialData.SeriesName == "")
            {
                mr.SetStatus(MethodResult.FailLevel.Error, "Uptake is invalid when spatial data is unspecified.");
            }

            return mr;
        }

    }   // END class UptakeUpdaterFunction
}
