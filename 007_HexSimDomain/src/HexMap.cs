using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;


namespace HexSimDomain
{
	/// <summary>HexMapHistory details the history of the spatial data.</summary>
	public class HexMapHistory
	{
		const string _historyToken = "HISTORY";
		private double _rasterPixEdge;
		private double _pixelSize;
		private string _sourcefile;
		private PixelCategories _habitats;
		private HexDimensions _hexPixels;
		private System.Drawing.Point _pixelOrigin;
		private double _offsetX;
		private double _offsetY;

		public string SourceFile
		{
			get { return _sourcefile; }
			set { _sourcefile = value; }
		}
		public double RasterPixelEdge
		{
			get { return _rasterPixEdge; }
			set { _rasterPixEdge = value; }
		}
		/// <summary>PixelSize is the edge length of the spatial data in source grid units.</summary>
		public double PixelSize
		{
			get { return _pixelSize; }
		}
		/// <summary>HexPixels is the dimensions of a model unit hexagon in raster pixel units.</summary>
		public HexDimensions HexPixels
		{
			get { return _hexPixels; }
		}
		public Point PixelOrigin
		{
			get { return _pixelOrigin; }
			set { _pixelOrigin = value; }
		}
		public double XOffset
		{
			get { return _offsetX; }
			set { _offsetX = value; }
		}
		public double YOffset
		{
			get { return _offsetY; }
			set { _offsetY = value; }
		}
		public PixelCategories Habitats
		{
			get { return _habitats; }
			set { _habitats = value; }
		}

		public HexMapHistory()
		{
			_hexPixels = new HexDimensions(CoordinateType.pixels);
			_habitats = new PixelCategories();
		}
		/// <summary>GetHistory retrieves the History from a .hxn file.</summary>
		public static HexMapHistory GetHistory(string fileFullName)
		{
			FileStream fs = new FileStream(fileFullName, FileMode.Open);
			BinaryReader br = new BinaryReader(fs);

			HexMap hexMap = new HexMap();
			hexMap.ReadHxnHeader(br);  // read the spatial data header
			GridDimensions griddims = new GridDimensions(hexMap.Rows, hexMap.Columns, hexMap.Narrow);
			// Skip the score block, which holds HexCount + 1 four-byte floats, to land on the
			// history section.
			br.BaseStream.Seek((griddims.HexCount + 1) * 4, SeekOrigin.Current);
			HexMapHistory hist = new HexMapHistory();
			hist.ReadHistory(br); // read the spatial data history

			br.Close();
			fs.Close();

			return hist;
		}
		/// <summary>ReadHistory reads the history from a hexagon map file. Return true if successful.</summary>
		public bool ReadHistory(BinaryReader input)
		{
			char[] tokenCharacters = _historyToken.ToCharArray(0, _historyToken.Length);

			// An empty stream after the scores means the file has no history, which is reported as
			// failure rather than thrown.
			if (input.PeekChar() == -1)
				return false;

			uint i;
			for (i = 0; i < tokenCharacters.Length; ++i)
			{
				char cRead = input.ReadChar();
				if (cRead != tokenCharacters[i])
					return false;
			}

			// Names are written as length, characters, then a trailing '\0', so one more character
			// than the length is consumed.
			uint nameLength = input.ReadUInt32();
			input.ReadChars((int)nameLength + 1);

			// The series name and time step are read only to advance the stream; they are not
			// kept.
			input.ReadUInt32();	// read the time step
			nameLength = input.ReadUInt32();
			char[] nametext = input.ReadChars((int)nameLength + 1);

			// Drop the terminating '\0' so the stored name has exactly nameLength characters.
			_sourcefile = new string(nametext, 0, (int)nameLength);
			_hexPixels.Width = input.ReadDouble();

			_rasterPixEdge = input.ReadDouble();
			// The field order here must match WriteHistory exactly, including this placeholder
			// uint.
			input.ReadUInt32(); // unused
			_pixelSize = input.ReadDouble();

			_pixelOrigin.X = input.ReadInt32();
			_pixelOrigin.Y = input.ReadInt32();
			_offsetX = input.ReadDouble();
			_offsetY = input.ReadDouble();

			// The habitat categories close the history, so this result decides the overall return
			// value.
			return _habitats.ReadFile(input);
		}

