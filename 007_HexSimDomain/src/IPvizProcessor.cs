/*
 * Receives playback records through one callback per kind: colors, groups, hexagon values,
 * interactions, move and exploration paths, ranges, traits, clock updates and resets, and spatial
 * data updates. DoDefaultAction takes a raw PvizData, and DoEnd closes the stream. The two
 * GetGradientColors overloads return an IColorMap, one of them scaled to a given maximum value.
 */
using System.Collections.Generic;

namespace HexSimDomain
{
  public interface IPvizProcessor
  {
    void DoDefaultAction(PvizData pvd);
    void DoColors(SortedList<uint, System.Drawing.Color> colorList);
    void DoEnd();
    void DoExploration(long indivId, uint popId, ulong traitIndex, uint[] data);
    void DoExploration(long id, uint[] exploredPath, uint start, uint end);
    void DoGroup(uint popId, List<uint> range, byte color);
    void DoHexagons(SortedList<uint, float> hexValues, IColorMap colors);
    void DoInteraction(uint popId, uint hexagon);
    void DoMovePath(uint indivId, uint popId, ulong traitIndex, uint[] movepath);
    void DoRange(long indivId, uint popId, ulong traitIndex, uint[] data);
    void DoClockReset();
    void DoSimClock(uint rep, uint step, uint eventNum, bool clear);
    void DoSpatialDataUpdate(uint step);
    void DoTrait(uint popId, ulong traitIndex, List<uint> hexagons);
    IColorMap GetGradientColors();
    IColorMap GetGradientColors(uint maxValue);
  }
}
