/*
 * Converts a polyline shapefile and its same-named .dbf attribute table into a stream network
 * file, with one StreamNode for each polyline record. CreateStreamJunctions and
 * CreateStreamJunctionData must run before Create or Create2. Those two methods use the filled
 * junction tables to orient each reach and to collect the reach IDs linked at its end junctions.
 * Create reads attributes through the Jet OLE DB provider and Create2 through IODbfFile. Both pair
 * the nth shape record with the nth table row. Requested columns are added to _properties, which
 * is never cleared. A second Create call on the same instance therefore hits a duplicate key once
 * any column matches, and returns a failure.
 */
namespace HexSimDomain
{
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Drawing;

public class ShapeFileToNetwork
{
	private string _shapeFile;
	private string _networkFile;
	private GridGeometry _grid;
	private Dictionary<string, int> _properties;
	/// <summary>
	/// Filled by CreateStreamJunctions and queried by reach ID and junction ID while the network is
	/// built.
	/// </summary>
	private StreamJunctions _junctions;
	/// <summary>
	/// Filled by CreateStreamJunctionData and used to map a polyline end point to a junction ID.
	/// </summary>
	private StreamJunctionData _nodeData;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="shapeFile">full name to shape file</param>
	/// <param name="networkFile">full name to network file to create</param>
	/// <param name="grid">WRAPSIM grid geometry</param>
	public ShapeFileToNetwork(string shapeFile, string networkFile, GridGeometry grid)
	{
		_shapeFile = shapeFile;
		_networkFile = networkFile;
		_grid = grid;
		_junctions = new StreamJunctions();
		_nodeData = new StreamJunctionData();
		_properties = new Dictionary<string, int>();
	}
	/// <summary>
	/// Create StreamJunctions
	/// </summary>
	/// <param name="junctionsFile"></param>
	/// <param name="ridColumn"></param>
	/// <param name="fromColumn"></param>
	/// <param name="toColumn"></param>
	/// <returns></returns>
	public MethodResult CreateStreamJunctions(string junctionsFile, string ridColumn, string fromColumn, string toColumn)
	{
		// An 8-byte IntPtr means a 64-bit process. The Jet OLE DB provider is not available there,
		// so the Create2 variant is chosen instead.
		if (IntPtr.Size == 8)
		{
			return _junctions.Create2(junctionsFile, ridColumn, fromColumn, toColumn);
		}
		return _junctions.Create(junctionsFile, ridColumn, fromColumn, toColumn);
	}
	/// <summary>
	/// Create Stream Junction Data
	/// </summary>
	/// <param name="nodeFile"></param>
	/// <param name="idColumn"></param>
	/// <param name="xColumn"></param>
	/// <param name="yColumn"></param>
	/// <returns></returns>
	public MethodResult CreateStreamJunctionData(string nodeFile, string idColumn, string xColumn, string yColumn)
	{
		if (IntPtr.Size == 8)
		{
			return _nodeData.Create2(nodeFile, idColumn, xColumn, yColumn);
		}
		return _nodeData.Create(nodeFile, idColumn, xColumn, yColumn);
	}
	/// <summary>
	/// Create Network
	/// </summary>
	/// <param name="offsetX">GIS model parameter, BIN and World sheet</param>
	/// <param name="offsetY">GIS model parameter, BIN and World sheet</param>
	/// <param name="propertyNames">property names to include in Network</param>
	/// <returns></returns>
	public MethodResult Create(float offsetX, float offsetY, List<string> propertyNames, string ridColumn)
	{
		string dbfFullName;
		string strConn;
		string sql;
		OleDbConnection conn = null;
		OleDbCommand cmd = null;
		OleDbDataReader odr;
		DataTable schemaTable;
		string name;
		int ordinal;
		StreamNetwork network;
		EsriPolyLineShpFileReader reader;
		EsriPolyLineRecord record;
		StreamNode node;
		uint RID;
		List<LineF> segments;
		PointF pt1;
		PointF pt2;
		uint inNodeID;
		PointF pt;
		uint outNodeID;
		uint inHexID;
		uint outHexID;
		float inX;
		float inY;
		float outX;
		float outY;
		float propertyValue;
		// The attribute table has the shapefile's directory and base name with a .dbf extension.
		dbfFullName = Path.GetDirectoryName(_shapeFile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(_shapeFile) + ".dbf";
		// With the dBASE IV extended property, Jet treats the directory as the database and each
		// .dbf file in it as a table.
		strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.GetDirectoryName(_shapeFile) + ";Extended Properties=dBASE IV;";
		sql = "SELECT * FROM [" + Interop.GetShortFileName(dbfFullName) + "]";
		try
		{
			conn = new OleDbConnection(strConn);
			cmd = new OleDbCommand(sql, conn);
			conn.Open();
			odr = cmd.ExecuteReader();
			schemaTable = odr.GetSchemaTable();
			// In the schema table, column 0 of each row is the column name and column 1 its
			// ordinal. Only columns named in propertyNames are kept, so ridColumn must be among
			// them or the lookup below throws and the method fails.
			foreach (DataRow r in schemaTable.Rows)
			{
				name = r[0].ToString();
				ordinal = (int)r[1];
				if (propertyNames.Contains(name))
				{
					_properties.Add(name, ordinal);
				}
			}
			network = new StreamNetwork();
			reader = new EsriPolyLineShpFileReader(_shapeFile);
			RectangleF boundary = reader.BoundingRectangleF;
			record = null;
			node = null;
			// Each shape record consumes one table row, so row order in the .dbf must match record
			// order in the shapefile.
			while (reader.DataAvailable && (record = reader.GetNextRecord()) != null)
			{
				odr.Read();
				RID = uint.Parse(odr[_properties[ridColumn]].ToString());
				segments = record.ToSegmentsList();
				// The reach's end points are the first point of its first segment and the last
				// point of its last segment. A record with no segments throws here and fails the
				// whole conversion.
				pt1 = segments[0].PT1;
				pt2 = segments[segments.Count - 1].PT2;
				inNodeID = _nodeData.GetNode(pt1);
				// If the junction at pt1 does not list this RID among its outgoing reaches, the
				// ends are swapped. After the swap, pt1 is the end whose junction has this reach
				// as outgoing.
				if (!_junctions.GetNodeOut(inNodeID).Contains(RID))
				{
					pt = pt1;
					pt1 = pt2;
					pt2 = pt;
				}
				// Recomputed because the swap above may have changed which point is pt1.
				inNodeID = _nodeData.GetNode(pt1);
				outNodeID = _nodeData.GetNode(pt2);
				if (_grid != null)
				{
					// The y value is measured down from DistanceNS. A point at y = offsetY maps to
					// abstract y = DistanceNS, and one at y = offsetY + DistanceNS maps to 0.
					inHexID = _grid.GetClosestHexagon(_grid.AbstractCoordinates(pt1.X - offsetX, (float)_grid.DistanceNS - (pt1.Y - offsetY)));
					outHexID = _grid.GetClosestHexagon(_grid.AbstractCoordinates(pt2.X - offsetX, (float)_grid.DistanceNS - (pt2.Y - offsetY)));
					inX = inY = outX = outY = 0.0f;
				}
				else
				{
					// Without a grid, hex IDs stay 0 and offset coordinates are kept instead. For
					// example, pt1 (1050, 2030) with offsets (1000, 2000) gives InX 50 and InY 30.
					inHexID = 0;
					outHexID = 0;
					inX = pt1.X - offsetX;
					inY = pt1.Y - offsetY;
					outX = pt2.X - offsetX;
					outY = pt2.Y - offsetY;
				}
				node = new StreamNode();
				node.RID = RID;
				node.InHexId = inHexID;
				node.OutHexId = outHexID;
				node.InX = inX;
				node.InY = inY;
				node.OutX = outX;
				node.OutY = outY;
				// InNodes gets the reach IDs linked at the upstream junction, and OutNodes those
				// linked at the downstream junction.
				foreach (uint upNodeID in _junctions.GetInSegments(inNodeID))
				{
					node.InNodes.Add(upNodeID);
				}
				foreach (uint dnNodeID in _junctions.GetOutSegments(outNodeID))
				{
					node.OutNodes.Add(dnNodeID);
				}
				foreach (string propertyName in _properties.Keys)
				{
					// Convert.ToSingle on the cell value throws for DBNull or text that is not
					// numeric. Any such cell aborts the whole conversion through the catch below.
					propertyValue = Convert.ToSingle(odr[_properties[propertyName]]);
					node.AddProperty(propertyName, propertyValue);
				}
				network.AddPropertyNames(node);
				network.AddNode(RID, node);
			}
			odr.Close();
			conn.Close();
			// Runs only after every reach has been added to the network.
			network.SetAccessibleReaches();
			// As in Create2, without a grid WriteSNX stores the coordinates.
			if (_grid != null)
			{
				network.Write(_networkFile);
			}
			else
			{
				network.WriteSNX(_networkFile);
			}
		}
		catch (Exception exc)
		{
			// Any exception in reading, parsing or writing becomes a failed MethodResult carrying
			// the exception message. It is not rethrown.
			return new MethodResult(false, string.Format("Error creating network {0}", exc.Message));
		}
		finally
		{
			if (cmd != null)
			{
				cmd.Dispose();
			}
			if (conn != null)
			{
				conn.Dispose();
			}
		}
		return new MethodResult(true);
	}
	/// <summary>
	/// Create Network
	/// </summary>
	/// <param name="offsetX">GIS model parameter, BIN and World sheet</param>
	/// <param name="offsetY">GIS model parameter, BIN and World sheet</param>
	/// <param name="propertyNames">property names to include in Network</param>
	/// <returns></returns>
	public MethodResult Create2(float offsetX, float offsetY, List<string> propertyNames, string ridColumn)
	{
		string fullName;
		IODbfFile dbfFile = null;
		StreamNetwork network;
		EsriPolyLineShpFileReader reader;
		EsriPolyLineRecord record;
		StreamNode node;
		int recNum;
		uint RID;
		List<LineF> segments;
		PointF pt1;
		PointF pt2;
		uint inNodeID;
		PointF pt;
		uint outNodeID;
		uint inHexID;
		uint outHexID;
		float inX;
		float inY;
		float outX;
		float outY;
		float propertyValue;
		fullName = Path.GetDirectoryName(_shapeFile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(_shapeFile) + ".dbf";
		try
		{
			dbfFile = new IODbfFile();
			dbfFile.OpenDbfFile(fullName, false);
			dbfFile.ReadHeader();
			// Column positions are the descriptor indexes. Only names listed in propertyNames are
			// kept.
			for (int i = 0; i < dbfFile.GetDescriptorCount(); i++)
			{
				// Only requested columns are kept, as in Create; each must convert to float.
				if (propertyNames.Contains(dbfFile.GetDescriptor(i).GetName()))
					_properties.Add(dbfFile.GetDescriptor(i).GetName(), i);
			}
			network = new StreamNetwork();
			reader = new EsriPolyLineShpFileReader(_shapeFile);
			RectangleF boundary = reader.BoundingRectangleF;
			record = null;
			node = null;
			recNum = 0;
			while (reader.DataAvailable && (record = reader.GetNextRecord()) != null)
			{
				// recNum starts at 0 and advances once per shape record, so record n is paired
				// with .dbf row n.
				dbfFile.ReadRecord(recNum++);
				// Unlike Create, the RID is read by column name, not through _properties.
				RID = uint.Parse(dbfFile.GetString(ridColumn));
				segments = record.ToSegmentsList();
				pt1 = segments[0].PT1;
				pt2 = segments[segments.Count - 1].PT2;
				inNodeID = _nodeData.GetNode(pt1);
				if (!_junctions.GetNodeOut(inNodeID).Contains(RID))
				{
					pt = pt1;
					pt1 = pt2;
					pt2 = pt;
				}
				inNodeID = _nodeData.GetNode(pt1);
				outNodeID = _nodeData.GetNode(pt2);
				if (_grid != null)
				{
					inHexID = _grid.GetClosestHexagon(_grid.AbstractCoordinates(pt1.X - offsetX, (float)_grid.DistanceNS - (pt1.Y - offsetY)));
					outHexID = _grid.GetClosestHexagon(_grid.AbstractCoordinates(pt2.X - offsetX, (float)_grid.DistanceNS - (pt2.Y - offsetY)));
					inX = inY = outX = outY = 0.0f;
				}
				else
				{
					inHexID = 0;
					outHexID = 0;
					inX = pt1.X - offsetX;
					inY = pt1.Y - offsetY;
					outX = pt2.X - offsetX;
					outY = pt2.Y - offsetY;
				}
				node = new StreamNode();
				node.RID = RID;
				node.InHexId = inHexID;
				node.OutHexId = outHexID;
				node.InX = inX;
				node.InY = inY;
				node.OutX = outX;
				node.OutY = outY;
				foreach (uint upNodeID in _junctions.GetInSegments(inNodeID))
				{
					node.InNodes.Add(upNodeID);
				}
				foreach (uint dnNodeID in _junctions.GetOutSegments(outNodeID))
				{
					node.OutNodes.Add(dnNodeID);
				}
				foreach (string propertyName in _properties.Keys)
				{
					// Values are parsed with the invariant culture, so "3.5" reads as 3.5 whatever
					// the machine's regional settings. The stored index in _properties is not used
					// here, because values are fetched by name.
					propertyValue = Convert.ToSingle(dbfFile.GetString(propertyName), System.Globalization.CultureInfo.InvariantCulture);
					node.AddProperty(propertyName, propertyValue);
				}
				network.AddPropertyNames(node);
				network.AddNode(RID, node);
			}
			dbfFile.CloseDbfFile();
			network.SetAccessibleReaches();
			if (_grid != null)
			{
				network.Write(_networkFile);
			}
			else
			{
				network.WriteSNX(_networkFile);
			}
		}
		catch (Exception exc)
		{
			// All errors are reported as a failed MethodResult, as in Create.
			return new MethodResult(false, string.Format("Error creating network {0}", exc.Message));
		}
		return new MethodResult(true);
	}
	/// <summary>
	/// Returns a new list with both end points of every segment shifted by the offsets. For
	/// example, (1050, 2030)-(1060, 2040) with offsets (1000, 2000) becomes (50, 30)-(60, 40).
	/// </summary>
	private List<LineF> OffsetSegments(List<LineF> segments, float offsetX, float offsetY)
	{
		List<LineF> offsetSegments = new List<LineF>();
		LineF ln;
		foreach (LineF l in segments)
		{
			ln = new LineF(l.PT1.X - offsetX, l.PT1.Y - offsetY, l.PT2.X - offsetX, l.PT2.Y - offsetY);
			offsetSegments.Add(ln);
		}
		return offsetSegments;
	}
	/// <summary>
	/// Get column name and type information
	/// </summary>
	/// <param name="dbfFullName">full name of DBF file</param>
	/// <returns></returns>
	public static List<KeyValuePair<string, Type>> GetColumnInfo(string dbfFullName)
	{
		// Picks the IODbfFile reader in a 64-bit process and the OLE DB reader otherwise, the same
		// split used for building the network.
		if (IntPtr.Size == 8)
		{
			return GetColumnInfo2(dbfFullName);
		}
		return GetColumnInfo1(dbfFullName);
	}
	/// <summary>
	/// Get column name and type information
	/// </summary>
	/// <param name="dbfFullName">full name of DBF file</param>
	/// <returns></returns>
	public static List<KeyValuePair<string, Type>> GetColumnInfo1(string dbfFullName)
	{
		// Errors are not caught here: exceptions reach the caller, and the finally block only
		// disposes the command and connection.
		List<KeyValuePair<string, Type>> pairs = new List<KeyValuePair<string, Type>>();
		OleDbConnection conn = null;
		OleDbCommand cmd = null;
		try
		{
			string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.GetDirectoryName(dbfFullName) + ";Extended Properties=dBASE IV;";
			conn = new OleDbConnection(strConn);
			string shortFileName = Interop.GetShortFileName(dbfFullName);
			// TOP 1 limits the query to at most one row, since only field names and types are
			// read.
			string sql = "SELECT TOP 1 * FROM [" + shortFileName + "]";
			conn.Open();
			cmd = new OleDbCommand(sql, conn);
			OleDbDataReader odr = cmd.ExecuteReader();
			for (int i = 0; i < odr.FieldCount; i++)
			{
				string name = odr.GetName(i);
				// The type is the .NET type the provider reports for the column.
				Type t = odr.GetFieldType(i);
				pairs.Add(new KeyValuePair<string, Type>(name, t));
			}
			odr.Close();
			conn.Close();
		}
		finally
		{
			if (cmd != null)
			{
				cmd.Dispose();
			}
			if (conn != null)
			{
				conn.Dispose();
			}
		}
		return pairs;
	}
	/// <summary>
	/// Get column name and type information
	/// </summary>
	/// <param name="dbfFullName">full name of DBF file</param>
	/// <returns></returns>
	public static List<KeyValuePair<string, Type>> GetColumnInfo2(string dbfFullName)
	{
		List<KeyValuePair<string, Type>> pairs = new List<KeyValuePair<string, Type>>();
		IODbfFile dbfFile = new IODbfFile();
		dbfFile.OpenDbfFile(dbfFullName, false);
		dbfFile.ReadHeader();
		// Pairs are returned in descriptor order. Exceptions from opening or reading the header
		// propagate to the caller.
		for (int i = 0; i < dbfFile.GetDescriptorCount(); i++)
		{
			string fieldName = dbfFile.GetDescriptor(i).GetName();
			Type t;
			byte desiredValueType = dbfFile.GetDescriptor(i).Type;
			// Character ('C') descriptors are reported as string, and every other type as double.
			if (desiredValueType == 'C')
			{
				t = typeof(string);
			}
			else
			{
				t = typeof(double);
			}
			pairs.Add(new KeyValuePair<string, Type>(fieldName, t));
		}
		dbfFile.CloseDbfFile();
		return pairs;
	}
}
}
