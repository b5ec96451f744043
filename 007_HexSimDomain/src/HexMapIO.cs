using System;
using System.IO;
namespace HexSimDomain
{
	/// <summary>
	/// Interface class for IO on HexMap data.
	/// </summary>
	public class HexMapIO
	{
		#region instance variables

		// At the very least, versioning info is a character token in all files, followed by
		// a 32 bit version number.
		private const string _token = "PATCH_HEXMAP";
		/// <summary>
		/// Files at this version are accepted even when older than the map's own FileVersion.
		/// </summary>
		private const uint _otherSupportedVersion = 6u;  // Non-simulation.

		private readonly GridGeometry _grid;
		private string _dir;
		private bool _deprecatedFormat;

		private BinaryReader _input;
		private BinaryWriter _output;
		#endregion

		#region public properties

		public bool DeprecatedFormat
		{
			get { return _deprecatedFormat; }
			set { _deprecatedFormat = value; }
		}
		#endregion

		#region constructors
		public HexMapIO(GridGeometry grid) : this(grid, "")
		{

		}

		public HexMapIO(GridGeometry grid, string dir)
		{
			_grid = grid;
			_dir = dir;
			_deprecatedFormat = false;
		}

		/// <summary>
		/// Closes readers or writers left open if an exception got past the finally blocks.
		/// </summary>
		~HexMapIO()
		{
			if (this._input != null) _input.Close();
			if (this._output != null) _output.Close();
		}
		#endregion

		#region public methods

		/// <summary>
		/// Save one step of a map series, after checking that the step's
		/// directory name matches the series name.
		/// </summary>
		/// <param name="series"></param>
		/// <param name="seriesStep"></param>
		/// <param name="scores"></param>
		/// <returns></returns>
		public MethodResult SaveHexMap(HexMapSeries series, uint seriesStep, float[] scores)
		{
			MethodResult result = new MethodResult(series != null);
			if (! result)
			{
				result.Text = "Spatial series object is null.";
				return result;
			}

			result.Status = series.TimeSequence.ContainsKey(seriesStep);
			if (! result)
			{
				result.Text = "Spatial series \"" + series.Name + "\" does not contain step \""
					+ seriesStep.ToString() + "\".";
				return result;
			}

			HexMap map = series.TimeSequence[seriesStep];
			string path = "";
			// Takes the name of the folder that holds the step file. An empty path gives "", which
			// fails unless the series name is also empty.
			if (map.TimeStepPath != "")
			{
				path = Path.GetDirectoryName(map.TimeStepPath);
				path = Path.GetFileName(path);
			}
			result.Status = (path == series.Name);
			if (! result)
			{
				result.Text = "Series and step directories names differ.\nSeries directory name: \""
					+ series.Name + "\"\nStep directory name: \""
					+ path + "\"\n";
				return result;
			}

			return this.SaveHexMap(series.TimeSequence[seriesStep], scores);
		}

