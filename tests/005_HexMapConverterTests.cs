/*
 * Runs HexMapConverter.exe through TestUtil.Run on small CSV and DBF score tables, then reads the
 * .hxn maps it writes back with HexMapIO. The arguments follow the usage line that the last test
 * expects: the input table, hasHeader, hasHexIds, rows, columns, narrow and the output folder,
 * whose name also names each map. Each score column becomes one numbered map. A column with a cell
 * that does not parse gets no map, while the other columns are still written.
 */
using System.IO;
using HexSimDomain;
using Xunit;

namespace Tests
{
    public class HexMapConverterTests
    {
        // Reads a converted map back through 007: the header's score range and the scores.
        private static float[] Load(GridGeometry grid, string path, out HexMap header)
        {
            // Two HexMap objects share the same path. The first gets only its header, so the test
            // can check the MinScore and MaxScore the converter stored. The second is filled by
            // LoadHexMap, whose array is indexed by hexagon id with slot 0 left at 0.
            HexMapIO io = new HexMapIO(grid);
            header = new HexMap();
            header.TimeStepPath = path;
            MethodResult r = io.LoadHexMapHeader(header);
            Assert.True(r, r.Text);
            HexMap map = new HexMap();
            map.TimeStepPath = path;
            return io.LoadHexMap(map);
        }

        [Fact]
        public void CsvColumnsBecomeHexMaps()
        {
            string dir = TestUtil.NewDir("hmc");
            string csv = Path.Combine(dir, "scores.csv");
            // Four rows with ids 1 to 4 fill the 2 by 2 wide grid given below, one row for each
            // hexagon.
            File.WriteAllText(csv, "HexID,Cover,Depth\n1,0.5,1\n2,1,0\n3,2.5,7\n4,3,8\n");
            string maps = Path.Combine(dir, "Habitat");

            TestUtil.Run("HexMapConverter.exe", "\"" + csv + "\" true true 2 2 false \"" + maps + "\"", out int code);

            Assert.Equal(0, code);
            GridGeometry grid = new GridGeometry(2, 2, false);
            float[] cover = Load(grid, Path.Combine(maps, "Habitat.1.hxn"), out HexMap header);
            Assert.Equal(new float[] { 0, 0.5f, 1, 2.5f, 3 }, cover);
            // MinScore is 0.5, the lowest score read, so the unused slot 0 holding 0 does not
            // count toward the range.
            Assert.Equal(3f, header.MaxScore);
            Assert.Equal(0.5f, header.MinScore);
            float[] depth = Load(grid, Path.Combine(maps, "Habitat.2.hxn"), out header);
            Assert.Equal(new float[] { 0, 1, 0, 7, 8 }, depth);
            Assert.Equal(8f, header.MaxScore);
            // Two score columns give exactly two maps and no third.
            Assert.False(File.Exists(Path.Combine(maps, "Habitat.3.hxn")));
        }

        [Fact]
        public void DbfColumnsBecomeHexMaps()
        {
            string dir = TestUtil.NewDir("hmc");
            string dbf = Path.Combine(dir, "scores.dbf");
            IODbfFile table = new IODbfFile();
            table.AddNFieldDesc("Cover", 10, 2);
            table.AddNFieldDesc("Depth", 10, 2);
            Assert.True(table.OpenDbfFile(dbf, true));
            table.WriteHeader();
            // Three rows fill the three hexagons of the 1 by 3 grid below; the header is written
            // once before the records and once after them.
            double[,] rows = { { 0.5, 1 }, { 1, 0 }, { 2.5, 7 } };
            for (int i = 0; i < 3; ++i)
            {
                table.SetFieldData(0, rows[i, 0]);
                table.SetFieldData(1, rows[i, 1]);
                table.WriteCurrentRecord();
            }
            table.WriteHeader();
            table.CloseDbfFile();
            string maps = Path.Combine(dir, "Cover");

            // Without an id column, row n goes to hexagon n + 1 and column k to map k + 1.
            TestUtil.Run("HexMapConverter.exe", "\"" + dbf + "\" false false 1 3 false \"" + maps + "\"", out int code);

            Assert.Equal(0, code);
            GridGeometry grid = new GridGeometry(1, 3, false);
            Assert.Equal(new float[] { 0, 0.5f, 1, 2.5f }, Load(grid, Path.Combine(maps, "Cover.1.hxn"), out _));
            Assert.Equal(new float[] { 0, 1, 0, 7 }, Load(grid, Path.Combine(maps, "Cover.2.hxn"), out _));
        }

        [Fact]
        public void ABadCellWritesNoMapForItsColumn()
        {
            string dir = TestUtil.NewDir("hmc");
            string csv = Path.Combine(dir, "scores.csv");
            // Hexagon 2's Depth cell is x, so only the Depth column has a cell that does not
            // parse.
            File.WriteAllText(csv, "HexID,Cover,Depth\n1,0.5,1\n2,1,x\n3,2.5,7\n4,3,8\n");
            string maps = Path.Combine(dir, "Habitat");

            string output = TestUtil.Run("HexMapConverter.exe", "\"" + csv + "\" true true 2 2 false \"" + maps + "\"", out _);

            Assert.Contains("Error parsing file", output);
            Assert.True(File.Exists(Path.Combine(maps, "Habitat.1.hxn")));
            Assert.False(File.Exists(Path.Combine(maps, "Habitat.2.hxn")));
        }

        [Fact]
        public void TooFewArgumentsPrintUsage()
        {
            // Six arguments are one short of the seven in the usage line, so the converter prints
            // its usage and still exits with 0.
            string output = TestUtil.Run("HexMapConverter.exe", "scores.csv true true 2 2 false", out int code);
            Assert.Equal(0, code);
            Assert.Contains("Usage: HexMapConverter csv/dbf hasHeader hasHexIds rows columns narrow HexMapPath", output);
        }
    }
}
