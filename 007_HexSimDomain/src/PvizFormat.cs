/*
 * Defines the visualization records that a simulation writes and a viewer replays, each one a
 * PvizData subtype that knows its record type, its binary layout and which IPvizProcessor callback
 * handles it. Records can be written into a stream as a tag byte plus payload
 * (SaveData/WriteData), read back from the payload (LoadData/ParseData), or stored whole as .bin
 * files under a visualization folder (Serialize/Create). Replaying is a visitor: each record's
 * ProcessData picks the processor method and passes its fields. ReplicateStepIndices is a separate
 * table mapping a replicate and step to a stream position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace HexSimDomain
{
	/// <summary>
	/// Base of every visualization record; the base constructor clears the record, and LoadData,
	/// SaveData and ClearData route through the abstract ParseData, WriteData and SetToDefault
	/// hooks that each subtype fills in.
	/// </summary>
	[Serializable]
	public abstract class PvizData
	{
		#region data members

		/// <summary>
		/// True only after a ParseData call that returned true; ClearData and any failed or
		/// throwing parse set it back to false.
		/// </summary>
		protected bool _hasData;

		#endregion data members

		#region methods
		#region static methods
		/// <summary>
		/// Reads a record that Serialize stored, so type must match the full type name Serialize
		/// used, including the namespace.
		/// </summary>
		public static PvizData Create( string type, string dir, uint rep, uint step )
		{
			IFormatter formatter = new BinaryFormatter();
			// Builds dir/visualization/type.rep.step.bin; for example dir "out", type
			// "HexSimDomain.PvizBirths", rep 1 and step 3 give
			// "out/visualization/HexSimDomain.PvizBirths.1.3.bin" where the separator is '/'.
			string filePath = string.Format( "{0}{1}visualization{1}{2}.{3}.{4}.bin",
				dir, Path.DirectorySeparatorChar, type, rep, step );
			Stream stream = new FileStream( filePath, FileMode.Open, FileAccess.Read, FileShare.Read );
			// The cast assumes the file holds a PvizData subtype; any other stored object throws
			// InvalidCastException.
			PvizData newPvizData = ( PvizData ) formatter.Deserialize( stream );
			stream.Close();
			return newPvizData;
		}
		#endregion static methods

		#region Save/Load/Clear methods

		/// <summary>
		/// Stores the whole object graph with BinaryFormatter, the counterpart of Create, rather
		/// than the compact tag-and-payload layout of SaveData.
		/// </summary>
		public void Serialize( string dir, uint rep, uint step )
		{
			IFormatter formatter = new BinaryFormatter();
			// GetType().ToString() yields the namespace-qualified name, so the file name
			// identifies the concrete subtype that Create must be told.
			string typeName = GetType().ToString();
			string visualizationDir = string.Format("{0}{1}visualization",
				dir, Path.DirectorySeparatorChar );
			// Creates the visualization folder on first use so the FileStream below can open a
			// file inside it.
			if( !Directory.Exists( visualizationDir ))
			{
				Directory.CreateDirectory(visualizationDir);
			}
			string filePath = string.Format( "{0}{1}{2}.{3}.{4}.bin",
				visualizationDir, Path.DirectorySeparatorChar, typeName, rep, step );
			// FileMode.Create replaces any earlier file for the same type, replicate and step.
			Stream stream = new FileStream( filePath, FileMode.Create );
			formatter.Serialize( stream, this );
			stream.Close();
		}

		/// <summary>
		/// This runs before the subtype's constructor body, so the subtype's SetToDefault executes
		/// first and the subtype constructor then overwrites those defaults with its arguments.
		/// </summary>
		public PvizData() // Constructor
		{
			this.ClearData();
		}

		#endregion Save/Load/Clear

		#region processor (visitor) methods

		/// <summary>
		/// Default visitor dispatch; subtypes override this to call the processor method specific
		/// to their data.
		/// </summary>
		public virtual void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoDefaultAction( this );
		}

		#endregion processor methods

		#region virtual methods

		/// <summary>
		/// Called by the LoadData() method, to be implemented for each subtype, where the
		/// parsing will occur on each type of data.
		/// </summary>
		/// <param name="bRdr">new BinaryReader( inputStream )</param>
		/// <returns>true-> the parsing was done 'fine', but is the data 'valid'?</returns>
		protected abstract bool ParseData( BinaryReader bRdr );

		/// <summary>
		/// Called by the SaveData() method, to be implemented for each subtype, where
		/// the writing of the type will occur.
		/// </summary>
		/// <param name="bWtr">new BinaryWriter( outputStream )</param>
		/// <returns>Did the writer write 'fine'?</returns>
		protected abstract bool WriteData( BinaryWriter bWtr );

		/// <summary>
		/// Specific to each subtype, this method sets each data member to a reasonable
		/// default value, and should also set _hasData = false;
		/// </summary>
		protected abstract void SetToDefault();

		#endregion virtual methods

		/// <summary>
		/// Assign a method that will parse the binary file to extract the data for each
		/// subtype that derives from this base type.
		/// </summary>
		/// <param name="bRdr">A BinaryReader object that has already opened the Stream</param>
		public void LoadData( BinaryReader bRdr )
		{
			// Any exception from ParseData, such as reading past the end of the stream, is
			// swallowed and the record is cleared, so callers only see the outcome through
			// HasData.
			try
			{
				_hasData = this.ParseData( bRdr );
				if( !this.HasData )
				{
					// A parse that returned false also resets the fields, so partly read values
					// never stay behind.
					this.ClearData();
				}
			}
			catch
			{
				// Same reset as a false result, keeping a failed record in its default state.
				this.ClearData();
			}
		}

		/// <summary>
		/// All derivations of the PvizData type will implement the WriteData method to
		/// write their expression of the data into the binary stream.
		/// </summary>
		/// <param name="bWtr">A BinaryWriter object created from an output stream</param>
		/// <returns>Status true == all ok</returns>
		public MethodResult SaveData( BinaryWriter bWtr )
		{
			// Starts as success; the status is overwritten by WriteData's own result.
			MethodResult retVal = new MethodResult(true);

			try
			{
				retVal.Status = this.WriteData( bWtr );
				// The explicit bool conversion of MethodResult is what tests the write outcome
				// here.
				if( !( bool )retVal )
				{
					retVal.Text = "Failed to write pviz record.\n";
				}
			}
			catch( Exception ex )
			{
				// An exception becomes a false status with the exception text attached after the
				// usual message, instead of propagating.
				retVal.Status = false;
				retVal.Text = "Failed to write pviz record.\n" + ex.ToString();
			}
			return retVal;
		}

		/// <summary>
		/// Delete contents of this data member, must be consistent with SetToDefault().
		/// The DEFAULT operation.
		/// </summary>
		public void ClearData()
		{
			// SetToDefault runs first, then the flag is cleared here, so a subtype's SetToDefault
			// does not need to reset _hasData itself.
			this.SetToDefault();
			_hasData = false;
		}

		#endregion methods

		#region properties

		/// <summary>
		/// Each subtype reports its fixed PvizRecordType through this property.
		/// </summary>
		public abstract PvizRecordType RecordType
		{
			get;	// means there MUST be a 'get' method in derived class.
		}

		public bool HasData
		{
			get { return _hasData; }
		}

		#endregion properties
	}

	#region Data Subclasses

	/// <summary>
	/// Marks the end of a record stream; it carries no payload, so parsing consumes nothing and
	/// succeeds.
	/// </summary>
	[Serializable]
	public class PvizEnd : PvizData
	{
		public override PvizRecordType RecordType
		{
			get { return PvizRecordType.FileEnd; }
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoEnd();
		}

		public override string ToString()
		{
			return "PvizEnd: END OF DATA";
		}

		protected override void SetToDefault()
		{
		}

		protected override bool ParseData( BinaryReader bRdr )
		{ return true; }

		protected override bool WriteData( BinaryWriter bWtr )
		{
			// The record is just one zero tag byte.
			bWtr.Write( ( byte )0 );
			return true;
		}
	}

	/// <summary>
	/// Carries the replicate and time step that later records belong to; the event number and clear
	/// flag are set only through the four-argument constructor.
	/// </summary>
	[Serializable]
	public class PvizSimClock : PvizData
	{
		private uint _replicate;
		private uint _timeStep;
		private uint _event;
		private bool _clear;

		public override PvizRecordType RecordType
		{
			get { return PvizRecordType.SimClock; }
		}

		public uint Replicate
		{
			get { return _replicate; }
		}

		public uint TimeStep
		{
			get { return _timeStep; }
		}

		public uint Event
		{
			get { return _event; }
		}

		public bool Clear
		{
			get { return _clear; }
		}

		public PvizSimClock()
		{ }

		public PvizSimClock( uint rep, uint timeStep )
		{
			_replicate = rep;
			_timeStep = timeStep;
		}

		/// <summary>
		/// The only constructor that sets _event and _clear; the other two leave them at their
		/// defaults.
		/// </summary>
		public PvizSimClock( uint rep, uint timeStep, uint eventNum, bool clear )
		{
			_replicate = rep;
			_timeStep = timeStep;
			_event = eventNum;
			_clear = clear;
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			// The processor receives all four values, including event and clear, even though only
			// replicate and step travel in the binary record.
			ipp.DoSimClock( Replicate, TimeStep, Event, Clear );
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "PvizSimClock:  " );
			sb.AppendFormat( "R={0}  Y={1} E={2}", _replicate, _timeStep, _event );
			return sb.ToString();
		}

		#region methods inherited from abstract class

		/// <summary>
		/// Resets the counters but leaves _clear as it is.
		/// </summary>
		protected override void SetToDefault()
		{
			_replicate = 0;
			_timeStep = 0;
			_event = 0;
		}

		/// <summary>
		/// Reads the payload after the tag byte, which this method does not consume: two
		/// little-endian uint32 values, replicate then step, matching WriteData.
		/// </summary>
		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;

			_replicate = bRdr.ReadUInt32();
			_timeStep = bRdr.ReadUInt32();

			retVal = true;

			return retVal;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;

			// Tag byte 8, followed by 4 bytes of replicate and 4 of step, 9 bytes in total.
			bWtr.Write( ( byte )8 );
			bWtr.Write( _replicate );
			bWtr.Write( _timeStep );

			retVal = true;

			return retVal;
		}

		#endregion methods inherited from abstract class
	}

	/// <summary>
	/// A record with no fields that tells the processor to reset its clock.
	/// </summary>
	[Serializable]
	public class PvizClockReset : PvizData
	{
		public override PvizRecordType RecordType
		{
			get { return PvizRecordType.ClockReset; }
		}

		public PvizClockReset()
		{ }

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoClockReset();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "PvizClockReset" );
			return sb.ToString();
		}

		#region methods inherited from abstract class

		protected override void SetToDefault()
		{
		}

		protected override bool ParseData( BinaryReader bRdr )
		{
			return true;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;

			// The record is a single tag byte 28 with no payload.
			bWtr.Write( ( byte )28 );

			retVal = true;

			return retVal;
		}

		#endregion methods inherited from abstract class
	}

	/// <summary>
	/// Index of (replicate, step, position) rows kept in a DataTable in the order they were added.
	/// </summary>
	public class ReplicateStepIndices
	{
		#region fields

		const string REP_COL_NAME = "Replicate";
		const string STEP_COL_NAME = "Step";
		const string POS_COL_NAME = "Position";
		/// <summary>
		/// Returned by both GetFilePos overloads when there is no matching row.
		/// </summary>
		const long POS_NOT_FOUND = -1;

		DataTable _dt;
		uint _maxRep;
		uint _maxStep;

		#endregion fields

		public int StepCount
		{
			get
			{
				return _dt.Rows.Count;
			}
		}

		/// <summary>
		/// Returns the replicate of the most recently added row, or 1 when the table is empty; it
		/// does not read _maxRep.
		/// </summary>
		public uint MaxReplicate
		{
			get
			{
				int cnt = _dt.Rows.Count;
				if( cnt < 1 )
				{
					return 1;
				}
				return this.GetReplicate( cnt - 1 );
			}
		}

		/// <summary>
		/// Returns the step of the most recently added row, or 1 when the table is empty, so it is
		/// the highest step only if rows were added in step order.
		/// </summary>
		public uint MaxStep
		{
			get
			{
				int cnt = _dt.Rows.Count;
				if( cnt < 1 )
				{
					return 1;
				}
				return this.GetStep( cnt - 1 );
			}
		}

		#region constructors

		public ReplicateStepIndices()
		{
			this.InitializeDataTable();
		}

		#endregion constructors

		#region methods

		/// <summary>
		/// Finds the first row whose replicate and step both match and returns its stored position;
		/// for example after Add(1, 3, 4096), GetFilePos(1, 3) gives 4096 and GetFilePos(1, 4)
		/// gives -1.
		/// </summary>
		public long GetFilePos( uint rep, uint step )
		{
			long retVal = POS_NOT_FOUND;
			// Builds a DataTable filter expression such as "[Replicate] = '1' AND [Step] = '3'",
			// which DataTable converts to the uint column types.
			string filter = String.Format( "[{0}] = '{1}' AND [{2}] = '{3}'", REP_COL_NAME, rep, STEP_COL_NAME, step );
			DataRow[] foundRows = _dt.Select( filter );
			if( foundRows.Length > 0 )
			{
				retVal = ( long )foundRows[0][POS_COL_NAME];
			}
			return retVal;
		}

		/// <summary>
		/// An index at or past the row count gives -1 rather than throwing.
		/// </summary>
		public long GetFilePos( int index )
		{
			long retVal = POS_NOT_FOUND;
			if( index < _dt.Rows.Count )
			{
				retVal = ( long )_dt.Rows[index][POS_COL_NAME];
			}
			return retVal;
		}

		/// <summary>
		/// Unlike GetFilePos, an index outside the rows throws from the DataRowCollection indexer.
		/// </summary>
		public uint GetReplicate( int index )
		{
			return ( uint )_dt.Rows[index][REP_COL_NAME];
		}

		public uint GetStep( int index )
		{
			return ( uint )_dt.Rows[index][STEP_COL_NAME];
		}

		/// <summary>
		/// Records the running maxima, then appends the row; duplicate (replicate, step) pairs are
		/// kept and lookups return the first one.
		/// </summary>
		public void Add( uint rep, uint step, long pos )
		{
			if( _maxRep < rep )
			{
				_maxRep = rep;
			}
			if( _maxStep < step )
			{
				_maxStep = step;
			}
			_dt.Rows.Add( new object[] { rep, step, pos } );
		}

		/// <summary>
		/// Produces a right-aligned text table: a header row of column names, then one line per
		/// row.
		/// </summary>
		public string AsString()
		{
			StringBuilder sb = new StringBuilder();

			int maxColNameSize = -1;
			foreach( DataColumn dc in _dt.Columns )
			{
				if( maxColNameSize < dc.ColumnName.Length )
				{
					maxColNameSize = dc.ColumnName.Length;
				}
			}

			// Width is the longest column name plus two; with Replicate (9), Step (4) and Position
			// (8) it is 11, so the format becomes "{0,11}".
			maxColNameSize += 2;

			string fmt = "{0," + maxColNameSize.ToString() + "}";
			foreach( DataColumn dc in _dt.Columns )
			{
				sb.AppendFormat( fmt, dc.ColumnName );
			}
			foreach( DataRow dr in _dt.Rows )
			{
				sb.Append( Environment.NewLine );
				for( int i = 0; i < _dt.Columns.Count; i++ )
				{
					sb.AppendFormat( fmt, dr[i] );
				}
			}
			return sb.ToString();
		}

		private void InitializeDataTable()
		{
			_dt = new DataTable();
			_dt.Columns.Add( REP_COL_NAME, typeof( uint ) );
			_dt.Columns.Add( STEP_COL_NAME, typeof( uint ) );
			_dt.Columns.Add( POS_COL_NAME, typeof( long ) );
			_maxRep = 0;
			_maxStep = 0;
		}

		#endregion methods
	}

	/// <summary>
	/// Births per hexagon, keyed by hexagon index, together with the maximum count used to scale
	/// the colour gradient.
	/// </summary>
	[Serializable]
	public class PvizBirths : PvizData
	{
		#region fields
		SortedList<uint, float> _births;
		uint _maxBirths;
		#endregion fields

		public override PvizRecordType RecordType
		{
			get 
			{
				return PvizRecordType.Births ; 
			}
		}

		public SortedList<uint, float> Births
		{
			get
			{
				return _births;
			}
		}

		/// <summary>
		/// Copies the entries into a new list, so later changes to the caller's list do not affect
		/// this record.
		/// </summary>
		public PvizBirths( SortedList<uint,float> births, uint maxBirths )
		{
			_births = new SortedList<uint, float>();
			_maxBirths = maxBirths;
			foreach( uint hex in births.Keys )
			{
				_births[hex] = births[hex];
			}
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			// The gradient gets at least 5 colours: a maximum of 3 requests 5, a maximum of 12
			// requests 12.
			ipp.DoHexagons( _births, ipp.GetGradientColors( _maxBirths < 5 ? 5 : _maxBirths ) );
		}

		/// <summary>
		/// Payload after the tag byte: a uint32 count, then count pairs of uint32 hexagon and
		/// double value; a repeated hexagon makes SortedList.Add throw, which LoadData turns into a
		/// cleared record.
		/// </summary>
		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;
			uint numB = bRdr.ReadUInt32();
			if( _births.Capacity < numB )
			{
				_births.Capacity = ( int )numB;
			}
			for( uint i = 0; i < numB; i++ )
			{
				uint hex = bRdr.ReadUInt32();
				// Values are stored as double on disk and narrowed back to float here, so a value
				// written from a float returns unchanged.
				float val = ( float )bRdr.ReadDouble();
				_births.Add( hex, val );
			}

			retVal = true;

			return retVal;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;

			// Tag 92, then the count and the sorted (hexagon, value) pairs, the layout ParseData
			// reads.
			bWtr.Write( ( byte )92 );
			bWtr.Write( ( uint )_births.Count );
			foreach( KeyValuePair<uint, float> keyVal in _births )
			{
				bWtr.Write( keyVal.Key );
				bWtr.Write( ( double )keyVal.Value );
			}

			retVal = true;
			return retVal;
		}

		protected override void SetToDefault()
		{
		}
	}

	/// <summary>
	/// Same layout and parsing as PvizBirths, tagged 93, with deaths per hexagon.
	/// </summary>
	[Serializable]
	public class PvizDeaths : PvizData
	{
		#region fields

		SortedList<uint, float> _deaths;
		uint _maxDeaths;

		#endregion fields

		public override PvizRecordType RecordType
		{
			get
			{
				return PvizRecordType.Deaths;
			}
		}

		public SortedList<uint, float> Deaths
		{
			get
			{
				return _deaths;
			}
		}

		public PvizDeaths( SortedList<uint, float> deaths, uint maxDeaths )
		{
			_deaths = new SortedList<uint, float>();
			_maxDeaths = maxDeaths;
			foreach( uint hex in deaths.Keys )
			{
				_deaths[hex] = deaths[hex];
			}
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoHexagons( _deaths, ipp.GetGradientColors( _maxDeaths < 5 ? 5 : _maxDeaths ) );
		}

		#region implementation of abstract methods

		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;
			uint numD = bRdr.ReadUInt32();
			if( _deaths.Capacity < numD )
			{
				_deaths.Capacity = ( int )numD;
			}
			for( uint i = 0; i < numD; i++ )
			{
				uint hex = bRdr.ReadUInt32();
				float val = ( float )bRdr.ReadDouble();
				_deaths.Add( hex, val );
			}

			retVal = true;

			return retVal;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;

			bWtr.Write( ( byte )93 );
			bWtr.Write( ( uint )_deaths.Count );
			foreach( KeyValuePair<uint, float> keyVal in _deaths )
			{
				bWtr.Write( keyVal.Key );
				bWtr.Write( ( double )keyVal.Value );
			}

			retVal = true;
			return retVal;
		}

		protected override void SetToDefault()
		{ }

		#endregion implementation of abstract methods
	}

	/// <summary>
	/// Barrier deaths per hexagon, same layout as PvizBirths, tagged 97; the constructor takes
	/// integer counts and stores them as float.
	/// </summary>
	[Serializable]
	public class PvizBarrierDeath : PvizData
	{
		#region fields

		SortedList<uint, float> _death;
		uint _maxDeaths;

		#endregion fields

		#region properties

		public override PvizRecordType RecordType
		{
			get
			{
				return PvizRecordType.BarrierDeath;
			}
		}

		public SortedList<uint, float> Death
		{
			get
			{
				return _death;
			}
		}
		#endregion properties

		public PvizBarrierDeath( SortedList<uint, uint> death, uint maxDeaths )
		{
			_death = new SortedList<uint, float>();
			_maxDeaths = maxDeaths;
			foreach( uint hex in death.Keys )
			{
				// Each uint count converts implicitly to float as it is copied into the new list.
				_death[hex] = death[hex];
			}
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoHexagons( _death, ipp.GetGradientColors( _maxDeaths < 5 ? 5 : _maxDeaths ) );
		}

		#region implementation of abstract methods

		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;
			uint numD = bRdr.ReadUInt32();
			if( _death.Capacity < numD )
			{
				_death.Capacity = ( int )numD;
			}
			for( uint i = 0; i < numD; i++ )
			{
				uint hex = bRdr.ReadUInt32();
				float val = ( float )bRdr.ReadDouble();
				_death.Add( hex, val );
			}

			retVal = true;

			return retVal;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;

			bWtr.Write( ( byte )97 );
			bWtr.Write( ( uint )_death.Count );
			foreach( KeyValuePair<uint, float> keyVal in _death )
			{
				bWtr.Write( keyVal.Key );
				bWtr.Write( ( double )keyVal.Value );
			}

			retVal = true;
			return retVal;
		}

		protected override void SetToDefault()
		{ }

		#endregion implementation of abstract methods
	}

	/// <summary>
	/// Barrier deflections per hexagon, same layout as PvizBirths, tagged 95, built from integer
	/// counts stored as float.
	/// </summary>
	[Serializable]
	public class PvizBarrierDeflect : PvizData
	{
		#region fields

		SortedList<uint, float> _deflects;
		uint _maxDeflects;

		#endregion fields

		#region properties

		public override PvizRecordType RecordType
		{
			get
			{
				return PvizRecordType.BarrierDeflection;
			}
		}

		public SortedList<uint, float> Deflections
		{
			get
			{
				return _deflects;
			}
		}
		#endregion properties

		public PvizBarrierDeflect( SortedList<uint, uint> deflects, uint maxDeflects )
		{
			_deflects = new SortedList<uint, float>();
			_maxDeflects = maxDeflects;
			foreach( uint hex in deflects.Keys )
			{
				_deflects[hex] = deflects[hex];
			}
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoHexagons( _deflects, ipp.GetGradientColors( _maxDeflects < 5 ? 5 : _maxDeflects ) );
		}

		#region implementation of abstract methods

		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;
			uint numD = bRdr.ReadUInt32();
			if( _deflects.Capacity < numD )
			{
				_deflects.Capacity = ( int )numD;
			}
			for( uint i = 0; i < numD; i++ )
			{
				uint hex = bRdr.ReadUInt32();
				float val = ( float )bRdr.ReadDouble();
				_deflects.Add( hex, val );
			}

			retVal = true;

			return retVal;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;

			bWtr.Write( ( byte )95 );
			bWtr.Write( ( uint )_deflects.Count );
			foreach( KeyValuePair<uint, float> keyVal in _deflects )
			{
				bWtr.Write( keyVal.Key );
				bWtr.Write( ( double )keyVal.Value );
			}

			retVal = true;
			return retVal;
		}

		protected override void SetToDefault()
		{ }

		#endregion implementation of abstract methods
	}

	/// <summary>
	/// Barrier transmissions per hexagon, same layout as PvizBirths, tagged 96, built from integer
	/// counts stored as float.
	/// </summary>
	[Serializable]
	public class PvizBarrierTransmit : PvizData
	{
		#region fields

		SortedList<uint, float> _transmits;
		uint _maxTransmits;

		#endregion fields

		#region properties

		public override PvizRecordType RecordType
		{
			get
			{
				return PvizRecordType.BarrierTransmission;
			}
		}

		public SortedList<uint, float> Transmissions
		{
			get
			{
				return _transmits;
			}
		}
		#endregion properties

		public PvizBarrierTransmit( SortedList<uint, uint> transmits, uint maxTransmits )
		{
			_transmits = new SortedList<uint, float>();
			_maxTransmits = maxTransmits;
			foreach( uint hex in transmits.Keys )
			{
				_transmits[hex] = transmits[hex];
			}
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoHexagons( _transmits, ipp.GetGradientColors( _maxTransmits < 5 ? 5 : _maxTransmits ) );
		}

		#region implementation of abstract methods

		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;
			uint numD = bRdr.ReadUInt32();
			if( _transmits.Capacity < numD )
			{
				_transmits.Capacity = ( int )numD;
			}
			for( uint i = 0; i < numD; i++ )
			{
				uint hex = bRdr.ReadUInt32();
				float val = ( float )bRdr.ReadDouble();
				_transmits.Add( hex, val );
			}

			retVal = true;

			return retVal;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;

			bWtr.Write( ( byte )96 );
			bWtr.Write( ( uint )_transmits.Count );
			foreach( KeyValuePair<uint, float> keyVal in _transmits )
			{
				bWtr.Write( keyVal.Key );
				bWtr.Write( ( double )keyVal.Value );
			}

			retVal = true;
			return retVal;
		}

		protected override void SetToDefault()
		{ }

		#endregion implementation of abstract methods
	}

	/// <summary>
	/// Colour table keyed by a type number; the parameterless constructor ends with an empty list
	/// created by the base constructor's ClearData.
	/// </summary>
	[Serializable]
	public class PvizColors : PvizData
	{
		#region fields

		SortedList<uint, System.Drawing.Color> _colors;

		#endregion fields

		public override PvizRecordType RecordType
		{
			get
			{
				return PvizRecordType.Colors;
			}
		}

		public SortedList<uint, System.Drawing.Color> ColorList
		{
			get
			{
				return _colors;
			}
		}

		public PvizColors()
		{ }
		
		/// <summary>
		/// Stores the caller's list itself rather than a copy, so the caller's later changes show
		/// here.
		/// </summary>
		public PvizColors( SortedList<uint, System.Drawing.Color> colors )
		{
			this.SetToDefault();
			_colors = colors;
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoColors( this.ColorList );
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "PvizColors:  " );

			sb.AppendFormat( "Total={0}", _colors.Count );

			foreach( KeyValuePair<uint, System.Drawing.Color> item in _colors )
			{
				sb.AppendFormat( "\n{0,3} : ", item.Key );
				System.Drawing.Color clr = item.Value;
				sb.AppendFormat( "a{0,-3} ", clr.A );
				sb.AppendFormat( "r{0,-3} g{1,-3} b{2,-3}", clr.R, clr.G, clr.B );
			}

			return sb.ToString();
		}

		#region methods inherited from abstract class

		protected override void SetToDefault()
		{
			_colors = new SortedList<uint, System.Drawing.Color>();
		}

		/// <summary>
		/// Payload is a one-byte count, then five bytes per entry: type, alpha, red, green, blue.
		/// </summary>
		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;

			byte count = bRdr.ReadByte();
			if( _colors.Capacity < count )
			{
				_colors.Capacity = count;
			}
			for( byte i = 0; i < count; i++ )
			{
				byte t, a, r, g, b;
				t = bRdr.ReadByte();
				a = bRdr.ReadByte();
				r = bRdr.ReadByte();
				g = bRdr.ReadByte();
				b = bRdr.ReadByte();
				_colors.Add( t, System.Drawing.Color.FromArgb( a, r, g, b ) );
			}

			retVal = true;

			return retVal;
		}

		/// <summary>
		/// Tag 2, then the count and every key written as single bytes, matching the one-byte reads
		/// in ParseData; the byte key converts back to uint for each lookup.
		/// </summary>
		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;

			bWtr.Write( (byte)2 );
			bWtr.Write( ( byte )_colors.Count );
			byte type;
			foreach( uint item in _colors.Keys )
			{
				type = ( byte )item;
				bWtr.Write( type );
				bWtr.Write( _colors[type].A );
				bWtr.Write( _colors[type].R );
				bWtr.Write( _colors[type].G );
				bWtr.Write( _colors[type].B );
			}

			retVal = true;
			return retVal;
		}

		#endregion methods inherited from abstract class
	}

	/// <summary>
	/// One population's group of hexagons, all drawn with the same colour index.
	/// </summary>
	[Serializable]
	public class PvizGroup : PvizData
	{
		#region fields

		uint _populationId;
		List<uint> _range;
		byte _color;

		#endregion fields

		public override PvizRecordType RecordType
		{
			get
			{
				return PvizRecordType.Group;
			}
		}

		public uint PopulationId
		{
			get { return _populationId; }
		}

		public List<uint> Range
		{
			get { return _range; }
		}

		public byte Color
		{
			get { return _color; }
		}

		public PvizGroup()
		{ }

		/// <summary>
		/// Copies the range into a new list, so the caller can reuse its own list.
		/// </summary>
		public PvizGroup( uint popId, List<uint> range, byte color )
		{
			_populationId = popId;
			_color = color;
			_range = new List<uint>( range );
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoGroup( this.PopulationId, this.Range, this.Color );
		}

		protected override bool ParseData( BinaryReader bRdr )
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "PvizGroup:  " );

			sb.AppendFormat( "PopulationId={0}\n", _populationId );
			sb.AppendFormat( "Total={0}\n", _range.Count );
			uint i = 0;

			foreach( uint hexIndex in _range )
			{
				sb.AppendFormat( "i{0}.h{1}.c{2}  ", i++, hexIndex, _color );
			}

			return sb.ToString();
		}

		#region methods inherited from abstract class

		protected override void SetToDefault()
		{
			_range = new List<uint>();
			_populationId = 0;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			return true;
		}

		#endregion methods inherited from abstract class
	}
	/// <summary>
	/// Hexagons of one population that share a trait index, passed as a group to the processor's
	/// DoTrait.
	/// </summary>
	[Serializable]
	public class PvizTraitCount : PvizData
	{
		#region fields
		protected ulong _traitIndex;
		protected uint _popId;
		protected List<uint> _hexagons = new List<uint>();
		#endregion fields

		public ulong TraitIndex
		{
			get { return _traitIndex; }
			set { _traitIndex = value; }
		}

		public uint PopId
		{
			get { return _popId; }
			set { _popId = value; }
		}

		public override PvizRecordType RecordType
		{
			get
			{
				return PvizRecordType.TraitCount;
			}
		}

		public List<uint> Hexagons
		{
			get
			{
				return _hexagons;
			}
		}

		/// <summary>
		/// Keeps the caller's list by reference, replacing the list that the field initializer and
		/// SetToDefault created.
		/// </summary>
		public PvizTraitCount( uint popId, ulong traitIndex, List<uint> hexagons )
		{
			_traitIndex = traitIndex;
			_popId = popId;
			_hexagons = hexagons;
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoTrait( _popId, _traitIndex, _hexagons );
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "PvizTraitCount:  " );

			sb.AppendFormat( "PopId = {0}, TraitIndex {1}, Hexagons: ", _popId, _traitIndex );
			foreach( uint hex in _hexagons )
			{
				sb.AppendFormat( "{0}, ", hex );
			}
			return sb.ToString();
		}

		#region methods inherited from abstract class

		protected override void SetToDefault()
		{
			_popId = 0;
			_traitIndex = 0;
			_hexagons = new List<uint>();
		}

		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;
			return retVal;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;
			return retVal;
		}

		#endregion methods inherited from abstract class
	}
	/// <summary>
	/// One population at one hexagon, passed to the processor's DoInteraction.
	/// </summary>
	[Serializable]
	public class PvizInteraction : PvizData
	{
		#region fields
		protected uint _hexagon;
		protected uint _popId;
		#endregion fields

		public uint PopId
		{
			get { return _popId; }
			set { _popId = value; }
		}

		public override PvizRecordType RecordType
		{
			get
			{
				return PvizRecordType.Interaction;
			}
		}

		public uint Hexagon
		{
			get { return _hexagon; }
		}

		public PvizInteraction( uint popId, uint hexagon )
		{
			_popId = popId;
			_hexagon = hexagon;
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoInteraction( _popId, _hexagon );
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "PvizInteractiont:  " );

			sb.AppendFormat( "PopId = {0}, Hexagon: {1}", _popId, _hexagon );
			return sb.ToString();
		}

		#region methods inherited from abstract class

		protected override void SetToDefault()
		{
			_popId = 0;
			_hexagon = 0;
		}

		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;
			return retVal;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;
			return retVal;
		}

		#endregion methods inherited from abstract class
	}

	/// <summary>
	/// The hexagon path of one individual, passed to the processor together with its population and
	/// trait index.
	/// </summary>
	[Serializable]
	public class PvizMovepath : PvizData
	{
		#region fields

		uint _indivID;
		uint _popID;
		protected ulong _traitIndex;
		private List<uint> _movepath;
		
		#endregion fields


		public override PvizRecordType RecordType
		{
			get
			{
				return PvizRecordType.MovePath;
			}
		}

		public uint IndivID
		{
			get
			{
				return _indivID;
			}
		}

		public uint PopID
		{
			get
			{
				return _popID;
			}
		}

		/// <summary>
		/// Returns a new array on each read, so callers cannot change the stored path through it.
		/// </summary>
		public uint[] Movepath
		{
			get
			{
				return _movepath.ToArray();
			}
		}

		public PvizMovepath()
		{ }

		public PvizMovepath( uint indivID, uint popID, ulong traitIndex, IEnumerable<uint> movePath )
		{
			_indivID = indivID;
			_popID = popID;
			_traitIndex = traitIndex;
			_movepath = new List<uint>( movePath );
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "PvizMovepath:  " );

			sb.AppendFormat( "IndivID={0}  ", _indivID );
			sb.AppendFormat( "Total={0}\n", _movepath.Count );
			foreach( uint element in _movepath )
			{
				sb.AppendFormat( "{0}  ", element );
			}
			return sb.ToString();
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			ipp.DoMovePath( this.IndivID, this.PopID, _traitIndex, this.Movepath );
		}

		#region methods inherited from abstract class

		protected override void SetToDefault()
		{
			_movepath = new List<uint>();
		}

		/// <summary>
		/// Payload after the tag byte: uint32 individual id, uint32 length, then that many uint32
		/// hexagons; population and trait index are not part of the record.
		/// </summary>
		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;

			_indivID = bRdr.ReadUInt32();
			uint len = bRdr.ReadUInt32();
			if( _movepath.Count < len )
			{
				_movepath = new List<uint>( ( int )len ); ;
			}
			for( int i = 0; i < len; i++ )
			{
				_movepath.Add( bRdr.ReadUInt32() );
			}

			retVal = true;

			return retVal;
		}

		/// <summary>
		/// Tag 4, then individual id, path length and each hexagon, the layout ParseData reads.
		/// </summary>
		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = true;

			bWtr.Write( ( byte )4 );
			bWtr.Write( _indivID );
			bWtr.Write( ( uint )_movepath.Count );
			foreach( uint element in _movepath )
			{
				bWtr.Write( element );
			}

			retVal = true;

			return retVal;
		}

		#endregion methods inherited from abstract class
	}

	/// <summary>
	/// An individual's explored path with start, end and path count; its binary record carries tag
	/// 90.
	/// </summary>
	[Serializable]
	public class Pviz_deprecatedExploration : PvizData
	{
		#region fields

		uint _indivID;
		uint _start;
		uint _end;
		uint _paths;
		uint[] _exploredPath;

		#endregion fields

		public override PvizRecordType RecordType
		{
			get
			{
				return PvizRecordType.deprecatedExploration;
			}
		}

		public uint IndivID
		{
			get
			{
				return _indivID;
			}
		}

		public uint End
		{
			get
			{
				return _end;
			}
		}

		public uint Start
		{
			get
			{
				return _start;
			}
		}

		public uint[] ExploredPath
		{
			get
			{
				return _exploredPath;
			}
		}

		public override void ProcessData( IPvizProcessor ipp )
		{
			// The individual id is widened to long for the processor call; _paths is not passed.
			ipp.DoExploration( ( long )this.IndivID, this.ExploredPath, this.Start, this.End );
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "Pviz_deprecatedExploration:  " );

			sb.AppendFormat( "IndivID={0}  ", _indivID );
			sb.AppendFormat( "start {0}  ", _start );
			sb.AppendFormat( "end {0}  ", _end );
			sb.AppendFormat( "paths {0}  ", _paths );
			sb.AppendFormat( "Total={0}\n", _exploredPath.Length );
			foreach( uint element in _exploredPath )
			{
				sb.AppendFormat( "{0}  ", element );
			}
			return sb.ToString();
		}

		#region methods inherited from abstract class

		protected override void SetToDefault()
		{
			_exploredPath = new uint[0];
		}

		/// <summary>
		/// Reads four uint32 fields, then a length and that many uint32 entries; the array is
		/// replaced only when shorter than the length.
		/// </summary>
		protected override bool ParseData( BinaryReader bRdr )
		{
			bool retVal = false;

			_indivID = bRdr.ReadUInt32();
			_start = bRdr.ReadUInt32();
			_end = bRdr.ReadUInt32();
			_paths = bRdr.ReadUInt32();
			uint len = bRdr.ReadUInt32();
			if( _exploredPath.Length < len )
			{
				_exploredPath = new uint[( int )len];
			}
			for( int i = 0; i < len; i++ )
			{
				_exploredPath[i] = bRdr.ReadUInt32();
			}

			retVal = true;

			return retVal;
		}

		protected override bool WriteData( BinaryWriter bWtr )
		{
			bool retVal = false;

			bWtr.Write( (byte)90 );
			bWtr.Write( _indivID );
			bWtr.Write( _start );
			bWtr.Write( _end );
			bWtr.Write( _paths );
			bWtr.Write( ( uint )_exploredPath.Length );
			foreach( uint element in _exploredPath )
			{
				bWtr.Write( element );
			}

			retVal = true;

			return retVal;
		}

		#endregion methods inherited from abstract class

		public Pviz_deprecatedExploration()
		{
		}
	}

	#endregion Data Subclasses
}
