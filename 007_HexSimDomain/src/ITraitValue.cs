/*
 * A cloneable trait value with an ID and an editable name, deep comparison that can skip names,
 * and XML load and save.
 */
using System;
using System.Xml;

namespace HexSimDomain
{
  public interface ITraitValue : ICloneable
  {
    uint ID { get;  }
    string Name { get; set; }
    bool IsDeeplyEqual(ITraitValue itv, bool checkName);
    string AsString();
    MethodResult ValidForSimulation();
    void XMLInitialization(XmlNode node);
    void XMLOutput(XmlTextWriter xmlw);
  }
}