		/// <summary>
		/// Call this method to save a HexMap and its data. The calling code must
		/// insure that the HexMap.TimeStepPath is a valid disk path as it
		/// is used for writing. The data dimensions must match the dimensions the
		/// calling app expects (or the calling code refuses to attempt to display
		/// spatial data).
		/// </summary>
		/// <param name="hexmap">HexMap to write</param>
		/// <param name="scores">spatial value float [hexCount]</param>
		/// <returns></returns>
		public MethodResult SaveHexMap(HexMap hexmap, float[] scores)
		{
			MethodResult result = new MethodResult(true);

			// The array holds HexCount + 1 values; WriteBinary reads indexes 1 to HexCount, so
			// index 0 is not used for a hex.
			result.Status = (scores != null) && (scores.Length == (_grid.HexCount + 1));
			if (! result)
			{
				result.Text = "The spatial data value array size and grid geometry conflict.";
				return result;
			}

			FileStream stream = null;
			try
			{
				// Write out the .hxn HexMap file with current underlying file format.
				string fullPath = Path.GetDirectoryName( hexmap.TimeStepPath);
				string parentDirName = Path.GetFileName(fullPath);
				// Creates the step's folder if needed so FileMode.Create does not fail on a
				// missing directory.
				Directory.CreateDirectory(fullPath);

				stream = new FileStream( hexmap.TimeStepPath, FileMode.Create); // throws Exception
				this._output = new BinaryWriter(stream); // throws Exception
				
				// Write the header
				this.WriteHxnHeader( hexmap);
				
				// Write out Score values
				hexmap.WriteSpatialValues( this._output, scores); // throws Exception

				// Write out the derivation data:
				hexmap.History.WriteHistory( _output, parentDirName, hexmap.TimeStep);

				// Cleared only after a full write, so a map whose write failed keeps its old flag.
				hexmap.DeprecatedFormat = false;
			}
			catch (Exception exception)
			{
				result.Status = false;
				result.Text = "Could not write \"" + hexmap.TimeStepPath + "\"\nAn exception occured:\n"
					+ exception.ToString();
			}
			finally
			{
				if (this._output != null) _output.Close();
				if (stream != null) stream.Close();
			}

			return result;
		}

		/// <summary>
		/// Writes a temporary file of floats ordered hex-major: for each hex, one value per time
		/// step. Returns its name, or empty on failure.
		/// </summary>
		public string SaveMultipleHexmapBinary(HexMapSeries series)
		{
			float iniVal = 0;
			string outputFile = Path.GetRandomFileName();

			FileStream stream = new FileStream(outputFile, FileMode.Create);
			this._output = new BinaryWriter(stream);

			int total = (int)this._grid.HexCount * series.TimeSequence.Count;
			// Fills the whole file with zeros first so WriteBinary can seek to any slot inside it.
			for (int i = 0; i < total; i++)
			{
				this._output.Write(iniVal);
			}

			int offset = 0;
			foreach (HexMap hexmap in series.TimeSequence.Values)
			{
				if (!this.WriteBinary(series, hexmap, offset))
				{
					// WriteBinary has failed, so the partial temporary file is deleted and an
					// empty name is returned.
					this._output.Close();
					stream.Close();
					File.Delete(outputFile);
					return string.Empty;
				}

				offset++;
			}

			if (this._output != null) _output.Close();
			if (stream != null) stream.Close();

			return outputFile;
		}

		/// <summary>
		/// Load and validate the header of the file, do not read data.
		/// </summary>
		/// <param name="hexmap">Only the TimeStepPath is required upon input.
		/// Unlike most class member variables, they are all modified by this method except
		/// _timeStepPath. No validaity checking is performed on the filename.</param>
		/// <returns></returns>
		public MethodResult LoadHexMapHeader(HexMap hexmap)
		{
			MethodResult result = new MethodResult(hexmap != null);
			if (! result)
			{
				result.Text = "Specified series step is null.";
				return result;
			}

			// Build incoming file name from step and archive name. 
			string inputPath = hexmap.TimeStepPath;
			string msg = "Error reading \"" + inputPath + "\":\n";

			try
			{
				result.Status = this.OpenInput(inputPath);
				if (! result)
				{
					result.Text = "Cannot open \"" + inputPath + "\"\n for reading.";
					return result;
				}

				// Open new-file header, updated version.
				result = this.ReadHxnHeader(hexmap, true);
				if (! result)
				{
					result.Text = msg + result.Text;
					return result;
				}
			}
			catch (Exception exception)
			{
				result.Status = false;
				result.Text = msg + "An exception occurred:\n" + exception.Message;
			}
			finally
			{
				// Closing here also closes the file stream that OpenInput opened.
				if (this._input != null) _input.Close();
			}
			return result;
		}

