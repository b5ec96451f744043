// Stand-in for the outside hexagon map generator HexSimBuilder.exe, which is not part of this
// source. It takes the command lines that 009 gives it,
//   HexSimBuilder "<params.xml>"            (HexagonBuilderForm, which waits for it)
//   HexSimBuilder -n "<params.xml>" true    (HexagonGeneratorDialog)
// and reads the parameter file that HexMapSource.WriteHexMapParameterFile writes. Each <bitmap>
// names an 8-bit bitmap in the workspace's Spatial Data/Bitmaps folder, whose pixels are worth
// the <weight> of their palette index (0 when not listed); each <ascii> names an ascii grid, whose
// cells are worth their value (cells holding a nonzero NODATA value are left out). The sample
// region starts xOffset, yOffset from the raster's north-west corner and is width by height; the
// workspace grid lies on it, its north-west corner on the region's. The region is sampled on a
// square lattice of minimumResolution points to a hexagon width (the generator's "Sampling
// Frequency", at least twice the pixels a hexagon is wide); each point counts for the grid hexagon
// that holds it (007's GridGeometry) with the value of the pixel under it. A hexagon's score, by
// <method>:
//   mean               the mean value of its points
//   mode               the value most of its points hold (the smaller one on a tie)
//   nonzerobiasedmode  the mode of its nonzero points, 0 only when all of them are 0
//   occurrence         1 when any of its points is nonzero, else 0
//   sum                the sum of its pixels' values, each pixel counted by the share of its
//                      area that its points in the hexagon cover
// A hexagon with no points scores 0. It writes "<workspace>/Spatial Data/Hexagons/<series>/
// <series>.<step>.hxn" with 007's HexMap writer, and a history with the source, the hexagon size
// in pixels, the pixel size, the pixel origin (the region offsets in whole pixels), the fraction
// of a pixel left over, and the weighted categories. Errors go to stderr, with exit code 1.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;
using HexSimDomain;

