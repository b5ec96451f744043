using System;
using System.Drawing;
using System.Collections;
using System.Text;

namespace HexSimDomain
{
    ///<summary>
    /// Describes an alterable rectangular region of spatial data.
    /// </summary>
    public class SampleRegion : UTMcoordinates
    {
        #region Class Constants
        ///<summary>
        /// Minimum length (in both N-S and E-W dimensions) of the sample region in meters.
        /// </summary>
        public const double DEFAULT_REGION_LENGTH = 0.01;
        #endregion

        #region Class Members and Properties
        ///<summary>
        /// Raster data associated with this sample region.
        /// </summary>
        private RasterData _raster;

        ///<summary>
        /// Offset of the north edge of this sample region from the north edge of the associated raster data in the N-S direction in meters.
        /// </summary>
        private double _yOfs;

        ///<summary>
        /// Offset of the west edge of this sample region from the west edge of the associated raster data in the E-W direction in meters.
        /// </summary>
        private double _xOfs;
        #endregion

        #region Events
        ///<summary>
        /// Represents the method that handles the UTMChanged event.
        /// </summary>
        public delegate void UTMChangedEventHandler(object sender, EventArgs e);

        ///<summary>
        /// Event to respond to the UTMChanged event.
        /// </summary>
        public event UTMChangedEventHandler UTMChanged;

        ///<summary>
        /// Called when the UTMChanged event occurs.
        /// </summary>
        /// <param name="e">Not used</param>
        protected virtual void OnUTMChanged(EventArgs e)
        {
            // Copying is not done, so this check-then-invoke assumes handlers are not removed from
            // another thread.
            if (UTMChanged != null) {
                UTMChanged(this, e);
            }
        }		
        #endregion
		
        #region Public Properties
        ///<summary>
        /// Offset of the sample region from the west edge of the raster data in meters.
        ///</summary>
        public double Xoffset
        {
            get { return _xOfs; }
        }

        ///<summary>
        /// Offset of the sample region from the north edge of the raster data in meters.
        ///</summary>
        public double Yoffset
        {
            get { return _yOfs; }
        }

        ///<summary>
        /// Raster data associated with this sample region and adjusts sample region coordinates.
        /// </summary>
        public RasterData RasterData
        {
            get {
                return _raster;
            }
            set {
                _raster = value;
                // if the current coords do not fit, set defaults for sample region
                bool fits = _raster.UTM.WithinQualifiedBounds(this);
                bool ignore = (North == 0 && South == 0 && East == 0 && West == 0);
                if (!fits || ignore) {
                    SetDefaultDimensions();
                } else {
                    // else, adjust offsets
                    _xOfs = West - _raster.UTM.West;
                    _yOfs = _raster.UTM.North - North;
                }
            }
        }

        /// <summary>
        /// North UTM coordinate in meters Northing.
        /// </summary>
        public new double North
        {
            get { return base.North; }
            set
            {
                // The setter clamps rather than rejects, and listeners are notified even when the
                // value was changed or left as it was.
                ConditionalSetNorth(value);
                OnUTMChanged(new EventArgs());
            }
        }

        ///<summary>
        /// South UTM coordinate in meters Northing.
        /// </summary>
        public new double South
        {
            get { return base.South; }
            set
            {
                ConditionalSetSouth(value);
                OnUTMChanged(new EventArgs());
            }
        }

        ///<summary>
        /// East UTM coordinate in meters Easting.
        /// </summary>
        public new double East
        {
            get { return base.East; }
            set
            {
                ConditionalSetEast(value);
                OnUTMChanged(new EventArgs());
            }
        }

        ///<summary>
        /// West UTM coordinate in meters Easting.
        /// </summary>
        public new double West
        {
            get { return base.West; }
            set
            {
                ConditionalSetWest(value);
                OnUTMChanged(new EventArgs());
            }
        }

        ///<summary>
        /// Distance in meters between the North and South UTM coordinates of this sample region.
        /// </summary>
        public new double DistanceNS
        {
            get { return base.DistanceNS; }
            set {
                // Resizing keeps the region centred where possible and inside the raster; see
                // ConditionalSetDistanceNS.
                ConditionalSetDistanceNS(value);
                OnUTMChanged(new EventArgs());
            }
        }

