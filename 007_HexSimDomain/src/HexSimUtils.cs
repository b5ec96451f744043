using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace HexSimDomain
{
	#region Text
	/// <summary>
	/// Summary description for TextUtils.
	/// </summary>
	public class TextUtils
	{
		/// <summary>
		/// Returns text with "isUnique" applied to it; if necessary, the text is monotonically altered.
		/// </summary>
		/// <param name="startText">Starting text to be altered to make it unique.  </param>
		/// <param name="startIdx"> </param>
		/// <param name="isUnique">Function used to evaluate the text.  This should be text that slightly differs from the start text, such as startText + idx.</param>
		/// <param name="uniqueText">A unique tex string.</param>
		/// <returns>bool - true indicates uniqueText is valid, false no unique string present.</returns>
		public static bool GetUniqueText(string startText, int startIdx, Predicate<string> isUnique, out string uniqueText)
		{
			// The start text is tried first, then "startText N" counting up from startIdx, e.g.
			// "Map", "Map 2", "Map 3". Returns false once the count reaches Int16.MaxValue.
			uniqueText = startText;
			int cnt = startIdx;

			while ( !isUnique( uniqueText ) && cnt < Int16.MaxValue )
				uniqueText = string.Format( "{0} {1}", startText, cnt++ );

			return cnt < Int16.MaxValue;
		}



		/// <summary>
		/// Find exact match
		/// </summary>
		/// <param name="objItems"></param>
		/// <param name="srcString"></param>
		/// <returns>index of match, or -1 if there is none</returns>
		public static int FindStringExact( IList objItems, string srcString )
		{
			// Matches by ToString with case-sensitive ordinal equality and returns the first
			// match; a null item throws.
			int i = 0;
			foreach ( object item in objItems )
			{
				if ( srcString == item.ToString() )
					return i;
				++i;
			}
			
			return -1;
		}
	}
	#endregion Text


	#region File IO
	public class IOutils
	{
		static public DirectoryInfo DefaultWorkspacesPlace
		{
			get
			{
				string myDocs = System.Environment.GetFolderPath ( System.Environment.SpecialFolder.Personal );
				// GetFolderPath returns an empty string when the folder is unavailable; the
				// current directory is used instead.
				if ( myDocs == "" ) myDocs = Environment.CurrentDirectory;
				return new DirectoryInfo( myDocs );
			}
		}
		static public string HexSimAppDataDirName
		{
			get
			{
				string appDataDir = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData );
				return appDataDir + Path.DirectorySeparatorChar + "HexSim Model";
			}
		}

		/// <summary>
		/// Add "Copy of " in front of base filename if existing fileName already exists.
		/// </summary>
		/// <param name="fullName"></param>
		/// <returns></returns>
		static public string GetUniqueFileName( string fullName )
		{
			// Prepends "Copy of " until the name is free, e.g. "a.txt", "Copy of a.txt", "Copy of
			// Copy of a.txt". Throws HexSimException if the length limit is reached first.
			string uniqueName = fullName;
			if ( !File.Exists( uniqueName ) )
				return uniqueName;

			string dir = Path.GetDirectoryName( uniqueName );
			string copyOf = "Copy of ";
			int maxPath = 1023 - copyOf.Length;
			while ( File.Exists( uniqueName ) && uniqueName.Length < maxPath )
			{
				StringBuilder pathName = new StringBuilder( dir );
				pathName.Append( Path.DirectorySeparatorChar );
				pathName.AppendFormat( "{0}{1}", copyOf, Path.GetFileName( uniqueName ) );
				uniqueName = pathName.ToString();
			}

			if ( File.Exists( uniqueName ) )
				throw new HexSimException( "Cannot create unique filename" );

			return uniqueName;
		}

		/// <summary>
		/// Search for files at or above startDir 
		/// </summary>
		/// <param name="startDir"></param>
		/// <param name="searchPattern"></param>
		/// <returns>path to directory if at least one file found satisfying searchPattern</returns>
		static public string ReversePathFind( string startDir, string searchPattern )
		{
			// Climbs one directory per call; Path.GetDirectoryName returns null at the root, which
			// ends the search with "". Directory.GetFiles throws if the directory does not exist.
			if ( startDir == null || startDir == "" )
				return "";

			string[] fileNames = Directory.GetFiles( startDir, searchPattern );
			if ( fileNames.Length != 0 )
				return startDir;

			return ReversePathFind( Path.GetDirectoryName( startDir ), searchPattern );
		}

		/// <summary>
		/// Compares two files using value equality
		/// </summary>
		/// <param name="file1">Full name of first file to compare</param>
		/// <param name="file2">Full name of second file to compare</param>
		/// <returns>true if program accessed same file or files with the same length and bytes data at all positions</returns>
		static public bool FileCompare(string file1, string file2)
		{
			// Identical path strings count as equal without opening either file; the same file
			// named two ways is still read and compared.
			if (file1 == file2)
				return true;

			FileStream fs1 = new FileStream(file1, FileMode.Open, FileAccess.Read);
			FileStream fs2 = new FileStream(file2, FileMode.Open, FileAccess.Read);

			if (fs1.Length != fs2.Length)
			{
				fs1.Close();
				fs2.Close();
				return false;
			}
	
			int b1, b2;
			// Lengths are equal here, so the loop stops at the first differing byte or when both
			// streams reach end (-1).
			do
			{
				b1 = fs1.ReadByte();
				b2 = fs2.ReadByte();
			}
			while (b1 == b2 && b1 != -1);
	
			fs1.Close();
			fs2.Close();

			return((b1 - b2) == 0);
		}

		static public void OpenLink(string sUrl)
		{
			try
			{
				Process.Start(sUrl);
			}
			catch (Exception ex)
			{
				// Only the exact type Win32Exception skips the fallback; any other exception
				// retries with IExplore.exe, whose own failures are ignored.
				if(ex.GetType().ToString() != "System.ComponentModel.Win32Exception")
				{
					try
					{
						ProcessStartInfo sInfo = new ProcessStartInfo( "IExplore.exe", sUrl );
						Process.Start( sInfo );
						sInfo = null;
					}
					catch(Exception)
					{
					}
				}
			}
		}
	}
	#endregion //File IO

	#region Parsing
	public class EnumUtils
	{
		public static IList<KeyValuePair<Enum, string>> ToList( Type enumType )
		{
			List<KeyValuePair<Enum, string>> menuItems = new List<KeyValuePair<Enum, string>>();

			// One pair per value in Enum.GetValues order, with text from
			// AttributeUtils.GetDescription.
			foreach ( Enum value in Enum.GetValues( enumType ) )
			{
				string description = AttributeUtils.GetDescription( value );
				menuItems.Add( new KeyValuePair<Enum, string>( value, description ) );
			}
			return menuItems;
		}

		public static KeyValuePair<Enum, string> ToPair( Enum enumValue )
		{
			return new KeyValuePair<Enum,string>( enumValue, AttributeUtils.GetDescription( enumValue ) ); 
		}

	}

	/// <summary>
	/// handles spaces, "commas" and newlines as delimiters
	/// </summary>
	public class ParseString
	{
		/// <summary>
		/// A new NumberFormatInfo is culture-invariant, so float and double text always uses '.' as
		/// the decimal point.
		/// </summary>
		static NumberFormatInfo _nfi = new NumberFormatInfo();

		/// <summary>
		/// The parsers allow surrounding whitespace, so a trailing '\r' from CRLF text does not
		/// stop a value being read.
		/// </summary>
		static private char[] _separators = { ' ', ',', '\t', '\n' };

		#region Parsing and formatting
        public static float[] ToFloatArray(string floatStr)
        {
            List<float> tempList = new List<float>();

            // Empty tokens from adjacent separators are skipped and tokens that do not parse are
            // dropped silently, so the result can be shorter than the token count, or empty.
            string[] substrs = floatStr.Split(_separators);

            float v;
            foreach (string item in substrs)
            {
                if (item != "")
                {
                    bool success = float.TryParse(item, NumberStyles.Float, _nfi, out v);
                    if (success)
                        tempList.Add(v);
                }
            }

            return tempList.ToArray();
        }


		public static double[] ToDoubleArray(string doubleStr)
		{
			List<double> tempList = new List<double>();

			string[] substrs = doubleStr.Split( _separators );

			double v;
			foreach ( string item in substrs )
			{
				if ( item != "" ) 
				{
					bool success = double.TryParse( item, NumberStyles.Float, _nfi, out v );
					if (success)
						tempList.Add(v);
				}
			}

			return tempList.ToArray();
		}


		public static int[] ToIntArray(string intStr)
		{
			List<int> tempList = new List<int>();

			string[] substrs = intStr.Split( _separators );

			int v;
			foreach(string item in substrs) 
			{
				if(item != "")
				{
					// Uses the current culture; "1.0" and out-of-range values are dropped.
					bool success = int.TryParse(item, out v);
					if (success)
						tempList.Add(v);
				}
			}

			return tempList.ToArray();
		}

		public static uint[] ToUintArray(string uintStr)
		{
			List<uint> tempList = new List<uint>();

			string[] substrs = uintStr.Split( _separators );

			uint v;
			foreach(string item in substrs) 
			{
				if(item != "")
				{
					// Negative values are dropped.
					bool success = uint.TryParse(item, out v);
					if (success)
						tempList.Add(v);
				}
			}

			return tempList.ToArray();
		}


		public static bool[] ToBoolArray(string boolStr)
		{
			List<bool> tempList = new List<bool>();

			string[] substrs = boolStr.Split( _separators );

			bool v, success;
			foreach(string item in substrs) 
			{
				if(item != "")
				{
					// Accepts "true" and "false" in any letter case; "1" and "0" are dropped.
					success = bool.TryParse(item, out v);
					if (success)
						tempList.Add(v);
				}
			}

			return tempList.ToArray();
		}

		/// <summary>
        /// Split string on whitespace and return as generic list.
		/// </summary>
		/// <param name="sourceStr"></param>
		/// <returns></returns>
		static public List<string> MakeList ( string sourceStr )
		{
            List<string> sList = new List<string>();
            
            // An empty separator array splits on any whitespace.
            string[] rslt = sourceStr.Split(new char[] { });
            foreach (string item in rslt)
                if (item.Trim() != "") sList.Add(item);

            return sList;
		}

        /// <summary>
        /// convert generic list of strings to space delimited string
        /// </summary>
        /// <param name="sList"></param>
        /// <returns></returns>
		static public string MakeString ( List<string> sList )
        {
            StringBuilder str = new StringBuilder();
            foreach (string item in sList)
                str.AppendFormat("{0} ", item);

            // Trim removes the trailing space and also whitespace at the outer ends of the first
            // and last items.
            return str.ToString().Trim(); 
        }

        static public string MakeString(IEnumerable objItems, bool isCommaDelimited)
        {
            StringBuilder objString = new StringBuilder();

            bool first = true;
            foreach (object item in objItems)
            {
                if (!first)
                    objString.Append(isCommaDelimited ? ", " : " ");
                // A null item throws.
                objString.Append(item.ToString());
                first = false;
            }
            return objString.ToString();
        }

        


		#endregion Parsing and formatting

	}
	#endregion // Parsing

	#region Comparisons
	/// <summary>
	/// Qualifies qauntities using TOLERANCE constant and other methods defined by this class.
	/// </summary>
	public class Qualified
	{
		/// <summary> tolerance for number of digits used for equivalance, etc.</summary>
		public static readonly double TOLERANCE = 1.0E-09;

		#region double allowance comparision

		/// <summary> 
		/// extends equality relation implied by allowance value for dealing with precision error
		/// </summary>
		public static bool Equal( double standard, double value )
		{
			// The allowance is relative: standard 1000 allows 1e-6. A zero or negative standard
			// gives no positive allowance, so only exact equality passes.
			double allowance = standard * TOLERANCE;
			return Equal( standard, value, allowance );
		}

		/// <summary> 
		/// extends equality relation implied by allowance value for dealing with precision error
		/// </summary>
		public static bool Equal( double standard, double value, double allowance )
		{
			double diff = standard - value;
			if ( diff != 0 )
			{
				if ( diff < 0 )
					diff = -diff;
				// A difference equal to the allowance still counts as equal.
				if ( diff > allowance )
					return false;
			}
			return true;
		}

		/// <summary> 
		/// extends less-than-equal relation implied by allowance value for dealing with precision error
		/// </summary>
		public static bool LTEqual( double standard, double value )
		{
			// True when value is below standard or above it by no more than the allowance.
			if ( value <= standard )
				return true;

			double allowance = standard * TOLERANCE;
			return Equal( standard, value, allowance );
		}

		/// <summary> 
		/// extends less-than-equal relation implied by allowance value for dealing with precision error
		/// </summary>
		public static bool LTEqual( double standard, double value, double allowance )
		{
			if ( value <= standard )
				return true;

			return Equal( standard, value, allowance );
		}

		/// <summary> 
		/// non Equal less-than relation implied by allowance value for dealing with precision error
		/// </summary>
		public static bool LThan( double standard, double value )
		{
			// True only when value is below standard by more than the allowance; e.g. standard 1
			// and value 0.9999999999 is not less.
			return !GTEqual( standard, value );
		}

		public static bool LThan( double standard, double value, double allowance )
		{
			return !GTEqual( standard, value, allowance );
		}


		/// <summary> 
		/// extends greater-than-equal relation implied by allowance value for dealing with precision error
		/// </summary>
		public static bool GTEqual( double standard, double value )
		{
			if ( value >= standard )
				return true;

			double allowance = standard * TOLERANCE;
			return Equal( standard, value, allowance );
		}

		/// <summary> 
		/// extends greater-than-equal relation implied by allowance value for dealing with precision error
		/// </summary>
		public static bool GTEqual( double standard, double value, double allowance )
		{
			if ( value >= standard )
				return true;

			return Equal( standard, value, allowance );
		}


		#endregion double allowance comparision

		#region double rounding support

		/// <summary>
		/// returns greatest integer lte value less given allowance 
		/// </summary>
		/// <param name="value">value to be checked</param>
		/// <param name="allowance">allowance to be appliied</param>
		/// <returns>int after allowance has been applied</returns>
		public static int Floor( double value, double allowance )
		{
			// A value just below an integer rounds up to it: 2.9999999999 gives 3, 2.5 gives 2.
			// Whole values return themselves.
			if ( allowance > (Math.Ceiling( value ) - value) )
				return (int)Math.Ceiling( value );
			return (int)Math.Floor( value );
		}

		/// <summary>
		/// returns greatest integer value default allocation to be applied
		/// </summary>
		/// <param name="value">value to be checked</param>
		/// <returns>int after allowance has been applied</returns>
		public static int Floor( double value )
		{
			return Floor( value, TOLERANCE );
		}

		/// <summary>
		/// returns least integer gte value given allowance 
		/// </summary>
		/// <param name="value">value to be checked</param>
		/// <param name="allowance">allowance to be appliied</param>
		/// <returns>int after allowance has been applied</returns>
		public static int Ceil( double value, double allowance )
		{
			// A value just above an integer rounds down to it: 3.0000000001 gives 3, 3.2 gives 4.
			if ( allowance > ( value - Math.Floor( value ) ) )
				return (int)Math.Floor( value );
			return (int)Math.Ceiling( value );
		}

		/// <summary>
		/// returns least integer value gt than value default allocation to be applied
		/// </summary>
		/// <param name="value">value to be checked</param>
		/// <returns>int after allowance has been applied</returns>
		public static int Ceil( double value )
		{
			return Ceil( value, TOLERANCE );
		}

		#endregion double rounding support
	}
	#endregion Comparisons

	#region HexSim path support

	public class HexSimFilename
	{
		/// <summary>
		/// Extract the time step from the extension preceding the last file extension
		/// </summary>
		/// <param name="path">full file path or partial path (i.e., file name)</param>
		/// <returns></returns>
		static public uint ExtractTimeStep( string path )
		{
			// "run.12.bmp" loses ".bmp", then ".12" gives 12. Without a numeric inner extension
			// uint.Parse throws FormatException.
			string file =		Path.GetFileNameWithoutExtension( path );
			string lastExt =	Path.GetExtension(file);
			return uint.Parse( lastExt.TrimStart( new char[] {'.'} ) );
		}

		static public string ExtractTimeSteps( string path )
		{
			string file = Path.GetFileNameWithoutExtension( path );
			string lastExt = Path.GetExtension( file );
			// Same split as ExtractTimeStep, but returns the text, "" when there is no inner
			// extension.
			return lastExt.TrimStart( new char[] { '.' } );
		}


		/// <summary>
		/// Extract file name minus file extensions
		/// </summary>
		/// <param name="path">full file path or partial path (i.e., file name)</param>
		/// <returns></returns>
		static public string ExtractSeriesName( string path )
		{
			// Strips up to two extensions: "run.12.bmp" and "run.bmp" both give "run".
			string seriesName =		Path.GetFileNameWithoutExtension( path );
			seriesName =			Path.GetFileNameWithoutExtension( seriesName );
			return seriesName;
		}
	}
	#endregion // HexSim path support

	#region Events

	/// <summary> Carries the old and the new name </summary>
	public class RenamedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Shares its name with System.IO.RenamedEventArgs; code importing both namespaces must
		/// qualify it.
		/// </summary>
		private string _oldName;
		private string _newName;

		public string OldName { get { return _oldName; } }
		public string NewName { get { return _newName; } }


		public RenamedEventArgs( string oldName, string newName )
		{
			this._oldName = oldName;
			this._newName = newName;
		}
	}

	#endregion

}
