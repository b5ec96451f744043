namespace HexSimDomain
{
  /// <summary>
  /// This is the unit in which coordinates are expressed.
  /// </summary>
  public enum CoordinateType // stuff in meters or pixels
  {
    meters,
    pixels,
  }
}