        ///<summary>
        /// Distance in meters between the East and West UTM coordinates of this sample region.
        /// </summary>
        public new double DistanceEW
        {
            get { return base.DistanceEW; }
            set {
                ConditionalSetDistanceEW(value);
                OnUTMChanged(new EventArgs());
            }
        }
        #endregion

        #region Class Constructors
        ///<summary>
        /// Default constructor sets all coordinates, offsets, and raster data reference to zero.
        /// </summary>
        public SampleRegion()
        {
            _raster = null;
            _yOfs = 0;
            _xOfs = 0;
            base.North = 0;
            base.South = 0;
            base.East = 0;
            base.West = 0;
        }

        ///<summary>
        /// Constructor sets the raster data reference and redefines the coordinate dimensions.
        /// </summary>
        /// <param name="raster">The raster data coordinates from which to set default region</param>
        public SampleRegion(RasterData raster)
        {
            // SetDefaultDimensions reads the raster's size, so the reference must be set first.
            _raster = raster; // must set before using SetDefaultDimensions()
            SetDefaultDimensions();
        }

		///<summary>
		/// Constructor sets the raster data reference and explicitly defines the region coordinates.
		/// </summary>
		public SampleRegion(RasterData raster, double north, double south, double east, double west)
		{
			// Offsets are left at zero here and are not derived from these coordinates.
			_raster = raster;
			base.North = north;
			base.South = south;
			base.East = east;
			base.West = west;
		}
        ///<summary>
        /// Constructor sets all member data.
        /// </summary>
        /// <param name="raster">Geospatial data</param>
        /// <param name="north">North UTM coordinate</param>
        /// <param name="south">South UTM coordinate</param>
        /// <param name="east">East UTM coordinate</param>
        /// <param name="west">West UTM coordinate</param>
        /// <param name="xOfs">East-West offset</param>
        /// <param name="yOfs">North-South offset</param>
        public SampleRegion(RasterData raster, double north, double south, double east, double west, double xOfs, double yOfs)
        {
            _raster = raster;
            base.North = north;
            base.South = south;
            base.East = east;
            base.West = west;
            _xOfs = xOfs;
            _yOfs = yOfs;
        }
        #endregion
		
		#region Methods
        ///<summary>
        /// Sets region dimensions based on raster data pixel coordinates.
        /// </summary>
        /// <param name="x">Column number (horizontal)</param>
        /// <param name="y">Line number (vertical)</param>
        public void SetRegionCenterPoint(double x, double y)
        {
            // Pixel indexes become metres from the raster's north-west corner; with 30 m pixels,
            // column 10 is 300 m east.
            double xm = x * _raster.PixelSize;
            double ym = y * _raster.PixelSize;
            // set new offsets for new center point
            _xOfs = xm - (DistanceEW / 2);
            // Offsets place the region's centre on the point; AdjustCoordinates then pulls it back
            // inside the raster if it overflows.
            _yOfs = ym - (DistanceNS / 2);
            // set new sample coordinates based on new offsets
            AdjustCoordinates();
        }

		
        ///<summary>
        /// Sets region dimensions based on the pixel in which cursor is located
        /// </summary>
        /// <param name="x">Column number (horizontal)</param>
        /// <param name="y">Line number (vertical)</param>
        public void SetRegionEdge(double x, double y)
        {
            // determine quadrant of cursor pointer relative to sample rectangle
			// use center of cursor pixel
            double xm = (x + 0.5) * _raster.PixelSize;
            // The cursor pixel's centre is used: row 4 with 30 m pixels gives 135 m from the north
            // edge.
            double ym = (y + 0.5) * _raster.PixelSize;
            // The two region diagonals split it into four triangles; upper and lower give the
            // cursor's side of each diagonal.
            double wh = DistanceNS / DistanceEW;
            double upper = wh * (xm - _xOfs) - ym + _yOfs;
            double lower = -wh * (xm - _xOfs) - ym + (_yOfs + DistanceNS);

            // based on cursor position
            if (upper >= 0 && lower > 0) {  // we are North
                // The new north edge snaps to the top of the cursor row, so the region grows or
                // shrinks by whole pixels.
                _yOfs = y * _raster.PixelSize;
                base.North = _raster.UTM.North - _yOfs;
            } else if (upper >= 0 && lower <= 0) { // we are East
                // The east edge moves to the right side of the cursor column: column x ends at (x
                // + 1) pixels from the raster's west edge.
                base.East = West + ((x + 1) * _raster.PixelSize - _xOfs);
            } else if (upper < 0 && lower >= 0) { // we are West
                _xOfs = x * _raster.PixelSize;
                base.West = _raster.UTM.West + _xOfs;
            } else if (upper <= 0 && lower < 0) { // we are South
                // The south edge moves to the bottom of the cursor row.
                base.South = North - ((y + 1) * _raster.PixelSize - _yOfs);
            }
            else
            {
                // Only reachable when upper or lower is NaN, for example when DistanceEW is zero.
                string msg = "Critical error in SampleRegion.SampleRegion.SetRegionEdge()";
                throw new HexSimException(msg);
            }
            OnUTMChanged(new EventArgs());
        }