		/// <summary>
		/// Read just the source step derivation information from the .xhn file
		/// </summary>
		public MethodResult LoadHexMapDerivation(HexMapSeries series,
			uint seriesStep)
		{
			MethodResult result = new MethodResult(
				series.TimeSequence.ContainsKey(seriesStep));
			if (! result)
			{
				result.Text = "Spatial data series \"" + series.Name
					+ "\" has no data for step \""
					+ seriesStep.ToString() + "\".";
				return result;
			}

			float[] scores;
			result = this.LoadHexMap(series.TimeSequence[seriesStep], 
				true, false, out scores);

			return result;
		}

		/// <summary>
		/// Load a TimeStep file and return spatial data values.
		/// </summary>
		public MethodResult LoadHexMap(HexMapSeries series, uint stepNum, out float[] scores,
			                      bool forSimulation)
		{
			scores = null;
			MethodResult result;

			// For a simulation, HasTimeStep decides whether the step exists; otherwise the step
			// must be a key in TimeSequence.
			if (forSimulation)
				result = new MethodResult(series.HasTimeStep(stepNum));
			else
				result = new MethodResult(series.TimeSequence.ContainsKey(stepNum));

			if (! result)
			{
				result.Text = "Spatial data series \"" + series.Name
					+ "\" has no data for step \""
					+ stepNum.ToString() + "\".";
				return result;
			}

			scores = this.LoadHexMap(series.TimeSequence[stepNum]);
			result.Status = (scores != null);
			if (! result)
			{
				result.Text = "Could not load data for series \"" + series.Name
					+ "\", step \""
					+ stepNum.ToString() + "\".";

			}
			return result;
		}

		/// <summary>
		/// Read the spatial data array only, from the file specified in HexMap.TimeStepPath.
		/// </summary>
		/// <param name="hexmap"></param>
		/// <returns></returns>
		public float[] LoadHexMap(HexMap hexmap)
		{
			float[] result = null;

			try
			{
				// Any exception thrown here (a missing file, a bad read) is not caught and goes to
				// the caller; the finally block still closes the reader.
				if (! this.OpenInput(hexmap.TimeStepPath)) return result;

				if (this.ReadHxnHeader(hexmap, true).Status)
				{
					result = hexmap.GetSpatialValues(this._input, _grid.HexCount);
					hexmap.History.ReadHistory(_input);
				}
			}
			finally
			{
				if (this._input != null) _input.Close();
			}

			return result;
		}
		#endregion

		#region private methods

		private bool OpenInput(string path)
		{
			if (this._input != null) _input.Close();
				

			// FileMode.Open throws if the file is missing, so a false return only comes from an
			// unreadable stream.
			FileStream stream = new FileStream(path, FileMode.Open);
			this._input = new BinaryReader(stream);

			if (this._input != null && this._input.BaseStream.CanRead)
				return true;

			return false;
		}

		/// <summary>
		/// private load to support public versions, reads the header and optionally
		/// category mask, data mask and reads spatial data
		/// </summary>
		/// <param name="hexmap"></param>
		/// <param name="readCat"></param>
		/// <param name="readDat"></param>
		/// <returns></returns>
		private MethodResult LoadHexMap(HexMap hexmap, bool readCat, bool readDat, out float[] scores)
		{
			scores = null;
			MethodResult result = new MethodResult(hexmap != null);
			if (! result)
			{
				result.Text = "HexMap object reference is null.";
				return result;
			}

			try
			{
				result.Status = this.OpenInput(hexmap.TimeStepPath);
				if (! result)
				{
					result.Text = "Cannot open data file \"" + hexmap.TimeStepPath + "\".";
					return result;
				}

				// Not validated against the grid, so a derivation can be read from a map of any
				// size.
				result = this.ReadHxnHeader(hexmap, false);
				if (! result) return result;

				// Open File to read.
				if (readDat)
				{
					scores = hexmap.GetSpatialValues(this._input, _grid.HexCount);
				}
				else
				{
					hexmap.SkipSpatialValues( this._input, new GridDimensions(hexmap.Rows, hexmap.Columns, hexmap.Narrow).HexCount);
				}

				if (readCat)
				{
					result.Status = hexmap.History.ReadHistory(_input);
					if (! result)
					{
						result.Text = "Cannot read derivation history from file\n\"" + hexmap.TimeStepPath + "\".";
						return result;
					}
				}
			}
			catch (Exception exception)
			{
				scores = null;
				result.Status = false;
				result.Text = "An exception occurred:\n" + exception.ToString();
			}
			finally
			{
				if (this._input != null) _input.Close();
			}

			return result;
		}

