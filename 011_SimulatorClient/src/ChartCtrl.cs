/*
 * A WinForms line-chart control that plots float series grouped by replicate number and population
 * name, and scales its y axis automatically or by key press. Add appends each value to its list
 * and, unless the user has fixed the scale, raises the y maximum to a rounded bound. On each
 * paint, ResizeDimensions maps the data range onto the client area, then Draw plots the series,
 * DrawCoordinatePlane draws the title, grid and labels over them, and DrawLegend draws last. The
 * keys +, - and 0 step the y maximum through two history lists that let a press in one direction
 * undo one in the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SimulatorClient
{
    public class ChartCtrl : UserControl
    {
        Bitmap _legend;
        /// <summary>
        /// Maps each population name to a colour index, given in order of first appearance; it also
        /// gives the legend its order and row count.
        /// </summary>
        Dictionary<string, int> _populationList;
        List<Brush> _brushColors;
        /// <summary>
        /// Values keyed first by replicate number, then by population name; a value's position in
        /// its list fixes its x position.
        /// </summary>
        Dictionary<int, Dictionary<string, List<float>>> _series;
        string _label;
        float _topIndent;
        float _bottomIndent;
        float _leftIndent;
        float _rightIndent;
        /// <summary>
        /// Pixel bounds of the plot area, set in ResizeDimensions; _yMax is the bottom edge,
        /// because screen y grows downward.
        /// </summary>
        float _xMin;
        float _xMax;
        float _yMin;
        float _yMax;
        /// <summary>
        /// Pixels per data unit on each axis: _xInc per step index, _yInc per unit of value.
        /// </summary>
        float _xInc;
        float _yInc;
        /// <summary>
        /// Earlier y maxima kept as undo stacks: a decrease pushes onto the larger list and an
        /// increase pops from it first, and the reverse, so alternating presses return to exact
        /// earlier values.
        /// </summary>
        LinkedList<float> _previousLargerYMaxValues;
        LinkedList<float> _previousSmallerYMaxValues;

        // data max values that users can specify.
        float _xMaxValue;
        float _yMaxValue;
        bool _usersMaxValue; // if set, user does not want the chart to figure out the yInterval.
        int _xInterval;
        float _yInterval;
        /// <summary>
        /// Number of y grid intervals; DrawCoordinatePlane draws this many plus one labelled lines.
        /// </summary>
        int _graphYIntervals; // 5 + 1: 5 intervals and 6 numbers

        Font _labelFont;
        bool _firstAdd;
        LegendPosition _legendPosition;

        private System.ComponentModel.IContainer components;

        public float XMaxValue
        {
            set
            {
                _xMaxValue = value;
                // _xInc set here is overwritten from the current client size by ResizeDimensions
                // on every paint.
                _xInc = (_xMax - _xMin) / _xMaxValue;
            }
        }
        public int XInterval
        {
            set
            {
                _xInterval = value;
            }
        }
        public string Label
        {
            set
            {
                _label = value;
            }
        }
        public ChartCtrl()
        {
            InitializeComponent();
            // DoubleBuffered prevents flickering of chart that occurrs when mouse moves in chart area.
            this.DoubleBuffered = true;
            _populationList = new Dictionary<string, int>();
            _series = new Dictionary<int, Dictionary<string, List<float>>>();
            _previousLargerYMaxValues = new LinkedList<float>();
            _previousSmallerYMaxValues = new LinkedList<float>();
            // Runs before the default fields below are set, and leaves _firstAdd true so the first
            // Add resets the y scale.
            ChartReset();

            _leftIndent = 35; // y label
            _rightIndent = 20;
            _topIndent = 40; // label
            _bottomIndent = 30; // x label
            _xMaxValue = 100f;
            _yMaxValue = 100f;
            _usersMaxValue = false;
            _xInterval = 10;
            _yInterval = 20f;
            _label = "Default";
            // With _yMaxValue 100 and _yInterval 20, this gives the labels 0, 20, ..., 100.
            _graphYIntervals = 5; // 5 + 1
            // Ten colours; population colour indexes wrap around, so the eleventh population is
            // drawn blue again.
            _brushColors = new List<Brush>();
            _brushColors.Add(Brushes.Blue);
            _brushColors.Add(Brushes.Maroon);
            _brushColors.Add(Brushes.Gold);
            _brushColors.Add(Brushes.Green);
            _brushColors.Add(Brushes.Magenta);
            _brushColors.Add(Brushes.GreenYellow);
            _brushColors.Add(Brushes.DarkTurquoise);
            _brushColors.Add(Brushes.Red);
            _brushColors.Add(Brushes.Orange);
            _brushColors.Add(Brushes.SteelBlue);
            _legendPosition = LegendPosition.upperleft;
        }
        public LegendPosition LegendLocation
        {
            set
            {
                _legendPosition = value;
                //
                // Makes sure that the graph is redrawn with the new legend position.
                this.Invalidate(true);
            }
        }
        public void ResetYInterval()
        {
            // Only lets the next Add raise the maximum again; the current maximum stays until a
            // value above it arrives.
            _usersMaxValue = false;
        }
        public void DecreaseYInterval()
        {
            _usersMaxValue = true;
            // Saves the current maximum so a later increase can restore it.
            _previousLargerYMaxValues.AddLast(_yMaxValue);

            if (_previousSmallerYMaxValues.Count > 0)
            {
                _yMaxValue = _previousSmallerYMaxValues.Last.Value;
                _previousSmallerYMaxValues.RemoveLast();
            }
            else
            {
                // Takes 80%, truncates, and rounds down to a multiple of 10: 100 becomes 80. For
                // 12 the result is 9, below 10, so the maximum stays and the value just pushed is
                // removed again.
                float newMaxValue = (int)(_yMaxValue * .8f) - (int)(_yMaxValue * .8f) % 10;
                if (newMaxValue >= 10)
                {
                    _yMaxValue = newMaxValue;
                }
                else
                {
                    _previousLargerYMaxValues.RemoveLast();
                }
            }
            // The interval is one fifth of the truncated maximum, e.g. 80 gives 16.
            _yInterval = (ulong)_yMaxValue / (float)_graphYIntervals;
            this.Invalidate(true);
        }
        public void IncreaseYInterval()
        {
            _usersMaxValue = true;
            _previousSmallerYMaxValues.AddLast(_yMaxValue);
            if (_previousLargerYMaxValues.Count > 0)
            {
                _yMaxValue = _previousLargerYMaxValues.Last.Value;
                _previousLargerYMaxValues.RemoveLast();
            }
            else
            {
                // Takes 120%, truncates, and goes up to the next multiple of 10 above: 100 gives
                // 120, then (12 + 1) * 10 = 130.
                float newMaxValue = ((ulong)(_yMaxValue * 1.2f) / 10 + 1) * 10;
                if (newMaxValue > _yMaxValue)
                {
                    _yMaxValue = newMaxValue;
                }
                else
                {
                    // No growth was possible, so the entry pushed above is dropped and the history
                    // keeps no step that changed nothing.
                    _previousSmallerYMaxValues.RemoveLast();
                }
            }
            _yInterval = (ulong)_yMaxValue / (float)_graphYIntervals;
            this.Invalidate(true);
        }
        public void ChartReset()
        {
            _populationList.Clear();
            _series.Clear();
            _previousLargerYMaxValues.Clear();
            _previousSmallerYMaxValues.Clear();
            // Repaints at once so the cleared chart shows empty.
            this.Refresh();
            _firstAdd = true;
        }
        public void Add(string popName, int repNum, int step, float value)
        {
            if (!_populationList.ContainsKey(popName))
            {
                // Wraps once there are more populations than colours.
                int colorIndex = _populationList.Count % _brushColors.Count;
                _populationList.Add(popName, colorIndex);
            }

            if ( !_series.ContainsKey(repNum) )
            {
                Dictionary<string, List<float>> popSeries = new Dictionary<string, List<float>>();
                popSeries.Add(popName, new List<float>());
                popSeries[popName].Add(value);
                _series.Add(repNum, popSeries);
            }
            else
            {
                var popSeries = _series[repNum];
                if (!popSeries.ContainsKey(popName))
                {
                    popSeries.Add(popName, new List<float>());
                }
                popSeries[popName].Add(value);
            }

            // The first value after a reset drops any fixed scale and starts the maximum at 0. A
            // zero is replaced by 1 only for the scaling below, after it has been stored, so the
            // series still holds 0.
            if (_firstAdd)
            {
                _usersMaxValue = false;
                _yMaxValue = 0;
                if (value == 0)
                {
                    value = 1f;
                }
                _firstAdd = false;
            }

            if ((!_usersMaxValue) && (value > _yMaxValue))
            {
                // Picks a rounding step of 5 times a power of ten. For 347, log10 is 2.54, so the
                // power is 2, lowered to 1, giving a step of 50, a maximum of ceil(347/50) * 50 =
                // 350 and an interval of 70. For 8, the power is 0, the step 5, the maximum 10.
                int power = Math.Max(0, (int)(Math.Log10(value)));
                if (power > 1)
                {
                    power--; // interval must be d/10 * 10
                }
                float interval = (float)Math.Pow(10, power) * 5;

                _yMaxValue = (float)Math.Ceiling(value / interval) * interval;
                // Five intervals, to match _graphYIntervals.
                _yInterval = (int)_yMaxValue / 5f;
            }
        }
        private void DrawCoordinatePlane(Graphics g, Pen p)
        {
            SizeF stringSize;
            stringSize = new SizeF();

            // A bold title font; the title is centred over the plot area, halfway between the top
            // edge and _yMin.
            _labelFont = new Font("Microsoft Sans Serif", 15f, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Near;
            f.LineAlignment = StringAlignment.Center;
            stringSize = g.MeasureString(_label, _labelFont);
            g.DrawString(_label, _labelFont, Brushes.Navy, _xMin + ((_xMax - _xMin) / 2) - (stringSize.Width / 2), _yMin / 2, f);
            g.DrawLine(p, _xMin, _yMax, _xMax, _yMax);
            g.DrawLine(p, _xMin, _yMin, _xMin, _yMax);

            // With _xMaxValue 100 and _xInterval 10 this gives 10 intervals, so the loop draws 11
            // vertical lines labelled 0 to 100.
            float xMaxIntervals = _xMaxValue / _xInterval;
            float xLabelIncrement = (_xMax - _xMin) / xMaxIntervals;
            for (int i = 0; i <= xMaxIntervals; i++)
            {
                int labelValue = i * _xInterval;
                g.DrawLine(p, _xMin + (i * xLabelIncrement), _yMin, _xMin + (i * xLabelIncrement), _yMax);
                stringSize = g.MeasureString($"{labelValue}", this.Font);
                g.DrawString($"{labelValue}", this.Font, Brushes.Black, _xMin + (i * xLabelIncrement) - (stringSize.Width / 2f), _yMax + 4f);
            }

            // Pixel spacing per y interval: height divided by the number of intervals, e.g. 350 /
            // 70 = 5 intervals.
            float yLabelIncrement = (_yMax - _yMin) / (_yMaxValue / _yInterval);
            for (float i = 0; i <= _graphYIntervals; i++)
            {
                // Labels rise from 0 at the bottom edge by _yInterval per grid line, each one
                // right-aligned to the left of the axis.
                float labelValue = i * _yInterval;
                g.DrawLine(p, _xMin, _yMax - (i * yLabelIncrement), _xMax, _yMax - (i * yLabelIncrement));
                stringSize = g.MeasureString($"{labelValue}", Font);
                g.DrawString($"{labelValue}", Font, Brushes.Black, _xMin - stringSize.Width - 4, _yMax - (i * yLabelIncrement) - (stringSize.Height / 2f));
            }
        }
        private void DrawLegend(Graphics g)
        {
            Brush brush;

            float maxStringWidth = 0;
            List<string> keys = new List<string>(_populationList.Keys);
            for (int i = 0; i < _populationList.Count; i++)
            {
                string popName = keys[i];
                SizeF size = g.MeasureString(popName, this.Font);
                if (size.Width > maxStringWidth)
                {
                    maxStringWidth = size.Width;
                }
            }

            // The width leaves room for the 10-pixel swatch at x 5 and the text at x 25; each row
            // is 20 pixels tall, plus a 5-pixel margin.
            _legend = new Bitmap((int)(maxStringWidth) + 30, (_populationList.Count * 20) + 5);
            Graphics drawer = Graphics.FromImage(_legend);
            drawer.Clear(Color.GhostWhite);

            int x = 5;
            int y = 5;
            for (int i = 0; i < _populationList.Count; i++)
            {
                string popName = keys[i];
                // With several replicates of a single population, Draw colours lines by replicate,
                // so the legend swatch is black instead of one replicate's colour.
                if ((_series.Count > 1) && (_populationList.Count == 1))
                {
                    brush = Brushes.Black;
                }
                else
                {
                    brush = _brushColors[_populationList[popName] % _brushColors.Count];
                }
                drawer.FillRectangle(brush, x, y + 2, 10, 10);
                drawer.DrawString(popName, Font, Brushes.Black, x + 20, y);
                y += 20;
            }
            drawer.DrawRectangle(Pens.Black, 0, 0, _legend.Width - 1, _legend.Height - 1);

            // Each position is inset 5 pixels from the matching corner of the plot area; the none
            // position never reaches here, because OnPaint skips the call.
            if (_legendPosition == LegendPosition.upperleft)
            {
                g.DrawImage(_legend, _xMin + 5, _yMin + 5);
            }
            else if (_legendPosition == LegendPosition.upperright)
            {
                g.DrawImage(_legend, _xMax - _legend.Width - 5, _yMin + 5);
            }
            else if (_legendPosition == LegendPosition.lowerright)
            {
                g.DrawImage(_legend, _xMax - _legend.Width - 5, _yMax - _legend.Height - 5);
            }
            else if (_legendPosition == LegendPosition.lowerleft)
            {
                g.DrawImage(_legend, _xMin + 5, _yMax - _legend.Height - 5);
            }
        }
        private void ResizeDimensions(Graphics g)
        {
            // Wider left margins leave room for longer y labels.
            if (_yMaxValue >= 10000000)
            {
                _leftIndent = 100;
            }
            else if (_yMaxValue >= 1000000)
            {
                _leftIndent = 80;
            }
            else if (_yMaxValue >= 10000)
            {
                _leftIndent = 50;
            }
            else
            {
                _leftIndent = 35;
            }

            //
            // these numbers are based off the pixel values
            _xMin = _leftIndent;
            _yMin = _topIndent;
            _xMax = this.ClientSize.Width - _rightIndent;
            _yMax = this.ClientSize.Height - _bottomIndent;
            _xInc = (_xMax - _xMin) / _xMaxValue;
            // Maps the range 0.._yMaxValue onto the plot height before _yMax is moved down one
            // pixel.
            _yInc = (_yMax - _yMin) / _yMaxValue;
            _yMax += 1;
        }
        private void Draw(Graphics g)
        {
            Brush brush;

            List<int> replicates = new List<int>(_series.Keys);
            for (int r = 0; r < replicates.Count; r++)
            {
                var popSeries = _series[replicates[r]];

                List<string> popNames = new List<string>(popSeries.Keys);
                for (int p = 0; p < popNames.Count; p++)
                {
                    string popName = popNames[p];
                    // Same colour rule as the legend: with several replicates of a single
                    // population, each replicate gets its own colour.
                    if ((_series.Count > 1) && (_populationList.Count == 1))
                    {
                        brush = _brushColors[r % _brushColors.Count];
                    }
                    else
                    {
                        brush = _brushColors[_populationList[popName] % _brushColors.Count];
                    }

                    float previousX = 0;
                    float previousY = 0;
                    for (int s = 0; s < popSeries[popName].Count; s++)
                    {
                        float value = popSeries[popName][s];

                        // The x position comes from the index of the value in its list, scaled by
                        // _xInc.
                        float x = _xMin + (_xInc * s);
                        float y = _yMax - (_yInc * value);

                        // z: 1
                        //
                        // yMax ------               crosses yMin
                        // yMin ------
                        if (y >= _yMin)
                        {
                            // If the previous point was above the top, the segment start moves to
                            // where it crosses _yMin. For previous (100, 20), current (110, 60)
                            // and _yMin 40: previousX += (20 / 40) * 10 = 105. At s 0, previousY
                            // is 0, so this runs, but the s > 0 check below keeps anything from
                            // being drawn.
                            if (previousY < _yMin)
                            {
                                previousX += (((_yMin - previousY) / (y - previousY)) * (x - previousX));
                                previousY = _yMin;
                            }
                            if (s > 0) // need at least 2 points to draw a line
                            {
                                Pen pen = new Pen(brush);
                                pen.Width = 4;
                                g.DrawLine(pen, previousX, previousY, x, y);
                            }
                        }
                        //
                        // z: 2
                        //
                        // yMax ------               crosses yMin
                        // yMin ------
                        else if (previousY >= _yMin)
                        {
                            float yIntersection = _yMin;
                            float xIntersection = previousX + (((previousY - _yMin) / (previousY - y)) * (x - previousX));
                            Pen pen = new Pen(brush);
                            pen.Width = 4;
                            g.DrawLine(pen, previousX, previousY, xIntersection, yIntersection);
                        }
                        // The unclipped point is kept, so the next segment works out its own
                        // crossing.
                        previousX = x;
                        previousY = y;
                    }
                }
            }
        }
        protected override void OnResize(EventArgs e)
        {
            // Layout is not computed here; ResizeDimensions recomputes it from ClientSize on every
            // paint.
            base.OnResize(e);
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (_series != null)
            {
                Graphics g = pe.Graphics;
                // Must run before Draw and DrawCoordinatePlane, which read the pixel bounds and
                // scales it sets.
                ResizeDimensions(g);
                Draw(g);
                // Drawn after the data, so grid lines and labels sit on top of the series lines.
                DrawCoordinatePlane(g, new Pen(Color.Black));
                if ((_legendPosition != LegendPosition.none) && (_populationList.Count != 0))
                {
                    DrawLegend(g);
                }
            }
            base.OnPaint(pe);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                // Plus zooms in by lowering the y maximum; minus raises it; 0 returns to automatic
                // scaling.
                case Keys.Oemplus:
                case Keys.Add:
                    {
                        this.DecreaseYInterval();
                        // Refresh paints at once; the methods above only invalidate.
                        this.Refresh();
                        break;
                    }
                case Keys.OemMinus:
                case Keys.Subtract:
                    {
                        this.IncreaseYInterval();
                        this.Refresh();
                        break;
                    }
                case Keys.D0:
                    {
                        this.ResetYInterval();
                        this.Refresh();
                        break;
                    }
            }
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }

        #endregion
    }
}