        ///<summary>
        /// Sets region dimensions explicitly.
        /// </summary>
        /// <param name="utm">UTMcoordinates</param>
        public void SetRegion(UTMcoordinates utm)
        {
            // don't allow negative dimensions
            if (utm.North <= utm.South || utm.East <= utm.West) return;
            // disallow if new region exceeds raster data
            if (utm.North > _raster.UTM.North || utm.South < _raster.UTM.South ||
                utm.West < _raster.UTM.West || utm.East > _raster.UTM.East) return;
            // set offsets
            _yOfs = _raster.UTM.North - utm.North;
            _xOfs = utm.West - _raster.UTM.West;
            // set new region
            base.North = utm.North;
            base.South = utm.South;
            base.West = utm.West;
            base.East = utm.East;
            // notify listeners
            OnUTMChanged(new EventArgs());
        }

        ///<summary>
        /// Move the sample region to a new location defined by quadrant, extent of the current sample region
        /// an a shift length.  The shift length may be zero, in which case the length of the sample rectangle
        /// edge in the appropriate direction is used.
        /// </summary>
        /// <param name="x">Column number (horizontal)</param>
        /// <param name="y">Line number (vertical)</param>
        public void ShiftRegion(double x, double y, double shift)
        {
            // determine quadrant of cursor pointer relative to sample rectangle
            double xm = (x + 0.5) * _raster.PixelSize;
            // Cursor position in metres from the raster's north-west corner, at the cursor pixel's
            // centre.
            double ym = (y + 0.5) * _raster.PixelSize;
            double wh = DistanceNS / DistanceEW;

            // we are defining a rectangle within the current sample rectangle
            // the vertical and horizontal edges of this rectangle intersect
            // at the cursor location. We then draw lines from the four corners
            // of the sample rectangle to this intersection and calculate the
            // slope of the lines.  The slope, calculated as the x distance between
            // the intersection point (cursor location) and the corner, divided
            // by the y distance between the intersection point and the corner.
            // is compared with the slope (wh) of the SampleRegion to determine 
            // in which quadrant the shift is being defined
            double ulSlope = (DistanceNS - ym) / (xm);
            double urSlope = (DistanceNS - ym) / (DistanceEW - xm);

            // Defaults to north; all four branches cover every non-NaN pair, so the default only
            // survives NaN slopes.
            int quadrant = 1;
            if (ulSlope >= wh && urSlope >= wh)
            {
                quadrant = 1;
            }

            else if (ulSlope >= wh && urSlope < wh)
            {
                quadrant = 2;
            }

            else if (ulSlope < wh && urSlope >= wh)
            {
                quadrant = 3;
            }

            else if (ulSlope < wh && urSlope < wh)
            {
                quadrant = 4;
            }

            // We are using the current sample region height (DistanceNS)
            // and width (DistanceEW) in these calculations.  Until we
            // hit a boundary, these are constant and therefore we can
            // use shifts larger than the existing sample region height or width.
            if (shift == 0)
            {
                switch (quadrant)
                {
                    // North
                    case 1:
                        _yOfs -= DistanceNS;
                        break;
                    // West
                    case 2:
                        _xOfs -= DistanceEW;
                        break;
                    // East
                    case 3:
                        _xOfs += DistanceEW;
                        break;
                    // South
                    case 4:
                        _yOfs += DistanceNS;
                        break;
                }
            }
            else
            {
                switch (quadrant)
                {
                    // North
                    case 1:
                        _yOfs -= shift;
                        break;
                    // West
                    case 2:
                        _xOfs -= shift;
                        break;
                    // East
                    case 3:
                        _xOfs += shift;
                        break;
                    // South
                    case 4:
                        _yOfs += shift;
                        break;
                }
            }
            // set new coordinates
            AdjustCoordinates();
        }

