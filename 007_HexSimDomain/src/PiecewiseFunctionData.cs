using System;
using System.Collections.Generic;

namespace HexSimDomain
{
    /// <summary>
    /// Stores one y value per integer time step, kept in ascending key order. Values are held
    /// unscaled; ScaleFactor is applied on read and removed on write.
    /// </summary>
    public class PiecewiseFunctionData : System.ICloneable
    {
        #region Public members
        /// <summary>
        /// xValues are time steps
        /// </summary>
        public IList<int> Xvalues
        {
            // Ascending order, from the SortedList keys. The list is read-only.
            get { return _dataPoints.Keys; }
        }

        public double ScaleFactor
        {
            get { return this._scaleFactor; }
            set
            {
                if (value != 0.0)
                {
                    this._scaleFactor = value;
                }
            }
        }

        public double MinimumValidY
        {
            get { return this._minValidY; }
            set
            {
              this._minValidY = value;
            }
        }
        public double MaximumValidY
        {
            get { return this._maxValidY; }
            set
            {
               this._maxValidY = value;
            }
        }
        #endregion
        #region Private members
        private SortedList<int, double> _dataPoints;
        private double _scaleFactor = 1.0;
        /// <summary>
        /// The defaults span the whole double range, so no limit applies until one is set.
        /// </summary>
        private double _minValidY = double.MinValue;
        private double _maxValidY = double.MaxValue;
        #endregion

        #region Constructor
        public PiecewiseFunctionData()
        {
            this._dataPoints = new SortedList<int, double>();
        }
        #endregion

        #region Public interface

        /// <summary>Clone does a deep copy</summary>
        public object Clone()
        {
            PiecewiseFunctionData retVal = new PiecewiseFunctionData();
            retVal._dataPoints = new SortedList<int, double>();
            retVal._scaleFactor = this._scaleFactor;
            retVal._minValidY = this._minValidY;
            retVal._maxValidY = this._maxValidY;
            foreach (int key in this._dataPoints.Keys)
            {
                // Each point is copied as its stored unscaled value, together with the
                // ScaleFactor and the valid-Y limits.
                retVal._dataPoints.Add(key, this._dataPoints[key]);
            }

            return retVal;
        }
        /*********************************************************************
         * PUBLIC INTERFACE: Methods
         *********************************************************************/
        /// <summary>
        /// Clear all contents from the PiecewiseFunction
        /// </summary>
        public void clear()
        {
            this._dataPoints.Clear();
        }
        /// <summary>
        /// Returns the Y value for x
        /// </summary>
        /// <param name="x">Time step</param>
        /// <param name="defaultY">Default Y value, returned if x does not exist.</param>
        public double getY(int x, double defaultY)
        {
            // retrieve actual unscaled value.
            double val = this.getUnscaledY(x, defaultY);

            // if there's a scale factor, multiply value, otherwise return (to 6 decimal places).
            if (this._scaleFactor != 1.0)
            {
                // Rounding to 6 places trims float noise: 0.1 * 3 gives 0.30000000000000004, which
                // becomes 0.3. With a factor of 1.0 no rounding is done.
                val = Math.Round(val * this.ScaleFactor, 6);
            }

            return val;
        }

        /// <summary>
        /// Returns the Y value for x without scale factor
        /// </summary>
        /// <param name="x">Time step</param>
        /// <param name="defaultY">Default Y value, returned if x does not exist.</param>
        public double getUnscaledY(int x, double defaultY)
        {
            double val = defaultY;
            // Only an exact x matches. There is no interpolation between points, and any other x
            // returns defaultY.
            if (this._dataPoints.ContainsKey(x))
            {
                val = this._dataPoints[x];
            }
            return val;
        }

