using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HexSimDomain;
using HexSimGUI;
using Xunit;
using static Tests.GuiTestUtil;
using static Tests.TestUtil;

namespace Tests
{
    // HexMapBuilder's hexagon builder window, HexagonBuilderForm, opened on a workspace as 004's
    // Main opens it with two arguments. Its private handlers are called by reflection; the file,
    // workspace and series dialogs and the message boxes they open are answered by a timer. Build
    // Hexagon Data runs the HexSimBuilder.exe stand-in from bin/.
    [Collection("GUI")]
    public class HexMapBuilderTests
    {
        // The builder window on the workspace, as 004's Main opens it with two arguments; the
        // workspace setter does what Program.SetWorkspace does.
        private static HexagonBuilderForm OpenBuilderWindow(WorkspaceManager wsm)
        {
            HexagonBuilderForm form = new HexagonBuilderForm(wsm);
            form.WorkspaceSetter = delegate (string name)
            {
                wsm.SetWorkspace(new WorkspaceInfo(name));
                return new MethodResult(true);
            };
            form.Show();
            // The user brings the window to the front.
            Call(form, "OnActivated", EventArgs.Empty);
            return form;
        }

        // An 8-bit bitmap of four colours, by default 40 x 30 pixels in 10-pixel squares.
        private static string NewBitmap(string dir, int width = 40, int height = 30, Func<int, int, int> index = null)
        {
            index = index ?? ((x, y) => (x / 10 + y / 10) % 4);
            int stride = (width + 3) / 4 * 4;
            using (BinaryWriter w = new BinaryWriter(System.IO.File.Create(Path.Combine(dir, "land.bmp"))))
            {
                int offset = 14 + 40 + 256 * 4;
                w.Write((byte)'B'); w.Write((byte)'M');
                w.Write(offset + stride * height); w.Write(0); w.Write(offset);
                w.Write(40); w.Write(width); w.Write(height); w.Write((short)1); w.Write((short)8);
                w.Write(0); w.Write(stride * height); w.Write(2835); w.Write(2835); w.Write(256); w.Write(0);
                byte[][] colors = { new byte[] { 0, 0, 0 }, new byte[] { 0, 160, 0 }, new byte[] { 200, 0, 0 }, new byte[] { 0, 200, 200 } };
                for (int i = 0; i < 256; i++)
                {
                    byte[] bgr = i < colors.Length ? colors[i] : colors[0];
                    w.Write(bgr); w.Write((byte)0);
                }
                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < stride; x++)
                        w.Write((byte)(x < width ? index(x, y) : 0));
                }
            }
            return Path.Combine(dir, "land.bmp");
        }

        [Fact]
        public void BuilderWindowOpensOnTheWorkspace()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 10, true, 1.0));
            using (HexagonBuilderForm form = OpenBuilderWindow(wsm))
            {
                Assert.Equal("Hexagon Data Constructor", form.Text);
                Assert.Equal(wsm.Grid.HexCount.ToString(), Field<Label>(form, "_lblGCount").Text);
                Assert.Equal("10", Field<Label>(form, "_lblGRows").Text);
            }
        }

        [Fact]
        public void BuildWithoutRasterDataIsRefused()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 10, true, 1.0));
            using (HexagonBuilderForm form = OpenBuilderWindow(wsm))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                Call(form, "_btnGenerateHexmap_Click", form, EventArgs.Empty);

                Assert.Equal(new[] { "No Raster Data Available" }, answerer.Captions);
                Assert.True(wsm.HMMgr.Empty);
            }
        }

        // Types a weight for the green pixels (category 1) in the builder's Categories dialog and
        // presses Enter, which moves to the next category's row.
        private static void TypeGreenWeight(HexagonBuilderForm form, string weight)
        {
            Call(form, "DoShowCategories");
            CategoriesDialog dlg = Field<CategoriesDialog>(form, "_catForm");
            DataGridView dgv = Field<DataGridView>(dlg, "_dgv");
            int score = dgv.Columns["PcatScore"].Index;
            TypeIntoCell(dgv, score, 1, weight, score, 2);
        }

        [Fact]
        public void WeightTypedInTheCategoriesDialogLetsTheBuilderGenerate()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 10, true, 1.0));
            using (HexagonBuilderForm form = OpenBuilderWindow(wsm))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                answerer.Next.Enqueue(FileName(NewBitmap(TestUtil.NewDir("builder"))));
                Call(form, "_mnuReadRaster_Click", form, EventArgs.Empty);

                TypeGreenWeight(form, "5");
                Assert.Equal(5, Field<PixelCategories>(form, "_categories").GetCategory(1).Weight);
                Assert.True((bool)Call(form, "ValidHexMapGenerationParameterization"));

                // A weight typed back to 0 leaves every weight at 0.
                TypeGreenWeight(form, "0");
                Assert.False((bool)Call(form, "ValidHexMapGenerationParameterization"));
                Assert.Equal(new[] { "No Category Values Set" }, answerer.Captions);
            }
        }

        [Fact]
        public void BuildScoresEachHexagonByTheMeanOfItsPixelsWeights()
        {
            // A grid of 4 rows and 5 columns of 20 m hexagons, on a 12 x 9 bitmap of 10 m pixels
            // (its world file puts its north-west corner at 0, 90): red (2) left of x = 4 and on
            // the top line, which lies north of the grid, green (1) elsewhere.
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(4, 5, true, Math.Sqrt(3) * 200));
            GridGeometry grid = wsm.Grid;
            string dir = TestUtil.NewDir("builder");
            string bitmap = NewBitmap(dir, 12, 9, (x, y) => x < 4 || y == 0 ? 2 : 1);
            System.IO.File.WriteAllText(Path.Combine(dir, "land.bpw"), "10\n0\n0\n-10\n5\n85\n");
            using (HexagonBuilderForm form = OpenBuilderWindow(wsm))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                answerer.Next.Enqueue(FileName(bitmap));
                Call(form, "_mnuReadRaster_Click", form, EventArgs.Empty);
                Assert.Empty(answerer.Captions);

                // Display Raster Data shows the sample region (placed on the workspace grid),
                // enlarged by a whole number.
                Call(form, "_mnuShowRaster_Click", form, EventArgs.Empty);
                SampleRegionViewForm view = Application.OpenForms.OfType<SampleRegionViewForm>().Single();
                System.Drawing.Rectangle area;
                Assert.True(Field<SampleRegion>(form, "_region").GetPixelRegistration(out area));
                System.Drawing.Image image = Field<PictureBox>(view, "_pbxImage").Image;
                Assert.Equal(0, image.Width % area.Width);
                Assert.Equal(image.Width / area.Width * area.Height, image.Height);

                // What the Categories dialog does when the user weights green 1 and red 5.
                Field<PixelCategories>(form, "_categories").GetCategory(1).Weight = 1;
                Field<PixelCategories>(form, "_categories").GetCategory(2).Weight = 5;
                answerer.Answers[typeof(SeriesStepChooserForm)] = ChooseSeries("Habitat", 1);

                // The region lies on the workspace grid, so the map goes into this workspace.
                Call(form, "_btnGenerateHexmap_Click", form, EventArgs.Empty);

                Assert.Empty(answerer.Captions);
                Assert.True(System.IO.File.Exists(Path.Combine(wsm.CurrentWorkspace.BitmapDataDir.FullName, "Habitat.HexMapParams.xml")));
                HexMap map = wsm.HMMgr["Habitat"].TimeSequence[1];
                float[] scores = new HexMapIO(grid).LoadHexMap(map);
                Assert.Equal(grid.HexCount.ToString(), Field<Label>(form, "_lblGCount").Text);
                // Hexagons are 2 pixels wide, the first one of each row 0 to 2 pixels from the
                // west edge, or 1 to 3 on the inset rows: the first two (one on inset rows) lie
                // on red, the inset rows' second one half on red, the others on green.
                for (uint hex = 1; hex <= grid.HexCount; hex++)
                {
                    System.Drawing.Point cr = grid.GetColumnRow(hex);
                    bool inset = GridGeometry.IsInsetRow(cr.Y);
                    double mean = cr.X == 0 || (cr.X == 1 && !inset) ? 5 : cr.X == 1 ? 3 : 1;
                    Assert.Equal(mean, scores[hex], mean == 3 ? 0.2 : 0);
                }

                // GridToGraphCoordinates places the hexagons where the grid has their centres,
                // from the map's pixel origin (0, 1) at 10 m, y counted up from the grid's south.
                string points = Path.Combine(dir, "points.txt");
                TestUtil.Run("GridToGraphCoordinates.exe", "\"" + map.TimeStepPath + "\" \"" + points + "\"", out int code);
                string[] lines = System.IO.File.ReadAllLines(points);
                Assert.Equal(grid.HexCount, (uint)lines.Length);
                for (uint hex = 1; hex <= grid.HexCount; hex++)
                {
                    System.Drawing.PointF centre = grid.CentralCoordinates(hex);
                    string[] p = lines[hex - 1].Split(' ');
                    Assert.Equal(centre.X * grid.HexWidth, double.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture), 3);
                    Assert.Equal(10 + grid.DistanceNS - centre.Y * grid.HexWidth, double.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture), 3);
                }

                // The control file the outside builder is named keeps its numbers in the invariant
                // culture, also under a comma-decimal one.
                TestUtil.InCommaDecimalCulture(() =>
                {
                    ControlFile ctrl = new ControlFile(Path.Combine(dir, "other.bmp"));
                    Assert.True(ctrl.Write(new UTMcoordinates(), new PixelCategories(), 12.5));
                    Assert.Contains("Size  : 12.500000000000", System.IO.File.ReadAllText(ctrl.FullName));
                    RasterData raster = new RasterData();
                    ctrl.ReadRaster(raster, false);
                    Assert.Equal(12.5, raster.PixelSize);
                });
            }
        }

        // Generate All reads each queued parameter file's series and step back from its name, as
        // the generator's Save writes it into the workspace's bitmap folder: step 2 of a series
        // whose step 1 the workspace holds raises no warning.
        [Fact]
        public void GenerateAllFindsTheInitialStepOfAQueuedSeriesInTheWorkspace()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 10, true, 1.0));
            HexMap map = new HexMap();
            map.TimeStepPath = wsm.CurrentWorkspace.GetStepFileInfo("Gen", 1, SeriesType.HexMap).FullName;
            Directory.CreateDirectory(Path.GetDirectoryName(map.TimeStepPath));
            Assert.True(new HexMapIO(wsm.Grid).SaveHexMap(map, new float[wsm.Grid.HexCount + 1]));
            Assert.True(wsm.SetWorkspace(wsm.CurrentWorkspace.FullName));
            using (HexagonGeneratorDialog form = new HexagonGeneratorDialog(wsm))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                form.Show();
                Field<System.Collections.Generic.List<string>>(form, "_xmlParamsFullNamesList").Add(Path.Combine(wsm.CurrentWorkspace.BitmapDataDir.FullName, "Gen_2.HexMapParams.xml"));

                Call(form, "_mnuGenerateAll_Click", form, EventArgs.Empty);

                // The parameter file itself was never written, so its generation fails after the check.
                WaitFor(() => answerer.Captions.Contains("HexMap Generation Error"));
                Assert.DoesNotContain("Missing Step 1", answerer.Captions);

                // A builder that is no program fails to start: nothing is left running, so Save is
                // not refused. One still running when the user declines to kill it on closing
                // keeps the form open and its queued parameter files.
                string builder = Path.Combine(BinDir, "HexSimBuilder.exe");
                string queued = Path.Combine(wsm.CurrentWorkspace.BitmapDataDir.FullName, "Gen_3.HexMapParams.xml");
                File.Move(builder, builder + ".real");
                try
                {
                    File.WriteAllText(builder, "#!/bin/sh\nexec sleep 60\n");
                    Field<System.Collections.Generic.List<string>>(form, "_xmlParamsFullNamesList").Add(queued);
                    Call(form, "_mnuGenerateAll_Click", form, EventArgs.Empty);
                    Call(form, "_genCtrl_SaveButtonClicked", form, EventArgs.Empty);
                    Assert.DoesNotContain("Process Running", answerer.Captions);

                    System.Diagnostics.Process.Start("chmod", "+x \"" + builder + "\"").WaitForExit();
                    File.WriteAllText(queued, "");
                    Field<System.Collections.Generic.List<string>>(form, "_xmlParamsFullNamesList").Add(queued);
                    Call(form, "_mnuGenerateAll_Click", form, EventArgs.Empty);
                    form.Close();
                    Assert.Contains("Process Running", answerer.Captions);
                    Assert.True(form.Visible);
                    Assert.True(File.Exists(queued));
                    answerer.Confirm.Add("Process Running");
                    form.Close();
                }
                finally
                {
                    File.Delete(builder);
                    File.Move(builder + ".real", builder);
                }
            }
        }

        // The generator window, as 004's Main opens it with one argument: Meters/Pixel typed into
        // its toolbar, and the box left for the view as a click on it does, sets the raster's pixel
        // size that the hexagon map's parameters are built from.
        [Fact]
        public void MetersPerPixelTypedInTheGeneratorsToolbarSetsThePixelSize()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 10, true, 1.0));
            using (HexagonGeneratorDialog form = new HexagonGeneratorDialog(wsm))
            using (ModalAnswerer answerer = new ModalAnswerer())
            {
                form.Show();
                // The bitmap is picked from another folder: under Mono the file dialog can hang closing on a
                // folder of images while it still draws their thumbnails.
                answerer.Next.Enqueue(FileName(NewBitmap(TestUtil.NewDir("gen"))));
                Call(form, "_mnuOpen_Click", form, EventArgs.Empty);
                ToolStripTextBox box = Field<ToolStripTextBox>(form, "_tlsTbxMetersPerPixel");
                // The box is wide enough to show its value.
                Assert.True(box.TextBox.Width > TextRenderer.MeasureText(box.Text, box.Font).Width, box.TextBox.Width.ToString());

                box.TextBox.Focus();
                box.Text = "10";
                Field<Control>(form, "_bvc").Select();

                WaitFor(() => box.Text == "10.0000", 5000, box.Text);
                Assert.Equal(10, Field<RasterData>(form, "_raster").PixelSize);
                Assert.Empty(answerer.Captions);
            }
        }
    }
}