        ///<summary>
        /// Gets the pixel offsets of the sample region.
        /// </summary>
        public Point GetPixelOffsets()
        {
            // Without a raster the offset is (0, 0).
            Point offset = new Point(0, 0);
            if (_raster != null)
            {
                // Floor rounds offsets down to whole pixels, so a 45 m offset with 30 m pixels is
                // pixel 1.
                offset.Y = Qualified.Floor(_yOfs / _raster.PixelSize);
                offset.X = Qualified.Floor(_xOfs / _raster.PixelSize);
            }
            return offset;
        }

        ///<summary>
        /// Gets the pixel offsets and dimensions of the sample region as a rectangle. 
        /// </summary>
        /// <param name="sampleRect">Rectangular region of the image data where location is the UMC offset and the Size is the Distance</param>
        public bool GetPixelRegistration(out Rectangle sampleRect)
        {
            UTMcoordinates utm;
            return GetPixelRegistration(out sampleRect, out utm);
        }


        ///<summary>
        /// Gets the pixel rectangular region and associated UTM coordinates.
        /// </summary>
        /// <param name="sampleRect">Rectangular region of the image data where location is the UMC offset and the Size is the Distance</param>
        /// <param name="utm">The top left and bottom right coordinates of the shifted rectangular region</param>
        public bool GetPixelRegistration(out Rectangle sampleRect, out UTMcoordinates utm)
        {
            sampleRect = new Rectangle();
            utm = new UTMcoordinates();
            // if we have no raster data, return empty rectangle
            if (_raster == null) {
                // Both outputs are left as empty defaults when there is no raster.
                return false;
            }
            // get offset in pixels
            double size = _raster.PixelSize;
			sampleRect.Location = GetPixelOffsets();
            // set new offset UTM coordinates
            utm.North = _raster.UTM.North - (sampleRect.Y * size);
            utm.West = _raster.UTM.West + (sampleRect.X * size);
            // get number of pixel rows of entire region 
            sampleRect.Height = Qualified.Ceil((utm.North - South) / size);
            // get new south coord based on top and height
            utm.South = utm.North - (sampleRect.Height * size);
            // get number of pixel cols of entire region
            sampleRect.Width = Qualified.Ceil((East - utm.West) / size);
            // get new east coord based on left and width
            utm.East = utm.West + (sampleRect.Width * size);
            return true;
        }
            
