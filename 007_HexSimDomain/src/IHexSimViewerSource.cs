/*
 * A source of viewer playback data. Members open, close and rewind a file, move to a replicate and
 * step, and return PvizData while DataAvailable reports more. Usage queries list the spatial data,
 * barriers, populations and traits a file uses, and count trait combinations against a limit.
 * Selected traits, the all-traits flag and a LogFileFilter narrow what is reported.
 */
using System.Collections.Generic;

namespace HexSimDomain
{
  public interface IHexSimViewerSource
  {
    bool DataAvailable { get; }
    List<ulong> TraitIndices { get; }
    #region  Selection management
    // select traits & report output range
    List<string> SelectedTraits { get; set; }
    bool UseAllTraits { get; set; }
    #endregion Selection management

    void OpenFile(string fileFullName);
    void CloseFile();
    void RewindFile();
    PvizData GetData();
    void SetReplicateAndStep(uint rep, uint step);

    // usage
    Dictionary<string, PvizSpatialDataSeries> GetSpatialDataUsed();
    Dictionary<string, PvizSpatialDataSeries> GetBarriersUsed();
    SortedList<string, uint> GetPopulationsUsed();
    List<string> GetTraitNames(uint popId);
    SortedList<string, List<string>> GetTraitsUsed(uint popId);
    ulong GetCombinationsCount(uint popId, List<string> traits);
    bool ExceedsCombinationsLimit(uint popId, List<string> traits);
    uint GetAdjustedTraitIndex(ulong traitIndex, List<string> traits, uint popId);
    bool UsesTraitIndex(ulong traitIndex, uint popId);
    void SelectTraitsInPlaybackData(uint popId, List<string> traits, List<ulong> traitIndices);

    void SetFilter(LogFileFilter filter);

    List<PvizRecordType> GetRecordTypes();
    string GetScenarioName();
  }
}