		public bool WriteHistory(BinaryWriter output, string seriesName, uint seriesStep)
		{
			bool success = true;
			char[] token = _historyToken.ToCharArray(0, _historyToken.Length);

			output.Write(token);
			// The length excludes the '\0' written after the characters, matching the +1 in
			// ReadHistory.
			output.Write(seriesName.Length);
			token = seriesName.ToCharArray(0, seriesName.Length);
			output.Write(token);
			output.Write('\0');
			output.Write(seriesStep);

			// A null source file is written as an empty name so the length prefix stays valid.
			if (_sourcefile == null)
				_sourcefile = "";

			output.Write(_sourcefile.Length);
			token = _sourcefile.ToCharArray(0, _sourcefile.Length);
			output.Write(token);
			output.Write('\0');
			output.Write(HexPixels.Width);

			output.Write(_rasterPixEdge);
			output.Write(0u); // unused
			output.Write(_pixelSize);
			output.Write(PixelOrigin.X);
			output.Write(PixelOrigin.Y);
			output.Write(_offsetX);
			output.Write(_offsetY);

			success = _habitats.SaveToFile(output);
			return success;
		}

		private void SetHexDimensions(double pixel_size, double hex_area)
		{
			_rasterPixEdge = pixel_size;
			// The hexagon area is converted from squared grid units to squared raster pixels, e.g.
			// 100 area with edge 2 gives 25 pixels.
			_hexPixels.Area = hex_area / (_rasterPixEdge * _rasterPixEdge);
		}
		private void RasterToGridOffsets(DoublePair offsets)
		{
			_offsetX = offsets.First;
			_offsetY = offsets.Second;
		}
	}

	/// <summary>
	/// HexMap holds hexagonal spatial data for a time step.
	/// The .hxn file has:
	/// start token
	/// uint Version
	/// uint Rows
	/// uint HexCols
	/// bool Narrow
	/// float Max score, float Min score (version greater than 6)
	/// 
	/// float Score for (HexCount + 1) hexagons
	/// 
	/// History (see HexMapHistory)
	/// 
	/// Version less than 7 is DeprecatedFormat.
	/// Version less than 6 is not supported.
	/// </summary>
	public class HexMap : SpatialDataTimeStep
	{
		private static string _fileSuffix = ".hxn";
		private const string _token = "PATCH_HEXMAP";
		private const uint _fileVersion = 8;
		private const uint _otherSupportedVersion = 6;
		private uint _version;
		private HexMapHistory _history;
		private float _maximumScore;
		private float _minimumScore;
		const string _historyToken = "HISTORY";
		WorkspaceManager _wsm;
		private uint _rows;
		private uint _columns;
		private bool _narrow;

		#region Properties
		public static string FileSuffix
		{
			get { return _fileSuffix; }
		}
		public uint FileVersion
		{
			get { return _fileVersion; }
		}
		/// <summary>Version is the version number read from a .hxn file. </summary>
		public uint Version
		{
			get { return _version; }
		}
		/// <summary>History is the history of the spatial data used to create this HexMap. </summary>
		public HexMapHistory History
		{
			get { return _history; }
		}
		public float MaxScore
		{
			get { return _maximumScore; }
			set { _maximumScore = value; }
		}
		public float MinScore
		{
			get { return _minimumScore; }
			set { _minimumScore = value; }
		}
		public override string TimeStepPath
		{
			get { return base.TimeStepPath; }
			set { base.TimeStepPath = value; }
		}
		public override bool DataLoaded
		{
			get { return false; }
		}
		public uint Rows
		{
			get { return _rows; }
		}
		public uint Columns
		{
			get { return _columns; }
		}
		public bool Narrow
		{
			get { return _narrow; }
		}
		#endregion

		public enum MovingWindowMethod
		{
			[Description("Mean")]
			Mean = 0,
			[Description("Mode")]
			Mode = 1,
			[Description("Sum")]
			Sum = 2
		}
		public enum StreamInteractionMethod
		{
			[Description("Mean")]
			Mean = 0,
			[Description("Sum")]
			Sum = 1
		}

