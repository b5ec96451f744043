/*
 * Shapefile parts that report their byte size and read or write themselves through binary streams;
 * records also expose a shape type.
 */
using System.IO;

namespace HexSimDomain
{
  public interface IEsriShpElement
  {
    int ByteCount { get; }
    void Read(BinaryReader bRdr);
    void Write(BinaryWriter bWtr);
  }

  public interface IEsriShpRecord : IEsriShpElement
  {
    EsriShapeType ShapeType { get; }
  }
}
