/*
 * A named series of spatial data indexed by time step. Members query, remove and renumber steps,
 * validate the data, write XML for a Scenario and dump state.
 */
using System.Collections.Generic;
using System.Xml;

namespace HexSimDomain
{
  public interface ISpatialDataSeries
  {
    string Name { get; set; }
    bool Empty { get; }
    uint LastTimeStep { get; }
    IList<uint> TimeSteps { get; }
    bool HasTimeStep(uint step);
    bool RemoveTimeStep(uint step);
    bool ResetTimeStep(uint old, uint fresh);
    MethodResult ValidData();
    void XMLOutput(XmlTextWriter xmlw, string series, Scenario scenario);
    void DumpState();
  }
}