		public HexMap()
			: this(0, null)
		{
		}
		public HexMap(uint timestep, WorkspaceManager sdMgr)
			: base(timestep)
		{
			_wsm = sdMgr;
			_history = new HexMapHistory();
			// The inverted range (max at MinValue, min at MaxValue) marks that no score has been
			// seen yet.
			_maximumScore = Single.MinValue;
			_minimumScore = Single.MaxValue;
			_version = _fileVersion;
		}
		public override SpatialDataTimeStep Copy()
		{
			HexMap copy = (HexMap)base.Copy();

			return copy;
		}

		#region Public methods

		/// <summary>ClearSpatialData frees allocated resources in a HexMap.</summary>
		public override void ClearSpatialData()
		{
		}
		public override void AssignTimeStepPath(string seriesName, uint seriesStep)
		{
			TimeStepPath = "";
			if (_wsm.CurrentWorkspaceIsValid)
				TimeStepPath = string.Format("{0}{1}{2}{1}{2}.{3}{4}",
					_wsm.CurrentWorkspace.HexagonsDir, System.IO.Path.DirectorySeparatorChar, seriesName, seriesStep, FileSuffix);
		}
		public void FindScoreRange(float[] scores)
		{
			_maximumScore = Single.MinValue;
			_minimumScore = Single.MaxValue;
			// For a null or empty array the range stays inverted.
			if (scores == null || scores.Length == 0)
				return;

			// Index 0 is skipped: score arrays carry one extra leading slot that is not a hexagon.
			for (int i = 1; i < scores.Length; ++i)
			{
				if (scores[i] > _maximumScore)
					_maximumScore = scores[i];
				if (scores[i] < _minimumScore)
					_minimumScore = scores[i];
			}
		}
		public static void TruncateRawValues(float[] scores)
		{
			// Starts at 1 for the same reason, leaving the extra leading slot untouched.
			for (uint i = 1; i < scores.Length; ++i)
			{
				scores[i] = GetTruncatedValue(scores[i]);
			}
		}
		public static float GetTruncatedValue(float rawValue)
		{
			return rawValue;
		}
		/// <summary>ReplaceScoreRanges replaces HexMap score values that are in a array of scores
		/// Required: rTable[LoInterval] = bool; rTable[LoValue] = float; rTable[HiValue] = float;
		///   rTable[HiInterval] = bool; rTable[NewValue] = float.
		/// Returns a failed result if there was an exception thrown</summary>
		public MethodResult ReplaceScoreRanges(DataTable replacementTable)
		{
			MethodResult result = new MethodResult(true);

			try
			{
				HexMapIO hmIO = new HexMapIO(_wsm.Grid);
				// Read this HXN file into a scores array
				float[] scores = hmIO.LoadHexMap(this);

				// Truncate the score values to match .HXN values.
				TruncateRawValues(scores);

				// Search the replacement scores in the replacement table for each score and replace them.
				bool hexmapCollectionChanged = false;
				// Unlike the range search, this loop also passes slot 0 through the replacement
				// table.
				for (int i = 0; i < scores.Length; ++i)
				{
					float newVal = GetReplacementScore(scores[i], replacementTable);
					if (scores[i] != newVal)
					{
						scores[i] = newVal;
						hexmapCollectionChanged = true;
					}
				}
				// The file is rewritten only when at least one value changed.
				if (hexmapCollectionChanged)
				{
					// Find the new maximum and minimum scores
					FindScoreRange(scores);

					result = hmIO.SaveHexMap(this, scores);
				}
			}
			catch (Exception exc)
			{
				result.Status = false;
				result.Text = "Spatial Data Value Replacement failed for series step " + TimeStep.ToString() + "\nAn exception occurred:\n" + exc.ToString();
			}
			return result;
		}
		public MethodResult ScaleScoreRange(float newMin, float newMax)
		{
			MethodResult result = new MethodResult(true);

			try
			{
				// Truncate the score range values to match .HXN values.
				float oldMin = GetTruncatedValue(_minimumScore);
				float oldMax = GetTruncatedValue(_maximumScore);

				HexMapIO hmIO = new HexMapIO(_wsm.Grid);
				// Read this HXN file into a scores array
				float[] scores = hmIO.LoadHexMap(this);
				TruncateRawValues(scores);

				// An old range of zero would divide every rescaled value by zero and give NaN or
				// infinity, so such a map is refused and left unchanged.
				float oldRange = oldMax - oldMin;
				float newRange = newMax - newMin;
				if (oldRange == 0)
				{
					result.Status = false;
					result.Text = "Spatial Data Value Scaling failed for series step " + TimeStep.ToString() + "\nThe current score range is zero.";
					return result;
				}
				for (int i = 0; i < scores.Length; ++i)
				{
					float val = scores[i];
					// Linear map from old to new range, e.g. old 0..10 to new 0..100 sends 5 to
					// 50.
					float newVal = (((val - oldMin) / oldRange) * newRange) + newMin;
					scores[i] = newVal;
				}

				// Find the new maximum and minimum scores
				FindScoreRange(scores);

				result = hmIO.SaveHexMap(this, scores);
			}
			catch (Exception exc)
			{
				result.Status = false;
				result.Text = "Spatial Data Value Scaling failed for series step " + TimeStep.ToString() + "\nAn exception occurred:\n" + exc.ToString();
			}
			return result;
		}

