/*
 * Maps an integer index to a colour: a red-to-blue ramp when built with a maximum of 1 to 255, and
 * otherwise a fixed black, red-to-yellow, green-to-yellow scale.
 */
using System;
using System.Drawing;

namespace HexSimDomain
{
  public class GradientColorMap : IColorMap
  {
    private UInt32 _maxValue;

    public GradientColorMap()
    {
      _maxValue = 0;
    }

    public GradientColorMap(UInt32 maxValue)
    {
      _maxValue = maxValue;
    }

    public Color GetColor(Int32 index)
    {
      if (_maxValue > 0 && _maxValue <= 255)
      {
        // Example: maximum 10 gives scale 25.5, so index 4 yields blue 102 and red 153.
        Single scale = ((Single)byte.MaxValue / (Single)_maxValue);
        Int32 r = byte.MaxValue - (Int32)(index * scale);
        Int32 b = (Int32)(index * scale);
        return Color.FromArgb(r, 0, b);
      }

      if (index < 1)
      {
        return Color.Black;
      }
      if (index < 256)
      {
        return Color.FromArgb(255, index, 0);
      }
      if (index < 512)
      {
        return Color.FromArgb(index - 256, 255, 0);
      }

      // With blue 0 every index of 512 or more comes out yellow.
      Single blue = 0;

      return Color.FromArgb(255, 255, (Int32)(index * blue));
    }

    public Boolean HasColor(Int32 index)
    {
      return true;
    }
  }
}
