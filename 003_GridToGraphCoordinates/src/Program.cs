/*
 * Reads hex grid geometry, either from a .grid file or from an .hxn header plus its map history,
 * then writes one text line per hex id holding that id and the x and y of its centre, shifted by
 * the grid's west and north origin. Any other extension returns without output, and the empty
 * catch swallows every exception.
 */
using System;
using System.Drawing;
using System.IO;
using HexSimDomain;

namespace GridToGraphCoordinates
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                string inputFilePath = args [0];
 
                GridGeometry grid = new GridGeometry ();

                double west = 0;
                double north = 0;

                if (Path.GetExtension (inputFilePath) == ".grid")
                { 
                    grid.ReadFile (args [0]);
                
                    west = grid.West;
                    north = grid.North;
                }
                else if (Path.GetExtension (inputFilePath) == ".hxn")
                { 
                    HexMap map = new HexMap ();

                    FileStream stream = new FileStream (inputFilePath, FileMode.Open);
                    BinaryReader reader = new BinaryReader (stream);

                    map.ReadHxnHeader (reader);

                    reader.Close ();
                    stream.Close ();

                    HexMapHistory history = HexMapHistory.GetHistory (inputFilePath);

                    // The area passed is the hex's pixel count times the squared pixel size,
                    // turning pixel area into ground area.
                    grid = new GridGeometry (map.Rows, map.Columns, map.Narrow, history.HexPixels.Area * history.PixelSize * history.PixelSize);

                    west = history.PixelOrigin.X * history.PixelSize;
                    north = history.PixelOrigin.Y * history.PixelSize;
                }
                else
                    return;
                
                StreamWriter writer = new StreamWriter (args [1]);

                double wid = grid.HexWidth;

                // rht is the row spacing, 1.5 times the side length wid/√3; top is one side
                // length.
                double rht = 1.5 * wid / Math.Sqrt (3);
                double top = wid / Math.Sqrt (3);
            
                for (uint aid = 1; aid <= grid.HexCount; ++aid)
                {
                    Point location = grid.GetColumnRow (aid);

                    double x = west + location.X * wid + wid * 0.5;
                    
					// Inset rows move right by half a hex width.
					if (GridGeometry.IsInsetRow(location.Y))
						x += 0.5 * wid;

                    // Rows are flipped, so with 10 rows row 0 gets 9 * rht + top.
                    double y = north + (grid.HexRows - location.Y - 1) * rht + top;

                    writer.WriteLine ("{0} {1} {2}", aid, XMLutil.MakeString (x), XMLutil.MakeString (y));
                }

                writer.Close ();
            }
            catch
            {
            }
        }
    }
}
