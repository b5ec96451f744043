/*
 * Converts a table of scores into hex map files, one per data column. The command-line arguments
 * set the input file, its header and hex-id flags, and the grid shape. Each column is read into a
 * single shared score array, which is refilled for every column. Each column is then saved as its
 * own map.
 */
using System;
using HexSimDomain;

namespace HexMapConverter
{
    class Program
    {
        static void Main(string[] args)
        {
            // Exactly seven values are read: file, two flags, rows, columns, narrow flag and
            // output directory.
            if (args.Length < 7)
            {
                Console.WriteLine("Usage: HexMapConverter csv/dbf hasHeader hasHexIds rows columns narrow HexMapPath");
                return;
            }
            string filename = args[0];
            HexMapScoreData d = new HexMapScoreData(filename);
            d.HasHeaderRow = bool.Parse(args[1]);
            d.HasHexIdColumn = bool.Parse(args[2]);
            var N = d.Columns;
            var gg = new GridGeometry(uint.Parse(args[3]), uint.Parse(args[4]), bool.Parse(args[5]));
            var work = new WorkspaceManager();
            var scores = new float[gg.HexCount + 1];
            for (int colId = 0; colId < N; ++colId)
            {
                // Map ids start at 1 either way. With an id column, column 0 is skipped, so column
                // 3 gives id 3. Without one, column 0 gives id 1.
                var hexMapCol = d.HasHexIdColumn ? colId : colId+1;
                if (colId == 0 && d.HasHexIdColumn)
                    continue;
                // A 64-bit process, where IntPtr.Size is 8, uses FillScores2.
                MethodResult fill = (IntPtr.Size == 8) ? d.FillScores2(scores, colId) : d.FillScores(scores, colId);
                // A failed fill prints its message and skips only that column.
                if (!fill)
                {
                    Console.WriteLine(fill.Text);
                    continue;
                }
                var mapIO = new HexMapIO(gg);
                var map = new HexMap((uint)hexMapCol, work);
                string path = System.IO.Path.GetFileName(args[6]);
                // For example, "out/maps" and id 2 give "out/maps/maps.2.hxn".
                string fullFile = String.Format("{0}{1}{2}.{3}.hxn", args[6], System.IO.Path.DirectorySeparatorChar, path, hexMapCol);
                map.History.SourceFile = fullFile;
                map.TimeStepPath = fullFile;
                // The score range is found before saving.
                map.FindScoreRange(scores);
                mapIO.SaveHexMap(map, scores);
            }
        }
    }
}