        ///<summary>
        /// Gets the string needed to populate a report using data from the raster.
        /// </summary>
        /// <param name="categories">Pixel categories used to assign colors to different layer names</param>
        public string HistogramReportText(PixelCategories categories)
        {
            Rectangle sampleRect;
            if (!GetPixelRegistration(out sampleRect))
            {
                return "No Data!";
            }
            // readjust sample rect based on qualification
            double tol = _raster.PixelSize * Qualified.TOLERANCE;
            // Height and width are recomputed from the region's own extent with a tolerance,
            // replacing the outward-rounded size from GetPixelRegistration.
            sampleRect.Height = Qualified.Ceil(DistanceNS / _raster.PixelSize, tol);
            sampleRect.Width = Qualified.Ceil(DistanceEW / _raster.PixelSize, tol);
            Hashtable dataPoints = HistogramData(sampleRect);
            // An empty table means either no coloured pixels or a rectangle that falls outside the
            // image.
            if (dataPoints.Count == 0)
            {
                return "Empty region or region extends beyond bitmap";
            }
            StringBuilder report = new StringBuilder();
            // formatting widths
            string missing = "*** MISSING ***";
            string totals = "Total:";
            int idWidth = 3;
            int nameWidth = Math.Max(categories.MaxLabelLength, missing.Length);
            int pixelWidth = 7;
            int hectareWidth = 9;
            // formatting strings
            string idFormat = "{0," + idWidth.ToString() + "}    ";
            string nameFormat = "{0," + nameWidth.ToString() + "}    ";
            string pixelFormat = "{0," + pixelWidth.ToString() + "}    ";
            string hectareFormat = "{0," + hectareWidth.ToString() + ":F2}";
            // information on the source
            report.AppendFormat("Source File : {0}\n\n", _raster.PathName);
            report.AppendFormat("Data for Rows : {0}", sampleRect.Y);
            report.AppendFormat(" - {0}", sampleRect.Bottom - 1);
            report.AppendFormat(" ({0} of {1})\n", sampleRect.Height, Qualified.Ceil(_raster.ImageSize.Height));
            report.AppendFormat("Data for Cols : {0}", sampleRect.X);
            report.AppendFormat(" - {0}", sampleRect.Right - 1);
            report.AppendFormat(" ({0} of {1})\n", sampleRect.Width, Qualified.Ceil(_raster.ImageSize.Width));
            report.Append("\n");
            // each data row
            report.AppendFormat(idFormat, "ID#");
            report.AppendFormat(nameFormat, "NAME");
            report.AppendFormat(pixelFormat, "PIXELS");
            report.AppendFormat(hectareFormat, "HECTARES");
            report.Append("\n");
            report.AppendFormat(idFormat, new string('=', idWidth));
            report.AppendFormat(nameFormat, new string('=', nameWidth));
            report.AppendFormat(pixelFormat, new string('=', pixelWidth));
            report.AppendFormat(hectareFormat, new string('=', hectareWidth));
            report.Append("\n");
            int totalPixels = 0;
            double totalHectares = 0;
            // PixelSize is the edge length in metres, so one pixel covers size squared m²; with 30
            // m pixels, 100 pixels is 9 ha.
            double ha = _raster.PixelSize;
            // Only indexes 0 to 255 are reported; counts under other keys are left out of the rows
            // and the totals.
            for (int colorIndex = 0; colorIndex < 256; colorIndex++) {
                PixelCategory cat = categories.GetCategory(colorIndex);
                // default to zero if no data
                int pixels = 0;
                double hectares = 0;
                // if we are active, get data if we have it
                if (cat.Active) {
                    if (dataPoints.Contains(colorIndex)) {
                        pixels = (int)dataPoints[colorIndex];
                        hectares = pixels * ha * ha / 10000.0;
                        // Removing the reported entry leaves only unreported indexes in the table.
                        dataPoints.Remove(colorIndex);
                    }
                    totalPixels += pixels;
                    totalHectares += hectares;
                    report.AppendFormat(idFormat, colorIndex);
                    report.AppendFormat(nameFormat, cat.Text);
                    report.AppendFormat(pixelFormat, pixels);
                    report.AppendFormat(hectareFormat, hectares);
                    report.Append("\n");
                }
                // else use bogus fill-in labels if we have data
                else if (dataPoints.Contains(colorIndex)) {
                    pixels = (int)dataPoints[colorIndex];
                    hectares = pixels * ha * ha / 10000.0;
                    totalPixels += pixels;
                    totalHectares += hectares;
                    report.AppendFormat(idFormat, colorIndex);
                    report.AppendFormat(nameFormat, missing);
                    report.AppendFormat(pixelFormat, pixels);
                    report.AppendFormat(hectareFormat, hectares);
                    report.Append("\n");
                }
            }
            // totals
            report.AppendFormat(idFormat, " ");
            report.AppendFormat(nameFormat, " ");
            report.AppendFormat(pixelFormat, new string('-', pixelWidth));
            report.AppendFormat(hectareFormat, new string('-', hectareWidth));
            report.Append("\n");
            report.AppendFormat(idFormat, " ");
            report.AppendFormat(nameFormat, totals);
            report.AppendFormat(pixelFormat, totalPixels);
            // The total is already a string, so the :F2 format has no effect and ToString("F2")
            // sets the decimals.
            report.AppendFormat(hectareFormat, totalHectares.ToString("F2"));
            report.Append("\n");
            // return string
            return report.ToString();
        }
		#endregion
		