		/// <summary>MovingWindowSmoothing</summary>
		public MethodResult MovingWindowSmoothing(int radiusInHexagons, MovingWindowMethod mode, float threshold, int iterations)
		{
			MethodResult mr = new MethodResult(true);
			try
			{
				HexMapIO hmIO = new HexMapIO(_wsm.Grid);
				float[] scores = hmIO.LoadHexMap(this);
				// Each pass writes into a separate buffer so every hexagon is smoothed from the
				// previous pass's values, not partly updated ones.
				float[] result = new float[scores.Length];
				// The window offsets depend only on the radius, so they are built once for all
				// passes.
				List<KeyValuePair<int,int>> hexagons = GetCircleHexagons(radiusInHexagons);
				for (int i = 0; i < iterations; ++i)
				{
					for (int hexId = 0; hexId < scores.Length; ++hexId)
					{
						result[hexId] = MovingWindow(hexId, hexagons, scores, radiusInHexagons, mode, threshold);
					}
					for (int hexId = 0; hexId < scores.Length; ++hexId)
					{
						scores[hexId] = result[hexId];
					}
				}

				// Find the new maximum and minimum scores
				FindScoreRange(scores);

				mr = hmIO.SaveHexMap(this, scores);
			}
			catch (Exception exc)
			{
				mr.Status = false;
				mr.Text = "Moving Window smoothing failed for series step " + TimeStep.ToString() + "\nAn exception occurred:\n" + exc.ToString();
			}
			return mr;
		}

		#endregion

