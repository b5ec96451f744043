/*
 * A cloneable change that writes itself as XML and checks validity against two populations.
 */
using System;
using System.Xml;

namespace HexSimDomain
{
  public interface IInteractionChange : ICloneable
  {
    void XMLOutput(XmlTextWriter xmlw);
    MethodResult ValidForSimulation(PopParameters curPop, PopParameters otherPop);
  }
}
