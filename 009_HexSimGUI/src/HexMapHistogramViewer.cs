/*
 * Draws a histogram of a float array in a window. SetData sorts the values from index 1 onward
 * into 100 equal-width bins and picks rounded axis limits and gridline spacing. Each paint then
 * recomputes the plot rectangle from the current client size and draws the title, bars, gridlines
 * and labels. SetData must run before the form is first painted, because drawing reads the bins
 * and the y scale that SetData stores.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HexSimGUI
{
    public class HexMapHistogramViewer : Form
    {
        private System.ComponentModel.IContainer components = null;

        private float _topIndent;
        private float _bottomIndent;
        private float _leftIndent;
        private float _rightIndent;
		/// <summary>
		/// Plot rectangle in pixels, recomputed on every paint; _xInc is the pixel width of one bin
		/// and _yInc the pixels per count.
		/// </summary>
		private float _xMin;
		private float _xMax;
		private float _yMin;
		private float _yMax;
		private float _xInc;
		private float _yInc;
		/// <summary>
		/// Axis ranges in data units: x spans the value range, y spans the bin counts.
		/// </summary>
		private float _xMinValue;
		private float _yMinValue;
		private float _xMaxValue;
		private float _yMaxValue;
		private int _xInterval;
		private float _yInterval;
		private string _name;
		private Font _labelFont;
		private string _label;
		private int[] _bins;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "HexMapHistogramViewer";
        }

        public HexMapHistogramViewer()
        {
            this.InitializeComponent();
            _leftIndent = 60;
            _rightIndent = 40;
            _topIndent = 40;
            _bottomIndent = 40;
            // These defaults keep _yInc finite if the form is sized before SetData runs.
            _xMaxValue = 100;
            _yMaxValue = 100;
            _xInterval = 10;
            _yInterval = 5;
        }

        public void SetData(float[] hexMap, string name)
        {
			_name = name;
			double min = Double.MaxValue;
            double max = Double.MinValue;
            // The loop starts at 1, so element 0 is left out of both the range and the bins.
            for (int i = 1; i < hexMap.Length; i++)
            {
                if (hexMap[i] > max)
                    max = hexMap[i];
                if (hexMap[i] < min)
                    min = hexMap[i];
            }

            _bins = new int[100];
            // The range is split into 100 equal bins, for example min 0 and max 50 give a binSize
            // of 0.5.
            double binSize = (max - min) / 100.0;
            for (int i = 1; i < hexMap.Length; i++)
            {
                int bin = 0;
                // If every value is equal, binSize is zero and all values land in bin 0.
                if (binSize > 0)
                    bin = (int)((hexMap[i] - min) / binSize);
                // The maximum value itself gives exactly 100, so it is folded into the last bin.
                if (bin > 99)
                    bin = 99;
                _bins[bin]++;
            }

            _yMinValue = Single.MaxValue;
            _yMaxValue = Single.MinValue;
            for (int i = 0; i < _bins.Length; i++)
            {
                if (_bins[i] < _yMinValue)
                    _yMinValue = _bins[i];
                if (_bins[i] > _yMaxValue)
                    _yMaxValue = _bins[i];
            }

            _xMinValue = (float)min;
            _xMaxValue = (float)max;

			// Rounds the top count up to a tidy value: 347 gives log10 2, reduced to 1, base 10,
			// so 34*10+10 = 350; a count of 7 uses base 1 and becomes 8.
			float yMaxPowerOf10 = (int)Math.Log10(_yMaxValue);
			if (yMaxPowerOf10 > 1)
				yMaxPowerOf10 -= 1;
            float yMaxbase = (float)Math.Pow(10, yMaxPowerOf10);
            _yMaxValue = (int)(_yMaxValue / yMaxbase) * yMaxbase + yMaxbase;

			// Gridline spacing in data units: a maximum of 250 gives a step of 25; for a maximum
			// of 10 or less the step is 1.
			_xInterval = (int)_xMaxValue > 10 ? (int)_xMaxValue / 10 : 1;
			// Splits the rounded y maximum into five steps, for example 350 into steps of 70.
			_yInterval = (int)_yMaxValue / 5f;
        }

		public void DrawHistogram(Graphics g)
		{
			SizeF tempSize = new SizeF();

            Pen histPen = new Pen(Color.Black);

            _label = String.Format("HexMap: {0}", _name);
            _labelFont = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Point, 0);

            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Near;
            strFormat.LineAlignment = StringAlignment.Center;
            tempSize = g.MeasureString(_label, _labelFont);
            g.DrawString(_label, _labelFont, Brushes.Navy, _xMin + (_xMax - _xMin) / 2 - tempSize.Width / 2, (_yMin / 2), strFormat);
            g.DrawLine(histPen, _xMin, _yMax, _xMax, _yMax);
            g.DrawLine(histPen, _xMin, _yMin, _xMin, _yMax);

            for (int j = 0; j < _bins.Length; j++)
            {
                float m = (float)_bins[j];
                // Each bar is centred in its slot. A pen as wide as the slot makes neighbouring
                // bars touch.
                float x = _xMin + _xInc / 2 + (_xInc * j);
                float y = _yMax - (_yInc * m);

                Pen p = new Pen(Brushes.Green, _xInc);

                g.DrawLine(p, x, _yMax, x, y);
            }

            float xRange = _xMaxValue - _xMinValue;
            // Pixels covered by one x step, scaled from the data range onto the plot width.
            float xIntervalLength = xRange > 0 ? (_xMax - _xMin) * _xInterval / xRange : 0;

            // Inclusive bound, so a gridline that falls exactly on the right edge is still drawn.
            for (int i = 0; Math.Floor((_xMaxValue - _xMinValue) / _xInterval) >= i; i++)
            {
                float index = _xMinValue + (i * _xInterval);
                g.DrawLine(histPen, _xMin + (i * xIntervalLength), _yMin, _xMin + (i * xIntervalLength), _yMax);
                tempSize = g.MeasureString(String.Format("{0}", index), this.Font);
                g.DrawString(String.Format("{0}", index), this.Font, Brushes.Black, _xMin + (i * xIntervalLength) - tempSize.Width / 2, _yMax + 4);
            }

            // Pixel height of one y step, normally a fifth of the plot height.
            float yIntervalLength = (_yMax - _yMin) / (_yMaxValue / _yInterval);

			for (float f = 0; f <= Math.Ceiling(_yMaxValue / _yInterval); f++)
			{
                float index = f * _yInterval;
                g.DrawLine(histPen, _xMin, (_yMax - f * yIntervalLength), _xMax, (_yMax - f * yIntervalLength));
                tempSize = g.MeasureString(String.Format("{0}", index), this.Font);
                g.DrawString(String.Format("{0}", index), this.Font, Brushes.Black, _xMin - tempSize.Width - 4, _yMax - f * yIntervalLength - (tempSize.Height / 2));
			}
        }

		private void ResizeDimensions(Graphics g)
		{
			_xMin = _leftIndent;
			_xMax = g.VisibleClipBounds.Width - _rightIndent;
			_yMin = _topIndent;
			_yMax = g.VisibleClipBounds.Height - _bottomIndent;
			_xInc = (_xMax - _xMin) / (100.0f);
			// Uses the rounded maximum, so the tallest bar stays at or below the top of the plot.
			_yInc = (_yMax - _yMin) / _yMaxValue;
		}

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
			// The dimensions must be refreshed before drawing, since DrawHistogram places
			// everything from them.
			ResizeDimensions(g);
            DrawHistogram(g);
            
            // Calling the base class OnPaint
            base.OnPaint(pe);
        }

        protected override void OnResize(EventArgs e)
        {
            // Calling the base class OnResize
            base.OnResize(e);

            // Invalidate the entire client area so that it will be redrawn
            // when the form has been resized
            Invalidate(true);
        }
    }
}