		#region Internal methods
        ///<summary>
        /// Redefine the entire sample region if we have valid raster data.
        /// The sample region is defined to be no more than 250-by-250-pixels
        /// in size. The region is positioned at the center of the raster
        /// data bitmap.
        /// </summary>
        private void SetDefaultDimensions()
        {
            // A raster up to 250 pixels high is covered fully; a taller one gets a centred
            // 250-pixel band, e.g. 1000 rows of 30 m gives an offset of 11250 m.
            _yOfs = (_raster.ImageSize.Height <= 250) ? 0 :
            (_raster.UTM.DistanceNS - 250 * _raster.PixelSize) * 0.50;
            // adjust UTM coordinates
            base.North = _raster.UTM.North - _yOfs;
            // South mirrors north by the same offset, which keeps the band centred.
            base.South = _raster.UTM.South + _yOfs;

            _xOfs = (_raster.ImageSize.Width <= 250) ? 0 :
            (_raster.UTM.DistanceEW - 250 * _raster.PixelSize) * 0.50;
            // adjust UTM coordinates
            base.East = _raster.UTM.East - _xOfs;
            base.West = _raster.UTM.West + _xOfs;
        }

        ///<summary>
        /// Sets the north UTM coordinate of the sample region to the specified value.
        /// If the value is out of bounds of the raster data or does not fit in the region,
        /// the region is conditionally redefined.
        /// </summary>
        /// <param name="val">North UTM coordinate to set</param>
        private bool ConditionalSetNorth(double val)
        {
            bool set = true;
            // Without a raster nothing is set and true is returned.
            if (_raster == null) return set;
            // A north at or below south is replaced by south plus the minimum length, so the
            // region never inverts.
            if (val <= South) {
                val = South + DEFAULT_REGION_LENGTH;
                set = false;
            }

            else if (val > _raster.UTM.North) {
                val = _raster.UTM.North;
                set = false;
            }
            // The offset changes only together with the edge, so the two always agree.
            if (!Qualified.Equal(North, val)) {
                base.North = val;
                _yOfs = _raster.UTM.North - val;
            }
            return set;
        }

        ///<summary>
        /// Sets the south UTM coordinate of the sample region.
        /// If the specfied value is out of bounds with respect to the raster data
        /// or does not fit in the region, the region is conditionally redefined.
        /// </summary>
        /// <param name="val">South UTM coordinate to set</param>
        private bool ConditionalSetSouth(double val)
        {
            bool set = true;
            if (_raster == null) return set;
            // A south at or above north is replaced by north minus the minimum length.
            if (val >= North) {
                val = North - DEFAULT_REGION_LENGTH;
                set = false;
            }

            else if (val < _raster.UTM.South) {
                val = _raster.UTM.South;
                set = false;
            }
            // South does not feed an offset, since offsets are taken from the north edge.
            if (!Qualified.Equal(South, val)) {
                base.South = val;
            }
            return set;
        }

