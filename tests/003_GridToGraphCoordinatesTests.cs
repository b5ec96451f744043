/*
 * Runs GridToGraphCoordinates.exe on a grid file saved by GridGeometry and checks the points file
 * it writes, one line per hexagon giving its number, x and y separated by spaces. A second test
 * shows that an input that is not a grid file still exits with code 0, prints nothing and writes
 * no file. ReadPoints and D parse the lines with the invariant culture, so decimal points read the
 * same under any locale.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using HexSimDomain;
using Xunit;

namespace Tests
{
    public class GridToGraphCoordinatesTests
    {
        private static string[][] ReadPoints(string path)
        {
            string[] lines = File.ReadAllLines(path);
            string[][] points = new string[lines.Length][];
            for (int i = 0; i < lines.Length; ++i)
                points[i] = lines[i].Split(' ');
            return points;
        }

        private static double D(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void GridFileGivesOnePointPerHexagon()
        {
            string dir = TestUtil.NewDir("g2g");
            // The arguments 3, 4, false and 100.0 give 12 hexagons, four to a row, since the
            // second row starts at index 4.
            GridGeometry grid = new GridGeometry(3, 4, false, 100.0);
            string gridFile = Path.Combine(dir, "area.grid");
            Assert.True(grid.SaveToFile(gridFile));
            string output = Path.Combine(dir, "points.txt");

            TestUtil.Run("GridToGraphCoordinates.exe", "\"" + gridFile + "\" \"" + output + "\"", out int code);

            Assert.Equal(0, code);
            string[][] points = ReadPoints(output);
            Assert.Equal(12, points.Length);
            double w = grid.HexWidth;
            // rht is the distance between row centres, 1.5 times a side; a side is w divided by
            // the square root of 3.
            double rht = 1.5 * w / Math.Sqrt(3);
            // Hexagon 1 is the first one of the top row; hexagon 5 starts the inset second row.
            Assert.Equal("1", points[0][0]);
            Assert.Equal(grid.West + w / 2, D(points[0][1]), 6);
            // The top row's y is two row spacings plus one side above North, and each later row is
            // rht lower.
            Assert.Equal(grid.North + 2 * rht + w / Math.Sqrt(3), D(points[0][2]), 6);
            Assert.Equal(w, D(points[1][1]) - D(points[0][1]), 6);
            // The second row is inset by half a width, so its first centre lies at West plus w
            // rather than West plus w/2.
            Assert.Equal(grid.West + w, D(points[4][1]), 6);
            Assert.Equal(rht, D(points[0][2]) - D(points[4][2]), 6);
            Assert.Equal("12", points[11][0]);
        }

        [Fact]
        public void OtherFileTypesGiveNoOutput()
        {
            string dir = TestUtil.NewDir("g2g");
            string input = Path.Combine(dir, "area.txt");
            File.WriteAllText(input, "not a grid");
            string output = Path.Combine(dir, "points.txt");

            string printed = TestUtil.Run("GridToGraphCoordinates.exe", "\"" + input + "\" \"" + output + "\"", out int code);

            Assert.Equal(0, code);
            Assert.Equal("", printed);
            Assert.False(File.Exists(output));
        }
    }
}
