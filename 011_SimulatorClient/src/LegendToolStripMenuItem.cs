using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimulatorClient
{
    /// <summary>
    /// An item of the chart's right-click menu that carries the legend position it selects.
    /// </summary>
    public class LegendToolStripMenuItem : ToolStripMenuItem
    {
        public LegendToolStripMenuItem(string text, Image image, EventHandler onClick)
            : base(text, image, onClick)
        {
        }

        public LegendPosition Position { get; set; }
    }
}