        ///<summary>
        /// Sets the east UTM coordinate of the sample region.
        /// If the specfied value is out of bounds with respect to the raster data
        /// or does not fit in the region, the region is conditionally redefined.
        /// </summary>
        /// <param name="val">East UTM coordinate to set</param>
        private bool ConditionalSetEast(double val)
        {
            bool set = true;
            if (_raster == null) return set;
            if (val <= West) {
                val = West + DEFAULT_REGION_LENGTH;
                set = false;
            }

            else if (val > _raster.UTM.East) {
                val = _raster.UTM.East;
                set = false;
            }
            if (!Qualified.Equal(East, val)) {
                base.East = val;
            }
            return set;
        }

        ///<summary>
        /// Sets the west UTM coordinate of the sample region to the specified value.
        /// If the value is out of bounds of the raster data or does not fit in the region,
        /// the region is conditionally redefined.
        /// </summary>
        /// <param name="val">West UTM coordinate to set</param>
        private bool ConditionalSetWest(double val)
        {
            bool set = true;
            if (_raster == null) return set;
            if (val >= East) {
                val = East - DEFAULT_REGION_LENGTH;
                set = false;
            }

            else if (val < _raster.UTM.West) {
                val = _raster.UTM.West;
                set = false;
            }
            if (!Qualified.Equal(West, val)) {
                base.West = val;
                // West feeds the horizontal offset, so it is kept in step with the edge.
                _xOfs = val - _raster.UTM.West;
            }
            return set;
        }

        ///<summary>
        /// Sets the distance between the east and west UTM coordinates 
        /// (sets the horizontal distance of this sample region). If the 
        /// specified value will cause the region to exceed the horizontal 
        /// dimensions of the raster data, or if the value is zero or negative,
        /// the region is conditionally redefined.
        /// </summary>
        /// <param name="val">Horizontal distance to set</param>
        private bool ConditionalSetDistanceEW(double val)
        {
            // must have a bitmap attached to do anything
            if (_raster == null) return false;
            // check out of bounds
            double newdims = val;
            // Zero or negative widths become the minimum length; widths over the raster width are
            // capped to it.
            if (newdims <= 0) newdims = DEFAULT_REGION_LENGTH;
            else if (newdims > _raster.UTM.DistanceEW) newdims = _raster.UTM.DistanceEW;
            if (Qualified.Equal(DistanceEW, newdims)) {
                // The result is false whenever the requested width had to be clamped.
                return (newdims == val);
            }
            // if we are resizing to the entire dimension just adjust UTMs
            // and be done
            if (Qualified.Equal(_raster.UTM.DistanceEW, newdims)) {
                base.West = _raster.UTM.West;
                base.East = _raster.UTM.East;
                _xOfs = 0.0;
            }
            // else conditionally adjust UTMs
            else {
                // Half the change goes to each side: widening from 100 to 160 m moves west 30 m
                // out and east 30 m out.
                double shift = (newdims - DistanceEW) * 0.5;
                // new distance must be acceptable, so don't bother checking results
                ConditionalSetWest(West - shift);
                // try and satisfy: 
                //   west = west - shift
                //   east = west + DistanceEW
                if (!ConditionalSetEast(West + newdims)) {
                    // else try and satisfy: 
                    // 	 west = east - DistanceEW 
                    if( !ConditionalSetWest(East - newdims)) {
                        // we should never get here
                        string msg = "Critical error in SampleRegion.SampleRegion.SetDistanceEW()";
                        throw new HexSimException(msg);
                    }
                }
                // Recomputed after the edge calls because ConditionalSetWest may already have
                // changed it.
                _xOfs = West - _raster.UTM.West;
                if (_xOfs < 0) {
                    string msg = "Critical error in SampleRegion.SampleRegion.SetDistanceEW()";
                    throw new HexSimException(msg);
                }
            }
            return (newdims == val);
        }

