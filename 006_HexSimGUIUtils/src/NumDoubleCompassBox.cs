/*
 * Edits four doubles in a compass layout, with a number box for each of north, south, east and
 * west. Each property reads and writes the Number of its own box.
 */
using System.Windows.Forms;

namespace HexSimGUIUtils
{
    public partial class NumDoubleCompassBox : UserControl
    {
        public NumDoubleCompassBox()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only components is disposed here; the child controls are disposed through the base
            // class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region props
        public double North
        {
            get { return _nbxNorth.Number; }
            set { _nbxNorth.Number = value; }
        }
        public double South
        {
            get { return _nbxSouth.Number; }
            set { _nbxSouth.Number = value; }
        }
        public double East
        {
            get { return _nbxEast.Number; }
            set { _nbxEast.Number = value; }
        }
        public double West
        {
            get { return _nbxWest.Number; }
            set { _nbxWest.Number = value; }
        }
        #endregion props

    }
}