		#region Hxn file Io methods
		/// <summary>CreateScoresArray is a utility static function to allocate an array large enough to hold the HexMap scores.</summary>
		public static float[] CreateScoresArray(uint hexagons)
		{
			// One more slot than hexagons, since grid indices start at 1 and slot 0 is not a
			// hexagon.
			return new float[hexagons + 1];
		}
		public float[] GetSpatialValues(BinaryReader bRdr, uint count)
		{
			float[] hexagonScores = new float[count + 1];
			for (uint i = 0; i < count + 1; ++i)
				hexagonScores[i] = bRdr.ReadSingle();

			FindScoreRange(hexagonScores);

			return hexagonScores;
		}
		public void SkipSpatialValues(BinaryReader bRdr, uint count)
		{
			// Four bytes per float for count + 1 values.
			long offset = 4L * (count + 1);
			bRdr.BaseStream.Seek(offset, SeekOrigin.Current);
		}
		public MethodResult SetSpatialValues(HexMapScoreData hsData, int column, uint count)
		{
			float[] scores = CreateScoresArray(count);
			MethodResult fill = hsData.FillScores2(scores, column);
			if (!fill)
				return fill;
			FindScoreRange(scores);

			_history.SourceFile = hsData.SourceFile;

			HexMapIO hmIO = new HexMapIO(_wsm.Grid);
			MethodResult mr = hmIO.SaveHexMap(this, scores);

			return mr;
		}
		public void WriteSpatialValues(BinaryWriter bWtr, float[] scores)
		{
			float value;
			foreach (float y in scores)
			{
				value = y;
				bWtr.Write(GetTruncatedValue(value));
			}
		}
		public void WriteHxnHeader(BinaryWriter output, uint rows, uint columns, bool narrow)
		{
			string tokenstring = _token;
			char[] tokenCharacters = tokenstring.ToCharArray(0, _token.Length);

			output.Write(tokenCharacters);

			output.Write(_fileVersion);
			output.Write(rows);
			output.Write(columns);
			output.Write(narrow);
			output.Write(MaxScore);
			output.Write(MinScore);
		}
		public MethodResult ReadHxnHeader(BinaryReader reader)
		{
			MethodResult mr = new MethodResult(true);
			char[] tokenCharacters = _token.ToCharArray(0, _token.Length);

			uint i;
			for (i = 0; i < tokenCharacters.Length; ++i)
			{
				char cRead = reader.ReadChar();
				if (cRead != tokenCharacters[i])
				{
					mr.Text = "Unrecognized .hxn file format";
					mr.Status = false;
					_version = 0;
					return mr;
				}
			}

			_version = reader.ReadUInt32();
			// Any version from 6 upward passes this check.
			if (_version < _fileVersion && _version < _otherSupportedVersion)
			{
				mr.Text = "Unsupported .hxn format version " + _version.ToString();
				mr.Status = false;
				return mr;
			}

			_rows = reader.ReadUInt32();
			_columns = reader.ReadUInt32();
			_narrow = reader.ReadBoolean();

			// Only versions after 6 store the max and min scores; version 6 is marked deprecated
			// and keeps its current range.
			if (_version > _otherSupportedVersion)
			{
				this.DeprecatedFormat = false;
				MaxScore = reader.ReadSingle();
				MinScore = reader.ReadSingle();
			}
			else
				this.DeprecatedFormat = true;
			return mr;
		}
		#endregion

		#region Location Search Functions

		private void UpdateMinMaxScores(float[] scores, float value, float min, float max)
		{
			// If the old value may have been the max or the min, then find a new max or min.
			if ((min <= _minimumScore && max >= _minimumScore) || (min <= _maximumScore && max >= _maximumScore))
			{
				FindScoreRange(scores);
				return;
			}

			// Otherwise the system does not already know the maximum or the minimum, so keep track.
			if (_minimumScore > value)
			{
				_minimumScore = value;
				return;
			}
			if (_maximumScore < value)
			{
				_maximumScore = value;
				return;
			}
		}
		private float GetReplacementScore(float curVal, DataTable rTable)
		{
			// Rows are checked in table order and the first match wins, so overlapping ranges
			// resolve to the earlier row.
			foreach (DataRow row in rTable.Rows)
			{
				bool los = (bool)row["LoInterval"];
				float lov = (float)row["LoValue"];
				float hiv = (float)row["HiValue"];
				bool his = (bool)row["HiInterval"];
				float val = (float)row["NewValue"];

				// LoInterval and HiInterval choose inclusive (true) or exclusive (false) bounds.
				bool a = los ? curVal >= lov : curVal > lov;
				bool b = his ? curVal <= hiv : curVal < hiv;

				if (a && b)
					return val;
			}
			return curVal;
		}
		private float MovingWindow(int hexId, List<KeyValuePair<int, int>> hexagons, float[] hexmap, int radiusInHexagons, MovingWindowMethod mode, float threshold)
		{
			float result = hexmap[hexId];
			// Hexagons at or below the threshold keep their value unchanged.
			if (result <= threshold)
				return result;

			Point point = GridGeometry.GetColumnRow((uint)hexId, _columns, _narrow);
			int col = point.X;
			int row = point.Y;

			/* The number of valid hexagons in the window.
			 * Some of the window's hexagons are skipped if off the edge of the world or if not suitable. */
			int valCount = 0;
			/* The current sum of the hexagons in the window if radius is > 0 */
			float sum = 0;
			// The dictionary of suitabilities in the window used to find the mode
			Dictionary<float, int> freqs = new Dictionary<float, int>();

			foreach (KeyValuePair<int, int> kvp in hexagons)
			{
				int curCol = kvp.Key + col;
				int curRow = kvp.Value + row;
				//Correcting for hexagonal distances.
				if (row % 2 == 0 && curRow % 2 == 1)
					--curCol;
				if (curCol >= 0 && curCol < _columns && curRow >= 0 && curRow < _rows)
				{
					// If this hexagon is within the grid rows and columns then calculate its index.
					if (!_narrow || curRow % 2 == 0 || curCol != _columns - 1)
					{
						// If this is an existing hexagon (not an odd numbered row of the right most column
						// in a narrow grid) then get the data from it.
						uint index = GridGeometry.GetIndex((uint)curRow, (uint)curCol, _columns, _narrow);
						// If the index retrieved is a valid hexagon above the threshold then count it.
						if (index != 0 && hexmap[index] > threshold)
						{
							++valCount;
							if (mode == MovingWindowMethod.Mode)
							{
								float val = hexmap[index];
								if (freqs.ContainsKey(val))
									freqs[val] += 1;
								else
									freqs.Add(val, 1);
							}
							else
							{
								sum += hexmap[index];
							}
						}
					}
				}
			}

			// Return the sum, if mode is sum.
			if (mode == MovingWindowMethod.Sum)
			{
				return sum;
			}

			// Return the mean, if mode is mean.
			if (mode == MovingWindowMethod.Mean)
			{
				// With no qualifying neighbours the mean is 0 rather than a division by zero.
				if (valCount == 0)
					sum = 0;
				else
					sum = sum / valCount;
				return sum;
			}

			// Mode, search the frequency table, return the largest value
			int maxFreq = -1;
			// Only a strictly higher count replaces the current choice, so ties keep the first
			// value in dictionary order; -1 is returned when no neighbour qualified.
			float maxMode = -1;
			foreach (float mode_score in freqs.Keys)
			{
				float score = mode_score;
				if (freqs[score] > maxFreq)
				{
					maxFreq = freqs[score];
					maxMode = score;
				}
			}
			return maxMode;
		}

