using System.Drawing;
using System.Text;

namespace HexSimDomain {
    //---------- class PixelCategory ----------
    public class PixelCategory {
        private Color _color;
        private int _weight;
        private string _text;
        
        //___________
        /// <summary>
        /// Get/Set Color. Assure not active on set.
        /// </summary>
        public Color Color {
            get { return _color; }
            set {
                if (!Active) {
                    // Zeroing the weight is what claims the category, so the color cannot change
                    // again until Clear is called.
                    _weight = 0;
                    _color = value;
                }
            }
        }
        //___________
        /// <summary>
        /// Get/Set Weight. Assure active on set.
        /// </summary>
        public int Weight {
            get { return _weight; }
            set {
                // Negative values are ignored, so this setter can never release a category; only
                // Clear can.
                if (Active && (value > -1)) {
                    _weight = value;
                }
            }
        }
        //___________
        /// <summary>
        /// Get/Set Text. Assure active on set.
        /// </summary>
        public string Text {
            get { return _text; }
            set {
                if (Active) {
                    _text = value;
                }
            }
        }
        //___________
        /// <summary>
        /// Control: if true in use, else available.
        /// </summary>
        public bool Active {
            // The weight doubles as the in-use flag: -1 means available, and zero or more means
            // claimed.
            get { return _weight >= 0; }
        }
        
        //___________
        public PixelCategory() {
            Clear();
        }
        //___________
        public void Clear() {
            _color = Color.Black;
            _weight = -1;
            _text = "";
        }
        //___________
        /// <summary>
        /// Parameters for sending to UI.
        /// </summary>
        public string ToCtrlString(){
            StringBuilder ss = new StringBuilder();
            // An available category renders as an empty string.
            if (Active) {
                ss.Append(": ");
                // Each channel is right-aligned in three columns, so red 7 becomes "  7 ".
                ss.AppendFormat("{0,3} ", Color.R);
                ss.AppendFormat("{0,3} ", Color.G);
                ss.AppendFormat("{0,3} ", Color.B);
                ss.AppendFormat(": {0}", _text);
            }
            return ss.ToString();
        }
        //___________
        public override string ToString() {
            StringBuilder ss = new StringBuilder("PixelCategory [");
            ss.Append(Color + ", ");
            ss.Append(Weight + ", ");
            ss.Append("\"" + _text + "\", "); //decorate string
            ss.Append(Active + "]");
            return ss.ToString();
        }
    }

}// end namespace
