/*
 * Exposes range parameters and copies them from a RangeParameters or from another copiable.
 */
namespace HexSimDomain
{
  public interface IRangeCopiable
  {
    RangeParameters RangeData { get; }
    void CopyRangeFrom(RangeParameters sourceRange);
    void CopyRangeFrom(IRangeCopiable rangeDataSource);
  }
}