		private List<KeyValuePair<int, int>> GetCircleHexagons(int radius)
		{
			List<KeyValuePair<int, int>> offsets = new List<KeyValuePair<int, int>>();
			// Rows are 1.5/sqrt(3) of a column apart, so the row span is widened to about 4/3 of
			// the radius in integer steps, e.g. radius 3 gives 4.
			int rowCount = radius * 4 / 3;

			for (int x = -radius; x <= radius; ++x)
			{
				for (int y = -rowCount; y <= rowCount; ++y)
				{
					double xc = x;
					double yc = y * 1.5 / HexDimensions.SqRt3;
					// Odd rows sit half a hexagon left, matching the offset used in MovingWindow.
					if (y % 2 != 0)
						xc -= 0.5;
					double distance = Math.Sqrt(xc * xc + yc * yc);
					if (distance <= radius)
						offsets.Add(new KeyValuePair<int, int>(x, y));
				}
			}
			return offsets;
		}
		#endregion

		public override void DumpState()
		{
			Console.Write("HexMap.DumpState :");
			Console.Write(" TimeStep {0}", TimeStep);
			Console.WriteLine();
		}
		public string AsString()
		{
			string crlf = System.Environment.NewLine;
			StringBuilder sb = new StringBuilder("HexMap State:");
			sb.AppendFormat(crlf);
			sb.AppendFormat("  TimeStepPath: \"{0}\"{1}", TimeStepPath, crlf);
			sb.AppendFormat("   _sourcefile: \"{0}\"{1}", _history.SourceFile, crlf);
			sb.AppendFormat("  _pixelOrigin: {0}{1}", _history.PixelOrigin, crlf);
			sb.AppendFormat("      _offsetX: {0}{1}", _history.XOffset, crlf);
			sb.AppendFormat("      _offsetY: {0}{1}", _history.YOffset, crlf);
			sb.AppendFormat("_rasterPixEdge: {0}{1}", _history.RasterPixelEdge, crlf);
			sb.AppendFormat(" (_hexPixels) = {0}", _history.HexPixels.AsString());
			sb.AppendFormat(" _maximumScore: {0}{1}", _maximumScore, crlf);
			sb.AppendFormat(" _minimumScore: {0}{1}", _minimumScore, crlf);
			sb.AppendFormat("  (_habitats) = {0}", _history.Habitats.AsString());

			return sb.ToString();
		}
	}
}