		/// <summary>
		/// MethodResult is returned with status = true if the token and version number
		/// match those of the latest version
		/// </summary>
		/// <param name="hexmap"></param>
		/// <param name="formatVersion"></param>
		/// <returns></returns>
		private MethodResult ValidHexMapFileVersion(HexMap hexmap, out uint formatVersion)
		{
			MethodResult result = new MethodResult(true);

			char[] tokenArray = _token.ToCharArray(0, _token.Length);

			for (uint i = 0; i < tokenArray.Length; i++)
			{
				char compChar = this._input.ReadChar();
				if (compChar != tokenArray[i])
				{
					result.Text = "Unrecognized .hxn file format";
					result.Status = false;
					formatVersion = 0;
					return result;
				}
			}

			// Now the uint version stamp
			formatVersion = this._input.ReadUInt32();

			// Rejected only when the version is below both the map's FileVersion and 6; for
			// example version 5 with FileVersion 8 is rejected.
			if (formatVersion < hexmap.FileVersion
				&& formatVersion < _otherSupportedVersion)
			{
				result.Text = "Unsupported .hxn format version " + formatVersion.ToString();
				result.Status = false;
			}

			return result;
		}

		private MethodResult ReadHxnHeader(HexMap hexmap, bool validate)
		{
			// Update open file version.
			MethodResult result = hexmap.ReadHxnHeader(this._input);

			// Allow cal to read hxn maps without geography defined
			// (generic test) by not validating 
			// Caller MUST validate the version and dimensions.
			if (validate)
			{
				// Rows, columns and the narrow flag must all match the current grid.
				if (hexmap.Rows != this._grid.HexRows
					|| hexmap.Columns!=this._grid.HexColumns
					|| hexmap.Narrow != this._grid.Narrow)
				{
					result.Text = "Dimensions of hexmap do not match current grid geometry";
					result.Status = false;
				}
			}

			return result;
		}

		private bool WriteBinary(HexMapSeries series, HexMap hexmap, int offset)
		{
			bool result = true;
			// Seeking skips the other steps' 4-byte floats. With 3 steps, after writing one hex
			// the writer moves 8 bytes on to the same step's slot for the next hex.
			int skipBy = (series.TimeSequence.Count - 1) * 4;

			try
			{
				float[] scores = this.LoadHexMap(hexmap);
				// Step k's first value is at byte k * 4. A null scores array throws below, which
				// is caught and reported as false.
				this._output.Seek(offset * 4, SeekOrigin.Begin);

				for (int i = 1; i <= this._grid.HexCount; i++)
				{
					if (i > 1)
					{
						this._output.Seek(skipBy, SeekOrigin.Current);
					}

					this._output.Write(scores[i]);
				}
			}
			catch (Exception)
			{
				result = false;
			}

			return result;
		}

		private void  WriteHxnHeader(HexMap hexmap)
		{
			// File head token and version:
			char[] tokenCharArray = _token.ToCharArray( 0, _token.Length);
			// The header order written here (token, version, rows, columns, narrow, max, min) must
			// match what HexMap.ReadHxnHeader reads.
			_output.Write(tokenCharArray);
			_output.Write(hexmap.FileVersion); // file version

			// Rows and Columns
			_output.Write(_grid.HexRows);
			_output.Write(_grid.HexColumns);
			
			// The narrow-rectangles flag.
			_output.Write(this._grid.Narrow);
			
			// Maximum and minimum score in the dataset
			_output.Write(hexmap.MaxScore);
			_output.Write(hexmap.MinScore);
		}
		#endregion
	}
}
