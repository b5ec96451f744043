using System.Collections.Generic;
using System.Drawing;
using HexSimDomain;

namespace HexSimViewer
{
    /// <summary>
    /// The group colors of a playback file as a color map: a color index is a key of the list.
    /// </summary>
    internal class GroupColors : IColorMap
    {
        private SortedList<uint, Color> _colorList;

        public GroupColors(SortedList<uint, Color> colorList)
        {
            _colorList = colorList;
        }

        public bool HasColor(int index)
        {
            return _colorList.ContainsKey((uint)index);
        }

        public Color GetColor(int index)
        {
            return _colorList[(uint)index];
        }
    }
}
