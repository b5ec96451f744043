using System;
using System.Text;

namespace HexSimDomain
{
    public class HexDimensions
    {
        /// <summary>
        /// The root of 3 is computed once; Width, Area, Edge and LargestHexagon all use it.
        /// </summary>
        private static readonly double SQRT_3 = Math.Sqrt(3.0);
        private readonly CoordinateType _units;
        private double _width = 0.0;
        private double _edge = 0.0;
        private double _area = 0.0;

        /// <summary>
        /// The units, meters or pixels, that apply to all dimensions.
        /// </summary>
        public CoordinateType Units
        {
            get { return _units; }
        }

        /// <summary>
        /// Interior to exterior width of a hexagon.  The hexagon has 6 
        /// sides of equal length.  Hexagons stack by resting one flat
        /// side on the next so that hexagon width is the same as the 
        /// spacing between stacked hexagons.
        /// </summary>
        public double Width
        {
            get { return _width; }
            
            set
            {
                _width = value;
                // Flat-to-flat width w gives area √3·w²/2 and edge w/√3; for example, w = 100
                // gives area ≈ 8660.25 and edge ≈ 57.74.
                _area = SQRT_3 * _width * _width / 2.0;
                _edge = _width / SQRT_3;
            }
        }
        /// <summary>
        /// The length of a hexagonal edge.
        /// </summary>
        public double Edge
        {
            get { return _edge; }
        }
        /// <summary>
        /// Any hexagonal-surface area in units^2.
        /// </summary>
        public double Area
        {
            get { return _area; }

            set
            {
                _area = value;
                // This is the inverse of the Width setter; for example, an area of 8660.25 gives a
                // width of about 100, so the three values always stay consistent.
                _width = Math.Sqrt(2.0 * _area / SQRT_3);
                _edge = _width / SQRT_3;
            }
        }
        /// <summary>
        /// Convenient alternative to accessing/setting Area, works only
        /// for units equal to meters.  Units of hectares.
        /// </summary>
        public double Hectares
        {
            get 
            {
                // Only meters convert: 1 hectare is 10000 square meters, and pixel units throw.
                if (_units == CoordinateType.pixels)
                {
                    string msg = "Cannot convert pixels to hectares";
                    throw new HexSimException(msg);
                }
                else
                {
                    return Area / 10000.0;
                }
            }
            // The setter does not check the units, so in pixels it stores value×10000 as pixel
            // area.
            set { Area = value * 10000.0; }
        }

        /// <summary>
        /// Constant that is the ratio of the hexagon width to the edge, sqrt(3).
        /// </summary>
        public static double SqRt3
        {
            get { return SQRT_3; }
        }
        
        /// <summary>
        /// This is public but shouldn't be used unless you understand that Units will
        /// be initialized to meters.
        /// </summary>
        public HexDimensions() : this( CoordinateType.meters, 0.0 )
        { }

        /// <summary>
        /// Using this constructor sets Units, but you still have to specify a Width.
        /// </summary>
        public HexDimensions(CoordinateType unit) : this(unit, 0.0)
        { }

        /// <summary>
        /// Constructor with only one supported form: initialize Units and Width.
        /// </summary>
        public HexDimensions(CoordinateType unit, double width)
        {
            this._units = unit;
            // Width is set through the property so that Edge and Area are derived with it; a width
            // of 0 makes both 0.
            this.Width = width;
        }

        /// <summary>
        /// Method to determine whether to hex is based on the X or Y dimension
        /// given a 2-d domain size.
        /// </summary>
        public double LargestHexagon(DoublePair dimensions)
        {
            // Above this ratio of first to second dimension, the second dimension limits.
            double ratioLimit = 2.0 / SQRT_3;
            // The ratio 2/√3 ≈ 1.1547; for example, (200, 100) gives 2 > 1.1547 and returns 100,
            // while (100, 100) returns √3·100/2 ≈ 86.6.
            if (dimensions.First / dimensions.Second > ratioLimit)
            {
                return dimensions.Second;
            }
            else
            {
                return (SQRT_3 * dimensions.First * 0.5);
            }
        }

        /// <summary>
        /// For debugging purposes.
        /// </summary>
        public string AsString()
        {
            string nl = Environment.NewLine;
            StringBuilder sb = new StringBuilder("HexDimensions:");
            sb.Append(nl);
            sb.AppendFormat(" _units={0}{1}", _units, nl);
            sb.AppendFormat(" _width={0}{1}", _width, nl);
            sb.AppendFormat("  _edge={0}{1}", _edge, nl);
            sb.AppendFormat("  _area={0}{1}", _area, nl);
            return sb.ToString();
        }
    }
}
