/*
 * Attribute that records one population type, set by its constructor and read back through a
 * get-only property.
 */
using System;

namespace HexSimDomain
{
    public class PopulationTypeRequirementAttribute : Attribute
    {
        private PopParameters.PopulationType _popType;

        public PopulationTypeRequirementAttribute(PopParameters.PopulationType popType)
        {
            this._popType = popType;
        }

        /// <summary>
        /// With no setter here, this always reports the type given to the constructor.
        /// </summary>
        public PopParameters.PopulationType PopulationTypeRequirement
        {
            get
            {
                return _popType;
            }
        }
    }
}