namespace HexSimBuilder
{
    static class HexSimBuilder
    {
        static int Main(string[] args)
        {
            string paramsFile = null;
            foreach (string arg in args)
            {
                if (arg != "-n" && arg != "true")
                    paramsFile = arg;
            }
            if (paramsFile == null || !File.Exists(paramsFile))
                return Fail("parameter file not found: " + paramsFile);

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(paramsFile);
                XmlElement root = doc.DocumentElement;
                string workspace = root["workspace"].InnerText;
                string series = root["seriesName"].InnerText;
                HexMapSource.Method method = (HexMapSource.Method)XMLutil.GetEnum(root, "method", typeof(HexMapSource.Method));
                double pixelSize = XMLutil.GetDouble(root, "pixelSize");
                double area = XMLutil.GetDouble(root, "area");
                // The sample region in pixels: west and north offsets, extent east and south.
                double[] region = new double[4];
                string[] names = { "xOffset", "yOffset", "width", "height" };
                for (int i = 0; i < region.Length; i++)
                    region[i] = XMLutil.GetDouble(root, names[i]) / pixelSize;

                WorkspaceManager wsm = new WorkspaceManager();
                MethodResult r = wsm.SetWorkspace(workspace);
                if (!r)
                    return Fail("cannot open workspace " + workspace + ": " + r.Text);

                float[] weights = new float[256];
                PixelCategories habitats = new PixelCategories();
                foreach (XmlElement w in root.SelectNodes("weights/weight"))
                {
                    int index = int.Parse(w.GetAttribute("index"));
                    PixelCategory cat = habitats.GetCategory(index);
                    cat.Color = Color.FromArgb(int.Parse(w.GetAttribute("color")));
                    cat.Weight = int.Parse(w.InnerText);
                    cat.Text = w.GetAttribute("text");
                    weights[index] = cat.Weight;
                }

                HexDimensions hexPixels = new HexDimensions(CoordinateType.pixels);
                hexPixels.Area = area / (pixelSize * pixelSize);
                uint frequency = XMLutil.GetUInt32(root, "minimumResolution");

                HexMapIO io = new HexMapIO(wsm.Grid);
                foreach (XmlElement source in root.SelectNodes("bitmaps/bitmap|asciis/ascii"))
                {
                    float[,] values;
                    if (source.Name == "bitmap")
                    {
                        BmpData bmp = new BmpData();
                        r = bmp.Load(Path.Combine(wsm.CurrentWorkspace.BitmapDataDir.FullName, source.InnerText + ".bmp"));
                        if (!r)
                            return Fail(r.Text);
                        values = new float[bmp.Height, bmp.Width];
                        for (int y = 0; y < bmp.Height; y++)
                            for (int x = 0; x < bmp.Width; x++)
                                values[y, x] = weights[bmp.PixelData[y * bmp.PixelDataStride + x]];
                    }
                    else
                    {
                        AsciiData ascii = new AsciiData();
                        r = ascii.Load(source.InnerText);
                        if (!r)
                            return Fail(source.InnerText + ": " + r.Text);
                        values = new float[ascii.Height, ascii.Width];
                        for (int y = 0; y < ascii.Height; y++)
                            for (int x = 0; x < ascii.Width; x++)
                            {
                                float v = ascii.Data[y * ascii.Width + x];
                                values[y, x] = (v == ascii.NoData && v != 0) ? float.NaN : v;
                            }
                    }

                    uint step = uint.Parse(source.GetAttribute("timeStep"));
                    HexMap map = new HexMap(step, wsm);
                    float[] scores = Score(values, region, frequency, hexPixels.Width, wsm.Grid, method);
                    map.FindScoreRange(scores);

                    HexMapHistory history = map.History;
                    history.SourceFile = source.InnerText;
                    history.HexPixels.Area = hexPixels.Area;
                    history.RasterPixelEdge = pixelSize;
                    // The history has no setter for the pixel size, which only ReadHistory fills;
                    // its writer writes the field.
                    typeof(HexMapHistory).GetField("_pixelSize", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(history, pixelSize);
                    history.PixelOrigin = new Point(Qualified.Floor(region[0]), Qualified.Floor(region[1]));
                    history.XOffset = region[0] - history.PixelOrigin.X;
                    history.YOffset = region[1] - history.PixelOrigin.Y;
                    history.Habitats = habitats;

                    map.AssignTimeStepPath(series, step);
                    r = io.SaveHexMap(map, scores);
                    if (!r)
                        return Fail(r.Text);
                }
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
            return 0;
        }

        // Scores each hexagon of the grid from the raster values (in [row, column], pixel units)
        // at the lattice points in the region, frequency of them to a hexagon width.
        private static float[] Score(float[,] values, double[] region, uint frequency, double hexWidth, GridGeometry grid, HexMapSource.Method method)
        {
            float[] scores = HexMap.CreateScoresArray(grid.HexCount);
            double[] sums = new double[scores.Length];
            int[] counts = new int[scores.Length];
            int[] nonzero = new int[scores.Length];
            Dictionary<float, int>[] tallies = new Dictionary<float, int>[scores.Length];
            bool mode = method == HexMapSource.Method.mode || method == HexMapSource.Method.nonzerobiasedmode;
            double spacing = hexWidth / frequency;

            for (int j = 0; (j + 0.5) * spacing < region[3]; j++)
                for (int i = 0; (i + 0.5) * spacing < region[2]; i++)
                {
                    // The point from the region's north-west corner, in hexagon widths.
                    double x = (i + 0.5) / frequency, y = (j + 0.5) / frequency;
                    int row = (int)Math.Floor(region[1] + y * hexWidth), col = (int)Math.Floor(region[0] + x * hexWidth);
                    if (row < 0 || col < 0 || row >= values.GetLength(0) || col >= values.GetLength(1) || float.IsNaN(values[row, col]))
                        continue;
                    Point cr = grid.GetColumnRow(new PointF((float)x, (float)y));
                    if (!grid.ValidColumnRow(cr))
                        continue;
                    uint hex = grid.GetIndex((uint)cr.Y, (uint)cr.X);
                    // GetColumnRow moves points of the notches that narrow grids leave at the ends
                    // of the inset rows to a neighbour; a point counts only inside its hexagon.
                    PointF centre = grid.CentralCoordinates(hex);
                    double dx = Math.Abs(x - centre.X);
                    if (dx > 0.5 || Math.Abs(y - centre.Y) > (1 - dx) / HexDimensions.SqRt3)
                        continue;
                    float v = values[row, col];
                    sums[hex] += v;
                    counts[hex]++;
                    if (v != 0)
                        nonzero[hex]++;
                    if (!mode)
                        continue;
                    if (tallies[hex] == null)
                        tallies[hex] = new Dictionary<float, int>();
                    int n;
                    tallies[hex].TryGetValue(v, out n);
                    tallies[hex][v] = n + 1;
                }

            for (int hex = 1; hex < scores.Length; hex++)
            {
                if (counts[hex] == 0)
                    continue;
                switch (method)
                {
                    case HexMapSource.Method.mean: scores[hex] = (float)(sums[hex] / counts[hex]); break;
                    case HexMapSource.Method.sum: scores[hex] = (float)(sums[hex] * spacing * spacing); break;
                    case HexMapSource.Method.occurrence: scores[hex] = nonzero[hex] > 0 ? 1 : 0; break;
                    default:
                        bool skipZero = method == HexMapSource.Method.nonzerobiasedmode && nonzero[hex] > 0;
                        int best = 0;
                        foreach (KeyValuePair<float, int> t in tallies[hex])
                        {
                            if ((skipZero && t.Key == 0) || t.Value < best || (t.Value == best && t.Key > scores[hex]))
                                continue;
                            best = t.Value;
                            scores[hex] = t.Key;
                        }
                        break;
                }
            }
            return scores;
        }

        private static int Fail(string message)
        {
            Console.Error.WriteLine("HexSimBuilder: " + message);
            return 1;
        }
    }
}
