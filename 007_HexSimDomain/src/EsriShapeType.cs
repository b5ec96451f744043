/*
 * Maps shape names to the integer shape codes of the ESRI shapefile format, each with Description
 * text. Codes are explicit and non-contiguous, so an integer read from a file that is not listed
 * casts to an unnamed value; NullShape is 0.
 */
using System.ComponentModel; // used for enum descriptions

namespace HexSimDomain
{
  public enum EsriShapeType
  {
    [Description("Null")]
    NullShape = 0,
    [Description("Point")]
    Point = 1,
    [Description("PolyLine")]
    PolyLine = 3,
    [Description("Polygon")]
    Polygon = 5,
    [Description("MultiPoint")]
    MultiPoint = 8,
    [Description("PointZ")]
    PointZ = 11,
    [Description("PolyLineZ")]
    PolyLineZ = 13,
    [Description("PolygonZ")]
    PolygonZ = 15,
    [Description("MultiPointZ")]
    MultiPointZ = 18,
    [Description("PointM")]
    PointM = 21,
    [Description("PolyLineM")]
    PolyLineM = 23,
    [Description("PolygonM")]
    PolygonM = 25,
    [Description("MultiPointM")]
    MultiPointM = 28,
    [Description("MultiPatch")]
    MultiPatch = 31,
  }
}
