/*
 * Writes polyline shapefile records after a main header. The constructor creates the file and
 * writes the header. Each WriteRecords call appends records, numbered on from the previous call,
 * then rewrites the header in place so its file length stays current. Close releases the
 * underlying file.
 */
using System.Collections.Generic;
using System.IO;

namespace HexSimDomain
{
    public class EsriPolyLineShpFileWriter
    {
        BinaryWriter _bWtr;
        EsriMainHeader _header;
        int _recordCount;

        public EsriPolyLineShpFileWriter(string fullName, EsriBoundingBox xyBox)
        {
            _recordCount = 0;
            Close();
            FileStream fs = File.Create(fullName);
            _bWtr = new BinaryWriter(fs);
            _header = new EsriMainHeader(EsriShapeType.PolyLine, xyBox);
            _header.Write(_bWtr);
        }

        public void WriteRecords(List<EsriPolyLineRecord> shapeRecords)
        {
            int contentLength;

            foreach (IEsriShpRecord shapeRecord in shapeRecords)
            {
                // Content length is counted in 16-bit words, so a 100-byte record gives 50; the
                // FileLength update adds 4 more words for the 8-byte record-number and length
                // prefix.
                contentLength = shapeRecord.ByteCount / 2;
                _recordCount++;
                _bWtr.Write(EsriUtils.FlipEndian(_recordCount));
                _bWtr.Write(EsriUtils.FlipEndian(contentLength));
                shapeRecord.Write(_bWtr);
                _header.FileLength += 4 + contentLength;
            }
            // Rewriting the header at offset 0 and then returning to the saved end position lets a
            // later WriteRecords call append after the last record.
            long offset = _bWtr.BaseStream.Position;
            _bWtr.BaseStream.Seek(0, SeekOrigin.Begin);
            _header.Write(_bWtr);
            _bWtr.BaseStream.Seek(offset, SeekOrigin.Begin);


        }

        public void Close()
        {
            if (_bWtr != null)
            {
                _bWtr.Close();
            }
        }



    }


  

}
