/*
 * An index-to-color lookup; HasColor tests an index before GetColor.
 */
namespace HexSimDomain
{
  using System.Drawing;

  public interface IColorMap
  {
    bool HasColor(int index);
    Color GetColor(int index);
  }
}
