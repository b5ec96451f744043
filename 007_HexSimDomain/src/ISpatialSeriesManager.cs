/*
 * Manages spatial data series by name and by time step. Members test membership, rename or copy
 * whole series or single steps, destroy data, and validate new names and step sequences.
 * Operations that change data report through MethodResult, and FileSuffix gives the suffix of the
 * managed series' files.
 */
using System.Collections.Generic;

namespace HexSimDomain
{
  public interface ISpatialSeriesManager
  {
    int Count { get; }
    string[] SeriesNames { get; }

    bool IsOnlyStepInSeries(string seriesName, uint seriesStep);
    bool Contains(string seriesName);
    bool Contains(string seriesName, uint seriesStep);
    MethodResult ChangeSeriesName(string oldName, string newName);
    MethodResult ChangeStepName(string oldName, uint oldStep, string newName, uint newStep);
    MethodResult CopySeries(string oldName, string newName);
    MethodResult CopySeriesStep(string oldName, uint oldStep, string newName, uint newStep);
    MethodResult DestroySpatialData(string seriesName);
    MethodResult DestroySpatialData(string seriesName, uint seriesStep);
    MethodResult IsValidNewName(string newName);
    IList<string> InvalidSeriesNames(IList<string> seriesNames);
    IList<uint> SeriesTimeSteps(string seriesName);
    MethodResult ValidSeriesStepSequence(string seriesName);    
    string FileSuffix { get; }
  }
}