        /// <summary>
        /// Sets x at new y value
        /// </summary>
        /// <param name="x">Time step</param>
        /// <param name="y">Value</param>
        public void setDataPoint(int x, double y)
        {
            // default value for y is non-scaled y
            double yUnscaled = y;

            // if a scale factor is set then divide to get unscaled value (to 6 dec places).
            if ((this._scaleFactor != 1) && (this._scaleFactor != 0))
            {
                // The stored value is rounded, so a round trip can drift. y = 1 with factor 3
                // stores 0.333333, which reads back as 0.999999. A zero factor stores y as given,
                // avoiding a divide by zero.
                yUnscaled = Math.Round(y / this._scaleFactor, 6);
            }
            this.setUnscaledDataPoint(x, yUnscaled);
        }

        /// <summary>
        /// Sets x at new non-scaled y value
        /// </summary>
        public void setUnscaledDataPoint(int x, double y)
        {
            // Keeps one point per x: an existing x is overwritten, a new one is inserted.
            if (this._dataPoints.ContainsKey(x))
            {
                this._dataPoints[x] = y;
            }
            else
            {
                this._dataPoints.Add(x, y);
            }
        }

        /// <summary>Removes the data point for x</summary>
        public void removeDataPoint(int x)
        {
            // Removing an absent x does nothing.
            if (this._dataPoints.ContainsKey(x))
            {
                this._dataPoints.Remove(x);
            }
        }

        /// <summary>
        /// Verifies that y value for specified x key is valid, considering the limits _minValidY and _maxValidY
        /// If it is not, returns a MethodResult with an error indicating limits.
        /// </summary>
        /// <returns>Valid</returns>
        public MethodResult IsValidValue(int xKey)
        {
            MethodResult results = new MethodResult(true);

            if (!this._dataPoints.ContainsKey(xKey))
            { // No value specified for this xKey
                string msg = string.Format("No data found for specified xKey={0}.", xKey);
                results.SetStatus(MethodResult.FailLevel.Error, msg);
            }
            else if ((this._dataPoints[xKey] < this._minValidY) || (this._dataPoints[xKey] > this._maxValidY))
            {
                // The limits are multiplied by ScaleFactor so the message shows them in the same
                // units as getY.
                string msg = string.Format("For x={0}, Y-value must be within the range [{1}, {2}].", xKey, this._minValidY * this.ScaleFactor, this._maxValidY * this.ScaleFactor);
                results.SetStatus(MethodResult.FailLevel.Error, msg);
            }
            return results;
        }

        /// <summary>
        /// Confirms that Function contains at least one value.
        /// </summary>
        /// <returns>Valid</returns>
        public MethodResult ValidNumberOfDataPoints()
        {
            MethodResult results = new MethodResult(true);

            if (this._dataPoints.Count < 1)
            {
                results.SetStatus(MethodResult.FailLevel.Error, "No data value x-y pairs specified.");
            }
            return results;
        }

        /// <summary>
        /// Confirms that all values in dataPoints are valid for simulation.
        /// </summary>
        /// <returns>Valid</returns>
        public MethodResult ValidForSimulation()
        {
            MethodResult results = this.ValidNumberOfDataPoints();

            // Per-point checks run only when at least one point exists.
            if (results)
            { // only run checks if we have a valid number of data points

                // count the number of x-y pair errors
                int errCount = 0;

                // check each x-y pair for simulation validity
                foreach (int key in this._dataPoints.Keys)
                {
                    // Only the count of failures is kept; the messages from each point are
                    // dropped.
                    if (!this.IsValidValue(key))
                    {
                        errCount++;
                    }
                }

                // Set up error message if necessary
                if (errCount > 0)
                {
                    // For one failure this gives "Error in 1 x-y data pair."; for three it gives
                    // "Errors in 3 x-y data pairs."
                    string msg = string.Format("Error{1} in {0} x-y data pair{1}.", errCount, (errCount > 1) ? "s" : "");
                    results.SetStatus(MethodResult.FailLevel.Error, msg);
                }
            }

            return results;
        }
        #endregion
    }
}
