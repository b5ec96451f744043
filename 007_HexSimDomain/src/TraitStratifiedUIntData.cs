/*
 * Specializes the trait-stratified matrix store for unsigned integer values.
 */
using System;
using System.Collections.Generic;

namespace HexSimDomain
{
    public class TraitStratifiedUIntData : TraitStratifiedData<UInt32>
    {
        public TraitStratifiedUIntData(TraitStratifiedUIntData tsid)
            : base(tsid)
        {
        }
        public TraitStratifiedUIntData(Traits traitContainer, UInt32 numberOfColumns, List<string> selectedTraits)
            : base(traitContainer, numberOfColumns, selectedTraits)
        {
        }
        public TraitStratifiedUIntData() : this(null, 0, null) { }

        /// <summary>
        /// Overridden so the clone is a TraitStratifiedUIntData rather than the generic base type.
        /// </summary>
        public override object Clone()
        {
            TraitStratifiedUIntData clone = new TraitStratifiedUIntData(this);
            return clone;
        }
    }
}
