/*
 * Loads per-hexagon scores from a DBF, delimited text or Excel file into a float array, and
 * reports the file's column count and column names. Each task has two routes: one queries the file
 * through an OleDb Jet connection, using the file's directory as the data source and its short
 * name as the table; the other parses DBF records with IODbfFile or splits text lines on commas.
 * The constructor must succeed first, since it records the path and short name that both routes
 * use. The header-row and id-column flags are shared settings read by the loaders.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
namespace HexSimDomain {
	public class HexMapScoreData {
		private bool _hasIdxCol;
		private bool _hasHdrRow;
		private string _srcPath;
		private string _srcFile;
		private string _shortName;
		public bool HasHexIdColumn { get { return _hasIdxCol; } set { _hasIdxCol = value; } }
		public bool HasHeaderRow { get { return _hasHdrRow; } set { _hasHdrRow = value; } }
		/// <summary>
		/// A 64-bit process counts columns by parsing the file directly; otherwise the count comes
		/// through the Jet provider.
		/// </summary>
		public int Columns { get { return System.IntPtr.Size == 8 ? GetColumns2() : GetColumns (); } }
		public string SourceFile { get { return _srcFile; } }
		public HexMapScoreData(string sourceFile, bool hasHdr, bool hasIdx) {
			_hasIdxCol = hasIdx;
			_hasHdrRow = hasHdr;
			if(!File.Exists (sourceFile)) {
				string msg = "File \""+sourceFile+"\" not found.";
				throw new HexSimException (msg);
			}
			_srcFile = sourceFile;
			_srcPath = Path.GetDirectoryName(_srcFile);
			// A bare file name gives an empty directory, so a value is substituted to keep Data
			// Source non-empty.
			if (_srcPath == null || _srcPath == string.Empty) {
				_srcPath = "."+Path.PathSeparator;
			}
			// The short name is used as the table name in every OleDb query.
			_shortName = Interop.GetShortFileName (_srcFile);
		}
		public HexMapScoreData(string sourceFile, bool hasHdr) : this(sourceFile, hasHdr, false) { }
		public HexMapScoreData(string sourceFile) : this (sourceFile, false, false) { }

		/// <summary>
		/// Slot 0 is zeroed and each row writes one slot: the id from column 0, or row order plus
		/// one. With no id column and 3 rows, scores[1..3] are filled, so the array needs at least
		/// 4 elements. A bad value or an index out of range returns a failed MethodResult instead
		/// of throwing.
		/// </summary>
		public MethodResult FillScores(float[] scores, int column) {
			string cmd = "SELECT * FROM [" + _shortName + "]";
			OleDbConnection conn = null;
			OleDbCommand ocmd = null;
			try {
				conn = new OleDbConnection (BuildConnectionString());
				ocmd = new OleDbCommand (cmd, conn);
				conn.Open ();
				OleDbDataReader rdr = ocmd.ExecuteReader ();
				int idx = 0;
				scores [idx] = 0.0f;
				while (rdr.Read()) {
					int i = HasHexIdColumn ? int.Parse (rdr [0].ToString ()) : idx+1;
					string sval = rdr [column].ToString ();
					// Parsed with the current culture, while FillScores2 uses the invariant
					// culture.
					float v = float.Parse (sval);
					scores [i] = v;
					++idx;
				}
				rdr.Close ();
				conn.Close ();
			} catch (System.Exception e) {
				string emsg;
				emsg = string.Format ("Error parsing file {0}", e.Message);
				return new MethodResult (false, emsg);
			} finally {
				if (ocmd != null) ocmd.Dispose ();
				if (conn != null) conn.Dispose ();
			}
			return new MethodResult (true);
		}
		/// <summary>
		/// Fills slots the same way as FillScores, but without OleDb. The DBF check lowercases the
		/// extension, and the header flag affects only the text branch.
		/// </summary>
		public MethodResult FillScores2(float[] scores, int column) {
			try {
				if (Path.GetExtension (_srcFile).ToLower () == ".dbf") {
					IODbfFile f = new IODbfFile ();
					f.OpenDbfFile (_srcFile, false);
					f.ReadHeader ();
					int idx = 0;
					scores [idx] = 0.0f;
					int rec = 0;
					// ReadRecord returning false ends the loop, so the record count comes from the
					// reader.
					while (f.ReadRecord (rec++)) {
						int i = HasHexIdColumn ? int.Parse (f.GetColumn (0)) : idx + 1;
						string sval = f.GetColumn (column);
						float v = float.Parse (sval, System.Globalization.CultureInfo.InvariantCulture);
						scores [i] = v;
						++idx;
					}
					f.CloseDbfFile ();
				} else {
					StreamReader rdr = new StreamReader (_srcFile);
					int idx = 0;
					if (HasHeaderRow) {
						// The header line is read and discarded so it is not parsed as a score.
						string hdr = rdr.ReadLine ();
					}
					string line;
					while ((line = rdr.ReadLine()) != null) {
						string[] parts = line.Split(new char[] {','});
						int i = HasHexIdColumn ? int.Parse (parts [0]) : idx+1;
						scores [i] = float.Parse (parts [column], System.Globalization.CultureInfo.InvariantCulture);
						++idx;
					}
					rdr.Close ();
				}
			} catch (System.Exception e) {
				string emsg;
				emsg = string.Format ("Error parsing file {0}", e.Message);
				return new MethodResult (false, emsg);
			}
			return new MethodResult (true);
		}
		public List<string> GetFirstRowAsStrings() {
			List<string> names = new List<string> ();
			OleDbConnection conn = null;
			OleDbCommand ocmd = null;
			try {
				// The connection string reads the flag only when it is built, so the flag is set
				// to Yes for that moment and restored, leaving the object's setting unchanged.
				bool savedHdrState = HasHeaderRow;
				HasHeaderRow = true;
				conn = new OleDbConnection (BuildConnectionString());
				HasHeaderRow = savedHdrState;
				string cmd = "SELECT TOP 1 * FROM [" + _shortName + "]";
				conn.Open ();
				ocmd = new OleDbCommand (cmd, conn);
				OleDbDataReader rdr = ocmd.ExecuteReader ();
				string hex = Path.GetFileNameWithoutExtension (_shortName);
				bool renameCols = false;  // if header has hexagon name, then the data table probably didn't find a real header row, and it used the first row of data for the column names, don't want that, we will rename them
				for (int i = 0; i < rdr.FieldCount; i++) {
					string name = rdr.GetName (i);
					if (!renameCols) {
						renameCols = name.Contains (hex);
					}
					names.Add (name);
				}
				if (renameCols) {
					for (int i = 0; i < names.Count; i++) {
						names [i] = string.Format ("Column {0}", i);
					}
				}
				rdr.Close ();
				conn.Close ();
			}
			finally {
				if (ocmd != null) ocmd.Dispose ();
				if (conn != null) conn.Dispose ();
			}
			return names;
		}
		/// <summary>
		/// Here the extension test is case-sensitive. For text, a first field that parses as an
		/// integer marks the line as data, so "12,3.5" yields "Column 0" and "Column 1".
		/// </summary>
		public List<string> GetFirstRowAsStrings2() {
			List<string> names = new List<string> ();
			if (Path.GetExtension (_srcFile) == ".dbf") {
				IODbfFile f = new IODbfFile ();
				f.OpenDbfFile (_srcFile, false);
				f.ReadHeader ();
				for (int i = 0; i < f.GetDescriptorCount (); i++) {
					DbfFieldDescriptor ds = f.GetDescriptor (i);
					names.Add (ds.GetName ());
				}
				f.CloseDbfFile ();
			} else {
				StreamReader rdr = new StreamReader (_srcFile);
				string line = rdr.ReadLine ();
				string[] parts = line.Split(new char[] {','});
				int dummy;
				bool isHdr = int.TryParse (parts [0], out dummy);
				for (int i = 0; i < parts.Length; i++) {
					if (!isHdr) {
						names.Add (parts [i]);
					} else {
						names.Add (string.Format ("Column {0}", i));
					}
				}
				rdr.Close ();
			}
			return names;
		}
		/// <summary>
		/// Reads one row into a DataTable and returns its column count; exceptions are passed to
		/// the caller.
		/// </summary>
		private int GetColumns() {
			DataTable dt = null;
			OleDbConnection conn = null;
			OleDbDataAdapter adapter = null;
			try {
				conn = new OleDbConnection (BuildConnectionString());
				string cmd = "SELECT TOP 1 * FROM [" + _shortName + "]";
				adapter = new OleDbDataAdapter(cmd, conn);
				dt = new DataTable();
				adapter.Fill(dt);
				conn.Close ();
				return dt.Columns.Count;
			}
			finally {
				if (conn!=null) conn.Dispose ();
				if (adapter!=null) adapter.Dispose ();
				if (dt!=null) dt.Dispose ();
			}
		}
		private int GetColumns2() {
			if (Path.GetExtension (_srcFile).ToLower () == ".dbf") {
				IODbfFile f = new IODbfFile ();
				try {
					f.OpenDbfFile (_srcFile, false);
					f.ReadHeader ();
					int n = f.GetDescriptorCount ();
					return n;
				}
				finally {
					f.CloseDbfFile ();
				}
			} else {
				// The second line is counted when a header is flagged, so "1,0.5,2" gives 3.
				StreamReader f = new StreamReader (_srcFile);
				string line = f.ReadLine ();
				if (_hasHdrRow) {
					line =	f.ReadLine ();
				}
				f.Close ();
				string[] parts = line.Split(new char[]{','});
				return parts.Length;
			}
		}
		/// <summary>
		/// The extension selects the Extended Properties. A .csv file with a header gives
		/// "text;HDR=Yes;FMT=Delimited;"; any other extension throws HexSimException.
		/// </summary>
		private string BuildConnectionString() {
			string prov = "Provider=Microsoft.Jet.OLEDB.4.0;";
			string ds = "Data Source="+_srcPath+";";
			string props = "Extended Properties=";
			string hdr = _hasHdrRow ? "Yes" : "No";
			string ext = Path.GetExtension (_srcFile).ToUpper ();
			if (ext == ".DBF") {
				props += "dBASE IV;";
			} else if (ext == ".TXT" || ext == ".CSV") {
				props += "\"text;HDR="+hdr+";FMT=Delimited;\"";
			} else if (ext == ".XLS") {
				props += "\"Excel 8.0;HDR="+hdr+";\"";
			} else {
				string msg = "Unsupported data file type \"" + ext + "\"";
				throw new HexSimException (msg);
			}
			return prov + ds + props;
		}
	}
}