        ///<summary>
        /// Sets the distance between the north and south UTM coordinates 
        /// (sets the vertical distance of this sample region). If the 
        /// specified value will cause the region to exceed the vertical 
        /// dimensions of the raster data, or if the value is zero or negative,
        /// the region is conditionally redefined.
        /// </summary>
        /// <param name="val">Vertical distance to set</param>
        private bool ConditionalSetDistanceNS(double val)
        {
            // must have a bitmap attached to do anything
            if (_raster == null) return false;
            // check out of bounds
            double newdims = val;
            if (newdims <= 0) newdims = DEFAULT_REGION_LENGTH;
            else if (newdims > _raster.UTM.DistanceNS) newdims = _raster.UTM.DistanceNS;
            if (Qualified.Equal(DistanceNS, newdims)) {
                return (newdims == val);
            }
            // if we are resizing to the entire dimension just adjust UTMs
            // and be done
            if (Qualified.Equal(_raster.UTM.DistanceNS, newdims)) {
                base.North = _raster.UTM.North;
                base.South = _raster.UTM.South;
                _yOfs = 0.0;
            }
            // else conditionally adjust UTMs
            else {
                // Half the change goes to each side, keeping the region centred while away from
                // the raster edges.
                double shift = (newdims - DistanceNS) * 0.5;
                // new distance must be acceptable, so don't bother checking results
                ConditionalSetNorth(North + shift);
                // try and satifsy: 
                //   north = north + shift
                //   south = north - DistanceNS
                if (!ConditionalSetSouth(North - newdims)) {
                    // else try and satisfy: 
                    // 	 north = south + DistanceNS 
                    if (!ConditionalSetNorth(South + newdims)) {
                        // should never get here
                        string msg = "Critical error in SampleRegion.SampleRegion.SetDistanceNS()";
                        throw new HexSimException(msg);
                    }
                }
                // Recomputed after the edge calls so the offset matches the final north edge.
                _yOfs = _raster.UTM.North - North;
                if (_yOfs < 0) {
                    string msg = "Critical error in SampleRegion.SampleRegion.SetDistanceNS()";
                    throw new HexSimException(msg);
                }
            }
            return (newdims == val);
        }

        ///<summary>
        /// Gets a histogram of color data for the rectangular region defined in the specified rectangle.
        /// </summary>
        /// <param name="sampleRect">Rectangular region of the image data where location is the UMC offset and the Size is the Distance</param>
        private Hashtable HistogramData(Rectangle sampleRect)
        {
            Hashtable histogram = new Hashtable(256, 1.0f);
            // sample region must be inside raster data
            if (sampleRect.X < 0 || sampleRect.Y < 0 || 
                sampleRect.Y + sampleRect.Height > _raster.ImageSize.Height || 
                sampleRect.X + sampleRect.Width > _raster.ImageSize.Width) {
                // return empty table
                return histogram;
            }
            // get histogram from the raster data as an array
            // where each element represents the number of pixels with a given color
            int[] assoc = _raster.GetColorUsage(sampleRect);
            // populate hashtable
            for (int k = 0; k < assoc.Length; k++) {
                // Zero counts are skipped, so every key in the table has at least one pixel.
                if (assoc[k] > 0) {
                    if (histogram.Contains(k)) {
                        histogram[k] = (int)histogram[k] + assoc[k];
                    }
                    else {
                        histogram.Add(k, assoc[k]);
                    }
                }
            }
            return histogram;
        }

        ///<summary>
        /// Adjust coordinates correctly if they exceed boundaries of raster object.
        /// </summary>
        private void AdjustCoordinates()
        {
            // first adjust location
            if (_xOfs < 0) {
                _xOfs = 0;
            }
            else if (_xOfs + DistanceEW > _raster.UTM.DistanceEW) {
                _xOfs = _raster.UTM.DistanceEW - DistanceEW;
            }

            if (_yOfs < 0) {
                _yOfs = 0;
            }
            else if (_yOfs + DistanceNS > _raster.UTM.DistanceNS) {
                _yOfs = _raster.UTM.DistanceNS - DistanceNS;
            }

            // save new coordinates
            double ns = DistanceNS;
            double ew = DistanceEW;
            // new North coordinate based on offset
            base.North = _raster.UTM.North - _yOfs;
            // base South coordinate based on North and height
            base.South = North - ns;
            // and other coordinates
            base.West = _raster.UTM.West + _xOfs;
            base.East = West + ew;
            // notify listeners
            OnUTMChanged(new EventArgs());
        }
        #endregion
    }
}
