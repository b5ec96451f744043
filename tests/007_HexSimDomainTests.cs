/*
 * Calls HexSimDomain code directly, without forms. It covers scenarios saved to XML, loaded back
 * and checked against the schema; event cloning; generator expressions; populations and their
 * traits; spatial data files such as shapefile tables, .hxn hexmaps, bitmaps, ASCII grids and
 * stream networks; edge barriers; and log file tallies and CSV reports. Tests that touch files
 * work in a fresh folder from TestUtil.NewDir or a workspace from TestUtil.NewWorkspace, and write
 * their inputs by hand so the expected numbers can be read off the input. Several tests repeat a
 * step inside TestUtil.InCommaDecimalCulture to check that numbers are written and read in the
 * invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

using HexSimDomain;
using Xunit;

namespace Tests
{
    // A scenario with a population and events of several kinds, built through 007, saved by
    // Scenario.Save, read back by the Scenario constructor and checked against scenario.xsd
    // through Scenario.SchemaValidate.
    public class ScenarioXmlTests
    {
        /// <summary>
        /// Builds an event of type T for the named population through the scenario's own factory
        /// and fails the test at once if none comes back. It then appends the event, so
        /// Events.Sequence keeps the order of the AddEvent calls.
        /// </summary>
        private static T AddEvent<T>(Scenario scenario, string popName) where T : HexSimEvent
        {
            HexSimEvent ev = scenario.Events.ConstructNewHexSimEvent(typeof(T), popName);
            Assert.NotNull(ev);
            scenario.Events.Add(ev);
            return (T)ev;
        }

        /// <summary>
        /// Builds and saves the same scenario under the name eventsTest each time it is called. A
        /// second call therefore saves to the same path from GetXmlFullName as the first. Callers
        /// reload the file through the returned scenario's XmlFullName.
        /// </summary>
        private static Scenario SavedScenario(WorkspaceManager wsm)
        {
            Scenario scenario = new Scenario(wsm);
            scenario.Name = "eventsTest";
            MethodResult r = scenario.PopParams.Add("Fox", PopParameters.PopulationType.terrestrial);
            Assert.True(r, r.Text);
            PopParameters fox = scenario.PopParams["Fox"];
            ProbabilisticTraitInfo sex = new ProbabilisticTraitInfo("Sex");
            sex.Add("Male", new ProbabilisticTraitValue("Male", 50, 50));
            sex.Add("Female", new ProbabilisticTraitValue("Female", 50, 50));
            // Sex has two values, Male and Female, so events stratified by Sex get one row
            // combination for each; the floater table read back below has those two rows.
            fox.TraitsData.SetValue(sex, true);

            AddEvent<Census>(scenario, "Fox");
            Survival survival = AddEvent<Survival>(scenario, "Fox");
            survival.Traits = new List<string> { "Sex" };
            // AddMatrix adds matrix 0. The rate 0.25 goes into its cell at row combination 1 and
            // column 0, which is the same cell the load checks read back.
            survival.StratifiedData.AddMatrix();
            survival.StratifiedData.SetValue(0, survival.StratifiedData.RowCombinations[1], 0, 0.25f);
            JoinGroup join = AddEvent<JoinGroup>(scenario, "Fox");
            join.MaxGroupSize = 6;
            join.CreateGroup = true;
            RangeDynamics range = AddEvent<RangeDynamics>(scenario, "Fox");
            range.FreeExcessResources = true;
            FloaterCreation floaters = AddEvent<FloaterCreation>(scenario, "Fox");
            floaters.SetTraitsAndCombinations(new List<string> { "Sex" });
            // Using the largest uint as a priority checks that the saved value comes back whole,
            // neither cut short nor turned into a signed number.
            floaters.ComboData.Rows[0]["Priority"] = uint.MaxValue;
            floaters.ResourceThresholdPercentage = 40.0;
            SetSpatialAffinity affinity = AddEvent<SetSpatialAffinity>(scenario, "Fox");
            affinity.StrategyValue = SetSpatialAffinity.Strategy.lowestScore;
            AddEvent<SetGroupAffinity>(scenario, "Fox").TrendPeriod = 9;
            AddEvent<Mutate>(scenario, "Fox");
            // The hexmap persisting event belongs to no population. Its map name, Generated, is
            // what HasPersistantDataReference finds after the load.
            PersistHexmap persist = AddEvent<PersistHexmap>(scenario, "");
            persist.HexmapName = "Generated";
            persist.SaveFrequency = 3;
            // A new group whose event list was never opened.
            AddEvent<EventGroup>(scenario, "");
            r = scenario.PopParams.Add("Trout", PopParameters.PopulationType.aquatic);
            Assert.True(r, r.Text);
            // The network move is added for the aquatic Trout. Its single end-condition set is
            // what the load check counts.
            NetworkMove netMove = AddEvent<NetworkMove>(scenario, "Trout");
            netMove.Direction = NetworkMove.MoveDirection.upstream;
            netMove.AddConditionSet(NetworkMove.ConditionDataSelection.EndCondition);
            // A fixed seed of 1234, switched on, checks that the simulation parameters are saved
            // and read back too.
            scenario.SimParams.UseSimulationSeed = true;
            scenario.SimParams.SimulationSeed = 1234;

            // The MethodResult is passed straight to Assert.True as its condition, with its Text
            // as the failure message; the same pattern is used throughout.
            r = scenario.Save(Scenario.GetXmlFullName(wsm, scenario.Name));
            Assert.True(r, r.Text);
            return scenario;
        }

        [Fact]
        public void EventsSavedLoadedBackAndValid()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 10, true, 1.0));
            Scenario saved = SavedScenario(wsm);

            // The Scenario constructor that takes a path reads the file that Save wrote, into a
            // new object with no link to the saved one.
            Scenario loaded = new Scenario(saved.XmlFullName, wsm);
            // Equal lists of qualified names mean the same events came back in the same order, the
            // order AddEvent appended them in.
            Assert.Equal(saved.Events.Sequence.ConvertAll(ev => ev.QualifiedName),
                         loaded.Events.Sequence.ConvertAll(ev => ev.QualifiedName));

            // The survival event is found by its type and by the name the saved object gave it.
            Survival survival = (Survival)loaded.Events.Find(typeof(Survival), saved.Events.Sequence.Find(ev => ev is Survival).Name);
            Assert.Equal(new[] { "Sex" }, survival.Traits);
            Assert.Equal(0.25f, survival.StratifiedData.GetValue(0, survival.StratifiedData.RowCombinations[1], 0));
            JoinGroup join = (JoinGroup)loaded.Events.Sequence.Find(ev => ev is JoinGroup);
            Assert.Equal(6, join.MaxGroupSize);
            Assert.True(join.CreateGroup);
            Assert.True(((RangeDynamics)loaded.Events.Sequence.Find(ev => ev is RangeDynamics)).FreeExcessResources);
            FloaterCreation floaters = (FloaterCreation)loaded.Events.Sequence.Find(ev => ev is FloaterCreation);
            // One combination row for each Sex value.
            Assert.Equal(2, floaters.ComboData.Rows.Count);
            Assert.Equal(uint.MaxValue, (uint)floaters.ComboData.Rows[0]["Priority"]);
            Assert.Equal(40.0, floaters.ResourceThresholdPercentage);
            Assert.Equal(SetSpatialAffinity.Strategy.lowestScore,
                         ((SetSpatialAffinity)loaded.Events.Sequence.Find(ev => ev is SetSpatialAffinity)).StrategyValue);
            Assert.Equal(9u, ((SetGroupAffinity)loaded.Events.Sequence.Find(ev => ev is SetGroupAffinity)).TrendPeriod);
            Assert.True(loaded.SimParams.UseSimulationSeed);
            Assert.Equal(1234, loaded.SimParams.SimulationSeed);
            PersistHexmap persist = (PersistHexmap)loaded.Events.Sequence.Find(ev => ev is PersistHexmap);
            Assert.Equal("Generated", persist.HexmapName);
            Assert.Equal(3, persist.SaveFrequency);
            Assert.True(loaded.HasPersistantDataReference("Generated"));
            NetworkMove netMove = (NetworkMove)loaded.Events.Sequence.Find(ev => ev is NetworkMove);
            Assert.Equal("Trout", netMove.PopulationName);
            Assert.Equal(NetworkMove.MoveDirection.upstream, netMove.Direction);
            Assert.Equal(1, netMove.GetConditionSetsCount(NetworkMove.ConditionDataSelection.EndCondition));

            // SchemaValidate returns text rather than a flag, so the check only looks for the
            // absence of the phrase Validation error.
            string errors = loaded.SchemaValidate();
            Assert.DoesNotContain("Validation error", errors);

            // Saved and loaded back in a comma-decimal culture, the survival rate is not split on its comma.
            TestUtil.InCommaDecimalCulture(() =>
            {
                // A second scenario is built, saved and read back inside the comma-decimal
                // culture. Finding its Survival by the first load's name relies on both builds
                // naming their events alike.
                Survival deSurvival = (Survival)new Scenario(SavedScenario(wsm).XmlFullName, wsm).Events.Find(typeof(Survival), survival.Name);
                Assert.Equal(0.25f, deSurvival.StratifiedData.GetValue(0, deSurvival.StratifiedData.RowCombinations[1], 0));
            });
        }

        [Fact]
        public void CopiedEventsKeepTheirOwnState()
        {
            PlantDynamics ev = new PlantDynamics();
            // Point 3 is set unscaled to 0.5. getY then gives it scaled as 50, and getUnscaledY
            // gives 0.5.
            ev.OvuleFertilizationData.setUnscaledDataPoint(3, 0.5);
            ev.PollenMovementData.Reset(new List<int> { 1, 2 }, 0.5f);

            PlantDynamics copy = (PlantDynamics)ev.Clone();

            // Saved through getUnscaledY, so a copy holding 50 would be read back as 5000%.
            Assert.Equal(0.5, copy.OvuleFertilizationData.getUnscaledY(3, 0.0));
            Assert.Equal(50.0, copy.OvuleFertilizationData.getY(3, 0.0));

            // After the copy's patch series is renamed, the original still holds pollen keys 1 and
            // 2 and the copy holds none, so the two events do not share their data tables.
            copy.PatchSpatialData.SetSeriesName("Patches");
            Assert.Equal(new List<int> { 1, 2 }, ev.PollenMovementData.RowKeys);
            Assert.Empty(copy.PollenMovementData.RowKeys);

            // A transition without a population, as a new one, is copied too.
            Assert.Null(((Transition)new Transition().Clone()).Population);
        }

        [Fact]
        public void MissingElementReportedBySchemaValidate()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 10, true, 1.0));
            Scenario saved = SavedScenario(wsm);

            // Drop the required <simulationParameters> section from the saved file.
            XmlDocument doc = new XmlDocument();
            // The file is edited on disk, while the in-memory scenario still holds its simulation
            // parameters.
            doc.Load(saved.XmlFullName);
            XmlNode sim = doc.DocumentElement["simulationParameters"];
            doc.DocumentElement.RemoveChild(sim);
            doc.Save(saved.XmlFullName);

            // The test expects SchemaValidate to report the removed element even though the object
            // was not changed, so the error has to come from the file at XmlFullName.
            string errors = saved.SchemaValidate();
            Assert.Contains("Validation error", errors);
        }
    }

    // Populations of a scenario: added through PopParametersMgr into a workspace made and set by
    // WorkspaceManager, saved with Scenario.Save and read back.
    public class GeneratorExpressionTests
    {
        [Fact]
        public void ValidFormulaCompilesAndBrokenOneIsRefused()
        {
            // SpatialDataGenerator takes a formula and a list of names. ValidGeneratorExpression
            // returns a MethodResult that is true when the formula compiles.
            SpatialDataGenerator generator = new SpatialDataGenerator();
            generator.SetGenerator("h1 * 2 + h2", new[] { "Habitat", "HabMode" });
            MethodResult r = generator.ValidGeneratorExpression();
            Assert.True(r, r.Text);

            // A trailing operator with no operand is refused with a fixed message, which is
            // checked word for word.
            generator.SetGenerator("h1 *", new[] { "Habitat", "HabMode" });
            r = generator.ValidGeneratorExpression();
            Assert.False(r);
            Assert.Equal("Invalid generator expression.", r.Text);
        }
    }

    public class PopulationModelTests
    {
        [Fact]
        public void PopulationSavedAndLoadedBack()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 10, true, 1.0));
            Scenario scenario = new Scenario(wsm);
            scenario.Name = "popTest";

            MethodResult r = scenario.PopParams.Add("Fox", PopParameters.PopulationType.terrestrial);
            Assert.True(r, r.Text);
            PopParameters fox = scenario.PopParams["Fox"];
            // InitialSize and the Sex trait are set on the object that PopParams holds, so Save
            // writes them out with the population.
            fox.InitialSize = 250;
            ProbabilisticTraitInfo sex = new ProbabilisticTraitInfo("Sex");
            sex.Add("Male", new ProbabilisticTraitValue("Male", 50, 50));
            sex.Add("Female", new ProbabilisticTraitValue("Female", 50, 50));
            fox.TraitsData.SetValue(sex, true);
            // Adding a population inserts its permanent initialization event.
            Assert.Contains(scenario.Events.Sequence, ev => ev.Permanent && ev.Population == fox);

            string file = Scenario.GetXmlFullName(wsm, scenario.Name);
            r = scenario.Save(file);
            Assert.True(r, r.Text);

            Scenario loaded = new Scenario(file, wsm);
            Assert.Equal(new[] { "Fox" }, loaded.PopParams.GetPopParametersNames());
            PopParameters back = loaded.PopParams["Fox"];
            Assert.Equal(250, back.InitialSize);
            Assert.Equal(PopParameters.PopulationType.terrestrial, back.PopType);
            Assert.Equal(new[] { "Sex" }, back.TraitsData.TraitNames);
            // The trait value names are sorted before the comparison, so the order
            // GetTraitValueNames returns them in does not matter.
            Assert.Equal(new[] { "Female", "Male" }, Sorted(back.TraitsData.GetTraitValueNames("Sex")));
            // The permanent event read back refers to the same PopParameters object that the
            // loaded PopParams holds, not to a separate copy.
            Assert.Contains(loaded.Events.Sequence, ev => ev.Permanent && ev.Population == back);
        }

        [Fact]
        public void RecoveredIdsKeepTheOtherThresholds()
        {
            AccumulatedTraitInfo size = new AccumulatedTraitInfo("Size");
            size.Add("Small", new AccumulatedTraitValue("Small", 0f));
            size.Add("Large", new AccumulatedTraitValue("Large", 2.5f));
            AccumulatedTraitInfo old = new AccumulatedTraitInfo("Size");
            old.Add("Small", new AccumulatedTraitValue("Small", 0f));

            // The old trait has only Small, so RecoverIds finds nothing for Large; Large must keep
            // its own threshold of 2.5 instead of losing it.
            size.RecoverIds(old);

            Assert.Equal(2.5f, ((AccumulatedTraitValue)size["Large"]).Threshold);
        }

        [Fact]
        public void AlleleAndThresholdValuesSurviveACommaDecimalCulture()
        {
            TestUtil.InCommaDecimalCulture(() =>
            {
                WeightedAlleles alleles = new WeightedAlleles();
                // Homozygous 0.5 and heterozygous 0.25 would be written as 0,5 and 0,25 in a comma
                // culture, and a comma-separated file would split them apart.
                alleles.Add(new WeightedAllele(1, 0.5, 0.25));
                string file = Path.Combine(TestUtil.NewDir("alleles"), "alleles.csv");
                Assert.True(alleles.ExportAlleles(file));
                WeightedAlleles imported = new WeightedAlleles();
                Assert.True(imported.ImportAlleles(file));
                Assert.Equal(0.5, imported.Alleles[0]._homozygousValue);
                Assert.Equal(0.25, imported.Alleles[0]._heterozygousValue);

                GeneticTraitValue2 value = new GeneticTraitValue2("Tall");
                value.Threshold = 1.5;
                StringWriter text = new StringWriter();
                // Both objects write inside one trait element, which gives the XML the single root
                // that LoadXml needs.
                XmlTextWriter xmlw = new XmlTextWriter(text);
                xmlw.WriteStartElement("trait");
                value.XMLOutput(xmlw);
                alleles.XMLOutput(xmlw);
                xmlw.WriteEndElement();
                xmlw.Close();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(text.ToString());
                // The value is rebuilt from its XML node, which reads the threshold back in the
                // comma culture.
                Assert.Equal(1.5, new GeneticTraitValue2(doc.SelectSingleNode("//value")).Threshold);
                Assert.Equal(0.5, XMLutil.GetAttributeAsDouble(doc.SelectSingleNode("//weightedAllele"), "homozygousValue"));

                string asc = Path.Combine(TestUtil.NewDir("asc"), "half.asc");
                // A one-cell grid in which both the cell size and the value have fractions, 0.5
                // and 2.5.
                File.WriteAllText(asc, "ncols 1\nnrows 1\nxllcorner 0\nyllcorner 0\ncellsize 0.5\n2.5\n");
                AsciiData grid = new AsciiData();
                Assert.True(grid.Load(asc).Status);
                Assert.Equal(0.5f, grid.PixelWidth);
                Assert.Equal(2.5f, grid.Max);
                Assert.True(grid.Write(asc).Status);
                // The grid written back keeps a point in its cellsize line.
                Assert.Contains("cellsize 0.5", File.ReadAllText(asc));

                string csv = Path.Combine(TestUtil.NewDir("traitValues"), "values.csv");
                // Short's threshold is -Infinity. Tall's 1.5 must parse with a point even though
                // the culture uses commas.
                File.WriteAllText(csv, "Short, -Infinity\nTall, 1.5\n");
                GeneticTraitInfo2 height = new GeneticTraitInfo2("Height");
                Assert.True(height.ImportTraitValues(csv).Status);
                Assert.Equal(1.5f, ((AccumulatedTraitValue)height["Tall"]).Threshold);
                Assert.True(height.ExportTraitValues(csv).Status);
                // When exported again, Tall's line keeps 1.5 with a point after the comma that
                // separates the fields.
                Assert.Contains("Tall, 1.5", File.ReadAllText(csv));

                WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 12, true, 1.0));
                string snx = Path.Combine(wsm.CurrentWorkspace.FullName, "net.snx");
                File.WriteAllText(snx, "1,1.5,1,2,2,0,0,0,len,282.8\n");
                string snw = Path.Combine(wsm.CurrentWorkspace.FullName, "net.snw");
                // The .snx text is converted to a .snw file, which a fresh StreamNetwork then
                // reads. The len property of 282.8 must survive both steps.
                Assert.True(new StreamNetwork(1, wsm).ConvertSNXtoSNW(snx, snw, 0, 0));
                StreamNetwork network = new StreamNetwork(1, wsm);
                Assert.True(network.Read(snw));
                Assert.Equal(282.8f, network.GetNode(1).GetProperty("len"));
            });
        }

        [Fact]
        public void DuplicatePopulationNameRefused()
        {
            Scenario scenario = new Scenario(TestUtil.NewWorkspace(new GridGeometry(10, 10, true, 1.0)));
            Assert.True(scenario.PopParams.Add("Fox", PopParameters.PopulationType.terrestrial));
            // The event count is taken after the first add, which already brought in Fox's
            // initialization event.
            int events = scenario.Events.Sequence.Count;

            MethodResult r = scenario.PopParams.Add("Fox", PopParameters.PopulationType.aquatic);

            // The refused add changes nothing: there is still one population, it is still
            // terrestrial, and no extra event was added.
            Assert.False(r);
            Assert.Contains("already in use", r.Text);
            Assert.Single(scenario.PopParams.Values);
            Assert.Equal(PopParameters.PopulationType.terrestrial, scenario.PopParams["Fox"].PopType);
            Assert.Equal(events, scenario.Events.Sequence.Count);
        }

        private static string[] Sorted(string[] a)
        {
            // Sorts in place in ordinal order and returns the same array, so the caller's array is
            // changed too.
            Array.Sort(a, StringComparer.Ordinal);
            return a;
        }
    }

    // Spatial data files of part 007: shapefile/DBF tables, .hxn hexmaps and 8-bit bitmaps.
    public class SpatialDataTests
    {
        // A 3 x 4 wide grid of 1-hectare hexagons, with scores 0.5, 1.5, ... in hex id order.
        private static GridGeometry Grid(out float[] scores)
        {
            GridGeometry grid = new GridGeometry(3, 4, false, 10000.0);
            // Index 0 is left at 0 so that scores[h] is hexagon h's score: hexagon 1 gets 0.5,
            // hexagon 2 gets 1.5, and so on.
            scores = new float[grid.HexCount + 1];
            for (int h = 1; h <= grid.HexCount; h++) scores[h] = h - 0.5f;
            return grid;
        }

        [Fact]
        public void GridChangeIsReportedAfterAFailedFirstWorkspaceClearedTheManager()
        {
            WorkspaceManager wsm = new WorkspaceManager();
            int changes = 0;
            wsm.GridGeometryChanged += (s, e) => changes++;
            // The folder does not exist, so this first SetWorkspace fails and leaves the manager
            // cleared.
            Assert.False(wsm.SetWorkspace(Path.Combine(TestUtil.NewDir("ws"), "missing")));
            string dir = Path.Combine(TestUtil.NewDir("ws"), "ws");
            Assert.True(wsm.CreateWorkspace(Path.Combine(dir, "ws.grid"), new GridGeometry(10, 10, true, 1.0)));
            // The count is reset after CreateWorkspace, so only the change raised by SetWorkspace
            // is counted, and it must be exactly one event.
            changes = 0;
            Assert.True(wsm.SetWorkspace(dir));
            Assert.Equal(1, changes);
        }

        [Fact]
        public void ShapefileScoresTableIsWrittenAndReadBackAsDbf()
        {
            string dir = TestUtil.NewDir("shp");
            string shp = Path.Combine(dir, "scores.shp");
            float[] scores;
            GridGeometry grid = Grid(out scores);
            // An older, longer file at the path is replaced, not overwritten in place.
            File.WriteAllBytes(shp, new byte[100000]);

            MethodResult mr = new ShapeFile(grid).Write(shp, scores);
            Assert.True(mr.Status, mr.Text);
            // The .shp header's file length (16-bit words, big-endian, at byte 24) is the file's.
            byte[] shpBytes = File.ReadAllBytes(shp);
            // Bytes 24 to 27 hold the length in 16-bit words, so it is doubled. Had the
            // 100000-byte file been written in place without being cut, the file would have stayed
            // 100000 bytes long and no longer matched its header.
            Assert.Equal(shpBytes.Length, 2 * ((shpBytes[24] << 24) | (shpBytes[25] << 16) | (shpBytes[26] << 8) | shpBytes[27]));
            // The index holds a 100-byte header and 8 bytes per hexagon.
            Assert.Equal(100 + 8 * grid.HexCount, new FileInfo(Path.ChangeExtension(shp, ".shx")).Length);

            string dbfName = Path.ChangeExtension(shp, ".dbf");
            // GetColumnInfo2 returns each column's name and .NET type; both columns come back as
            // double.
            List<KeyValuePair<string, Type>> cols = ShapeFileToNetwork.GetColumnInfo2(dbfName);
            Assert.Equal(new[] { "Hex_ID", "Score" }, cols.ConvertAll(c => c.Key).ToArray());
            Assert.All(cols, c => Assert.Equal(typeof(double), c.Value));

            // Read as HexMapScoreData.FillScores2 reads a table (its constructor needs the
            // Windows short-name call).
            IODbfFile f = new IODbfFile();
            Assert.True(f.OpenDbfFile(dbfName, false));
            Assert.True(f.ReadHeader());
            int rec = 0;
            // ReadRecord receives the index before rec is incremented, so inside the loop rec is
            // the record index plus 1, which is the expected hexagon id. After the failed read
            // past the last record, rec is HexCount + 1.
            while (f.ReadRecord(rec++))
            {
                int hex = int.Parse(f.GetColumn(0));
                Assert.Equal(rec, hex);
                // The score text is parsed with the invariant culture and must equal the float
                // written for that hexagon.
                Assert.Equal(scores[hex], float.Parse(f.GetString("Score"), System.Globalization.CultureInfo.InvariantCulture));
            }
            f.CloseDbfFile();
            Assert.Equal(grid.HexCount + 1, (uint)rec);
        }

        [Fact]
        public void NonDbfFileGivesNoColumns()
        {
            string txt = Path.Combine(TestUtil.NewDir("dbf"), "scores.dbf");
            File.WriteAllText(txt, "Hex_ID,Score\n1,0.5\n");
            // A text file with a .dbf name gives an empty column list rather than an exception.
            Assert.Empty(ShapeFileToNetwork.GetColumnInfo2(txt));
        }

        [Fact]
        public void HexmapWithHistoryAndCategoriesRoundTrips()
        {
            string dir = TestUtil.NewDir("hxn");
            float[] scores;
            GridGeometry grid = Grid(out scores);
            HexMap map = new HexMap();
            map.TimeStepPath = Path.Combine(dir, "Habitat", "Habitat.1.hxn");
            // FindScoreRange sets the map's score range from these scores before the map is saved.
            map.FindScoreRange(scores);
            map.History.SourceFile = "landcover.bmp";
            map.History.XOffset = 0.25;
            PixelCategory forest = new PixelCategory();
            forest.Color = Color.FromArgb(0, 128, 0);
            forest.Weight = 7;
            forest.Text = "Forest";
            // One habitat category, number 3, is stored in the map's history, so Active reads back
            // as 1.
            map.History.Habitats.SetCategory(3, forest);

            MethodResult mr = new HexMapIO(grid).SaveHexMap(map, scores);
            Assert.True(mr.Status, mr.Text);

            HexMap back = new HexMap();
            back.TimeStepPath = map.TimeStepPath;
            float[] read = new HexMapIO(grid).LoadHexMap(back);
            Assert.Equal(scores, read);
            Assert.Equal("landcover.bmp", back.History.SourceFile);
            Assert.Equal(1, back.History.Habitats.Active);
            PixelCategory cat = back.History.Habitats.GetCategory(3);
            Assert.Equal(7, cat.Weight);
            Assert.Equal("Forest", cat.Text);
            // Colours are compared by ARGB value, because Color equality also looks at how a
            // colour was made and not only at its channels.
            Assert.Equal(Color.FromArgb(0, 128, 0).ToArgb(), cat.Color.ToArgb());

            // The derivation is read whatever the workspace grid's size.
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(5, 6, false, 10000.0));
            // The map is saved again, into step 1 of the workspace's Habitat series, where the
            // series manager looks for it.
            map.TimeStepPath = wsm.HMMgr.GetOrCreateSeries("Habitat").LocateTimeStep(1, true).TimeStepPath;
            Assert.True(new HexMapIO(grid).SaveHexMap(map, scores).Status);
            Assert.Equal("Forest", wsm.HMMgr.GetTimeSeriesDerivation("Habitat", 1).GetCategory(3).Text);

            // GetContext reads the file header on its own, giving version 8 and the history's x
            // offset of 0.25.
            HexMapContext context = HexMapContext.GetContext(map.TimeStepPath);
            Assert.Equal(8u, context.Version);
            Assert.Equal(0.25, context.History.XOffset);
        }

        [Fact]
        public void TruncatedHexmapGivesFailureResult()
        {
            string dir = TestUtil.NewDir("hxn");
            float[] scores;
            GridGeometry grid = Grid(out scores);
            HexMap map = new HexMap();
            map.TimeStepPath = Path.Combine(dir, "Habitat", "Habitat.1.hxn");
            Assert.True(new HexMapIO(grid).SaveHexMap(map, scores).Status);
            byte[] bytes = File.ReadAllBytes(map.TimeStepPath);
            // Only the first 20 bytes are kept, and everything after them is cut off.
            File.WriteAllBytes(map.TimeStepPath, new List<byte>(bytes).GetRange(0, 20).ToArray());

            // LoadHexMapHeader reports the cut file through its status instead of throwing, and
            // GetContext returns null for the same file.
            MethodResult mr = new HexMapIO(grid).LoadHexMapHeader(map);
            Assert.False(mr.Status);
            Assert.Null(HexMapContext.GetContext(map.TimeStepPath));
        }

        [Fact]
        public void ScoresThatDoNotFitTheGridAreRefusedAndWriteNoMap()
        {
            // 130 rows for the 115 hexagons of a 10 x 12 narrow grid.
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 12, true, 1.0));
            string csv = Path.Combine(wsm.CurrentWorkspace.FullName, "scores.csv");
            string text = "HexID,Cover\n";
            // Ids and scores run from 1 to 130, one row each, after the header row.
            for (int i = 1; i <= 130; i++) text += i + "," + i + "\n";
            File.WriteAllText(csv, text);

            // HexMapScoreData gets the csv with its header and id flags set. The rows that go
            // beyond the grid make the load fail, and no map file is left behind.
            MethodResult r = wsm.HMMgr.LoadTimeSeriesData("Cover", new HexMapScoreData(csv, true, true));

            Assert.False(r.Status);
            Assert.StartsWith("Error parsing file", r.Text);
            Assert.False(File.Exists(Path.Combine(wsm.CurrentWorkspace.FullName, "Spatial Data", "Hexagons", "Cover", "Cover.1.hxn")));
        }

        [Fact]
        public void SnxReachesCarryOnlyTheirOwnProperties()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 12, true, 1.0));
            string snx = Path.Combine(wsm.CurrentWorkspace.FullName, "net.snx");
            // Reach 1 drains into reach 2; each line is rid, four coordinates, then as in .snw.
            File.WriteAllText(snx, "1,1,1,2,2,0,1,2,0,len,282.8\n2,2,2,3,3,1,1,0,1,1,len,100,temp,12\n");
            StreamNetwork network = new StreamNetwork(1, wsm);

            MethodResult r = network.ReadSNX(snx, 0, 0);

            Assert.True(r, r.Text);
            // The network's property names are gathered over all reaches: len comes from both, and
            // temp from reach 2 only.
            Assert.Equal(new[] { "len", "temp" }, network.PropertyNames.ToArray());
            // Reach 1 still has its own len of 282.8, not reach 2's value of 100.
            Assert.Equal(282.8f, network.GetNode(1).GetProperty("len"));
        }

        [Fact]
        public void AquaticPopulationOnItsNetworkIsValidForSimulation()
        {
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(10, 12, true, 1.0));
            string snx = Path.Combine(wsm.CurrentWorkspace.FullName, "net.snx");
            File.WriteAllText(snx, "1,1,1,2,2,0,0,0,len,100\n");
            // The series folder is created before the converter writes step 1 of series net into
            // it.
            wsm.CurrentWorkspace.GetSeriesDirectoryInfo("net", SeriesType.StreamNetwork).Create();
            Assert.True(new StreamNetwork(1, wsm).ConvertSNXtoSNW(snx, wsm.CurrentWorkspace.GetStepFileInfo("net", 1, SeriesType.StreamNetwork).FullName, 0, 0));
            // The workspace is set again once the network step exists on disk, before any scenario
            // refers to it.
            Assert.True(wsm.SetWorkspace(wsm.CurrentWorkspace.FullName));
            Scenario scenario = new Scenario(wsm);

            Assert.True(scenario.PopParams.Add("Fish", PopParameters.PopulationType.aquatic));
            PopParameters fish = scenario.PopParams["Fish"];
            // Fish takes series net for its stream network, and its network initialization
            // property is len, a property of the one reach.
            fish.StreamNetworkSpatialData.SetSeriesName("net", scenario);
            fish.NetworkInitializationProperty = "len";
            // The range expansion uses len as its group quality, so every name the scenario refers
            // to exists in the network file.
            NetworkRangeExpansion expansion = new NetworkRangeExpansion("Spread", scenario, fish);
            expansion.GroupQualityName = "len";
            scenario.Events.Add(expansion);

            MethodResult valid = scenario.ValidForSimulation();
            Assert.True(valid, valid.Text);
        }

        [Fact]
        public void ShapefileNetworkKeepsOnlyTheChosenProperties()
        {
            // One reach from node 1 to node 2; its table also has a text column NAME, left blank.
            string dir = TestUtil.NewDir("shpnet");
            // Writes a DBF table with one numeric field per column, 10 wide and without decimals.
            // A last column named NAME is made into a 10-character text field instead.
            Action<string, string[], double[]> table = (name, cols, values) =>
            {
                IODbfFile t = new IODbfFile();
                foreach (string c in cols) t.AddNFieldDesc(c, 10, 0);
                if (cols[cols.Length - 1] == "NAME") t.SetDescriptor(cols.Length - 1, new DbfFieldDescriptor("NAME", (byte)'C', 10, 0));
                Assert.True(t.OpenDbfFile(Path.Combine(dir, name), true));
                t.WriteHeader();
                // Values are taken one row at a time, cols.Length values per row. The inner bound
                // stops at the end of values, so streams.dbf with the values 1 and 5 writes RID 1
                // and LEN 5 and leaves NAME unset.
                for (int r = 0; r < values.Length; r += cols.Length)
                {
                    for (int c = 0; c < cols.Length && r + c < values.Length; c++) t.SetFieldData(c, values[r + c]);
                    t.WriteCurrentRecord();
                }
                t.WriteHeader();
                t.CloseDbfFile();
            };
            // In rels.dbf, reach 1 runs from node 1 to node 2. In nodes.dbf, node 1 is at 0, 0 and
            // node 2 at 10, 10, both of kind 0.
            table("rels.dbf", new[] { "RID", "FROM", "TO" }, new double[] { 1, 1, 2 });
            table("nodes.dbf", new[] { "NID", "X", "Y", "KIND" }, new double[] { 1, 0, 0, 0, 2, 10, 10, 0 });
            table("streams.dbf", new[] { "RID", "LEN", "NAME" }, new double[] { 1, 5 });
            string shp = Path.Combine(dir, "streams.shp");
            // A polyline shapefile holding the single reach from 0, 0 to 10, 10, inside a matching
            // bounding box.
            EsriPolyLineShpFileWriter writer = new EsriPolyLineShpFileWriter(shp, new EsriBoundingBox(0, 0, 10, 10));
            writer.WriteRecords(new List<EsriPolyLineRecord> { new EsriPolyLineRecord(new List<EsriPoint> { new EsriPoint(0, 0), new EsriPoint(10, 10) }) });
            writer.Close();
            ShapeFileToNetwork converter = new ShapeFileToNetwork(shp, Path.Combine(dir, "net.snx"), null);
            // Junctions come from the relation table and their positions from the node table; both
            // are loaded before Create2.
            Assert.True(converter.CreateStreamJunctions(Path.Combine(dir, "rels.dbf"), "RID", "FROM", "TO"));
            Assert.True(converter.CreateStreamJunctionData(Path.Combine(dir, "nodes.dbf"), "NID", "X", "Y"));

            // Only LEN is asked for, with RID as the key. The reach's line therefore ends with LEN
            // and its value 5, and the blank NAME column is left out.
            MethodResult result = converter.Create2(0, 0, new List<string> { "LEN" }, "RID");

            Assert.True(result, result.Text);
            Assert.EndsWith(",LEN,5", File.ReadAllText(Path.Combine(dir, "net.snx")).Trim());
        }

        [Fact]
        public void BitmapIsWrittenLoadedAndCutToARegion()
        {
            string dir = TestUtil.NewDir("bmp");
            float[] scores;
            GridGeometry grid = Grid(out scores);
            HexMap map = new HexMap();
            map.FindScoreRange(scores);
            string bmp = Path.Combine(dir, "grid.bmp");

            // Each hexagon is drawn 4 pixels wide, coloured from the map's score range.
            MethodResult mr = new BmpSpatialData(grid).Write(bmp, 4, new SpatialDataAndColor(map, scores, grid));
            Assert.True(mr.Status, mr.Text);

            RasterData raster = new RasterData();
            mr = raster.Load(bmp, true);
            Assert.True(mr.Status, mr.Text);
            Assert.Equal(4 * 4 + 2, raster.ImageSize.Width);        // 4 columns of 4 pixels, plus half a hexagon
            Assert.Equal(102, raster.ImageColors.Length);
            Assert.Empty(raster.GetInvalidColorIndices());

            PixelCategories cats = new PixelCategories();
            cats.SetCategoriesByPixel(raster);
            // The pixels fall into more than one category, because the hexagons' scores differ.
            Assert.True(cats.Active > 1);

            // A 9 by 5 pixel window starting at column 2, row 1 is written to its own bitmap. It
            // is then compared pixel by pixel with the source, offset by that corner.
            Rectangle area = new Rectangle(2, 1, 9, 5);
            string part = Path.Combine(dir, "part.bmp");
            Assert.True(raster.WriteBmpFile(part, area).Status);
            RasterData cut = new RasterData();
            Assert.True(cut.Load(part, true).Status);
            Assert.Equal(area.Size, cut.ImageSize);
            for (int y = 0; y < area.Height; y++)
                for (int x = 0; x < area.Width; x++)
                    Assert.Equal(raster.GetPixelColor(area.X + x, area.Y + y), cut.GetPixelColor(x, y));

            // An 8 by 8 pixel region: the centre of pixel (5, 2) lies on its rising diagonal, east half.
            double px = raster.PixelSize;
            SampleRegion region = new SampleRegion(raster, raster.UTM.North, raster.UTM.North - 8 * px, raster.UTM.West + 8 * px, raster.UTM.West, 0, 0);
            region.SetRegionEdge(5, 2);
            // East moves in from West + 8 pixels to West + 6 pixels, the east side of pixel column
            // 5.
            Assert.Equal(raster.UTM.West + 6 * px, region.East);
        }

        [Fact]
        public void NonBitmapFileFailsToLoad()
        {
            string txt = Path.Combine(TestUtil.NewDir("bmp"), "grid.bmp");
            File.WriteAllText(txt, "not a bitmap");
            // A text file named .bmp gives a failed status rather than an exception.
            Assert.False(new RasterData().Load(txt, true).Status);
        }

        [Fact]
        public void AscGridOfOneValueWithNodataIsShadedBlack()
        {
            string asc = Path.Combine(TestUtil.NewDir("asc"), "flat.asc");
            // Rows run from the top down: the first row is 5 5 and the second is 5 -9999, so cell
            // (1, 1) holds no data.
            File.WriteAllText(asc, "ncols 2\nnrows 2\nxllcorner 0\nyllcorner 0\ncellsize 1\nNODATA_value -9999\n5 5\n5 -9999\n");

            AscRasterData raster = new AscRasterData();
            MethodResult mr = raster.Load(asc, true);
            Assert.True(mr.Status, mr.Text);
            // With a single data value there is no range to shade, so the data cells come out
            // black and the no-data cell red.
            Assert.Equal(Color.FromArgb(255, 0, 0, 0), raster.GetPixelColor(0, 0));
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), raster.GetPixelColor(1, 1));
        }
    }

    public class BarrierTests
    {
        [Fact]
        public void BarriersAreSavedToHbfAndReadBackThroughTheManager()
        {
            // A 20 by 20 wide grid, built without a hexagon width.
            WorkspaceManager wsm = TestUtil.NewWorkspace(new GridGeometry(20, 20, false));
            EdgeBarriers step = wsm.BMgr.GetOrCreateSeries("Roads").LocateTimeStep(1, true);
            step.AssignTimeStepPath("Roads", 1);
            // Category 1 gets mortality 0.5, reflection 0.25 and the label Road, as the reads
            // below show.
            step.SetAttributes(0.5F, 0.25F, 1, "Road");
            // The barrier is added at (5, 1) with category 1; (5, 2) stays clear, as the read-back
            // checks.
            step.Add(5, 1, 1);
            uint west = wsm.Grid.GetIndex(5, 3);
            uint east = wsm.Grid.GetIndex(5, 12);
            // The first AddCategory result is kept as river; the second call gives river + 1,
            // which is checked at the end.
            sbyte river = step.AddCategory();
            step.AddCategory();
            // The barrier line runs between the hexagons at grid indices (5, 3) and (5, 12), with
            // 3 as the anchors' second value.
            step.SetBarriers(new BarrierAnchor(west, 3), new BarrierAnchor(east, 3), river);
            Assert.True(step.WriteDataToFile());

            // A rescan of the workspace finds the file as series "Roads", step 1.
            wsm.BMgr.Clear();
            // The manager has just been emptied and is rebuilt from the barriers folder, so the
            // step read below comes from the file alone.
            Assert.True(wsm.BMgr.InitializeSeriesEntries(wsm.CurrentWorkspace.BarriersDir).Status);
            EdgeBarriers read = wsm.BMgr["Roads"].LocateTimeStep(1);
            Assert.True(read.LoadFromFile(read.TimeStepPath, false).Status);

            Assert.Equal(new sbyte[] { 1, 2, 3, 4 }, read.Categories.ToArray());
            Assert.Equal("Road", read.GetAttributes(1).Label);
            Assert.Equal(0.5F, read.GetAttributes(1).Mortality);
            Assert.Equal(0.25F, read.GetAttributes(1).Reflection);
            Assert.True(read.IsBarrier(5, 1, 1));
            Assert.False(read.IsBarrier(5, 2));
            // The drawn line put the river on one side of its edges and its pair on the other.
            Assert.True(read.HasBarriers(river, river));
            Assert.True(read.HasBarriers((sbyte)(river + 1), (sbyte)(river + 1)));
        }

        [Fact]
        public void DeletedCategoryPairsAreCollapsed()
        {
            // After two AddCategory calls, the barrier at (7, 0) takes category 3, and then
            // categories 1 and 2 are deleted.
            EdgeBarriers barriers = new EdgeBarriers();
            barriers.AddCategory();
            barriers.AddCategory();
            barriers.Add(7, 0, 3);
            barriers.DeleteBarrierCategory(1);
            barriers.DeleteBarrierCategory(2);
            // CollapseCategories renumbers what is left from 1 upward, so the barrier's category 3
            // becomes 1 and the list becomes 1, 2.
            barriers.CollapseCategories();
            Assert.Equal(new sbyte[] { 1, 2 }, barriers.Categories.ToArray());
            Assert.Equal(1, barriers.Category(7, 0));
        }

        [Fact]
        public void ABadHbfFileGivesAFailedResult()
        {
            string file = Path.Combine(TestUtil.NewDir("barriers"), "Bad.1.hbf");
            File.WriteAllText(file, "not a barrier file");
            // Text that is not a barrier file gives a failed result naming the file format, rather
            // than an exception.
            MethodResult result = new EdgeBarriers().LoadFromFile(file, false);
            Assert.False(result.Status);
            Assert.Contains("Unrecognized .hbf file format", result.Text);
        }

        [Fact]
        public void RecyclingAFileDeletesIt()
        {
            // Runs through the stand-in for shell32 (stubs/NativeStubs) under Mono.
            string file = Path.Combine(TestUtil.NewDir("barriers"), "gone.hbf");
            File.WriteAllText(file, "x");
            // GetShortFileName returns only the file name, here gone.hbf unchanged.
            Assert.Equal("gone.hbf", Interop.GetShortFileName(file));
            Interop.RemoveFile(file, false);
            Assert.False(File.Exists(file));
        }
    }

    public class LogFileTests
    {
        // One population, one replicate, one step: two births at hexagon 5, a death there, and an
        // individual census at hexagon 9.
        private static string WriteLog(string dir)
        {
            string path = Path.Combine(dir, "deer.log");
            File.WriteAllText(path,
                "# Population(deer, 0)\n" +
                "# POP,1,1,100,10,10,0\n" +
                "STP,1,1\n" +
                "EVR,1,1,0,Reproduction,Breed\n" +
                "BTH,1,1,0,3,0,0,5,8,0,0\n" +
                "BTH,1,1,0,3,0,0,5,9,0,0\n" +
                "DTH,1,1,0,9,0,0,0,5\n" +
                "CIN,1,1,0,8,0,0,0,1,9\n");
            return path;
        }

        [Fact]
        public void TalliesCountBirthsPerHexagon()
        {
            LogFile logFile = new LogFile(WriteLog(TestUtil.NewDir("log")));
            // The whole step range, 0 to uint.MaxValue, is asked for, with the last argument true
            // for single-hexagon mode.
            LogFileTallies tallies = logFile.GetLogFileTallies(false, 0, uint.MaxValue, true);
            // The file is closed before the checks, and the tallies already returned stay
            // readable.
            logFile.Close();

            Assert.Equal("deer", logFile.Header.PopulationNames[0]);
            // Tallies are indexed by population and then by hexagon: here, two births at hexagon 5
            // of population 0.
            Assert.Equal(2.0f, tallies.births[0][5]);
            Assert.Equal(1.0f, tallies.deaths[0][5]._second);
            Assert.Equal(1.0f, tallies.usage[0][9]._second);
        }

        [Fact]
        public void TalliesSplitACensusOverItsHexagonsAndSkipAnUndefinedRange()
        {
            // Multi-hexagon mode: a census over hexagons 4 and 6, then a birth and a death in
            // range 7, which no RGD record defines, then a birth at hexagon 5.
            string dir = TestUtil.NewDir("log");
            string log = Path.Combine(dir, "deer.log");
            File.WriteAllText(log,
                "# Population(deer, 0)\n" +
                "STP,1,1\n" +
                "CIN,1,1,0,8,0,0,0,2,4,6\n" +
                "BTH,1,1,0,3,0,7,5,8,0,0\n" +
                "DTH,1,1,0,9,0,7,0,5\n" +
                "BTH,1,1,0,3,0,0,5,9,0,0\n");

            LogFile logFile = new LogFile(log);
            LogFileTallies tallies = logFile.GetLogFileTallies(false, 0, uint.MaxValue, false);
            logFile.Close();

            // The census of one individual over hexagons 4 and 6 puts half, 0.5, on each hexagon.
            Assert.Equal(0.5f, tallies.combos[0][4][0]);
            Assert.Equal(0.5f, tallies.combos[0][6][0]);
            // Only the birth outside range 7 counts, so hexagon 5 has 1 birth rather than 2.
            Assert.Equal(1.0f, tallies.births[0][5]);

            // The same in single-hexagon mode.
            logFile = new LogFile(log);
            tallies = logFile.GetLogFileTallies(false, 0, uint.MaxValue, true);
            logFile.Close();
            Assert.Equal(1.0f, tallies.births[0][5]);
        }

        [Fact]
        public void BirthsReportListsEachBirthWithItsEvent()
        {
            string dir = TestUtil.NewDir("log");
            string log = WriteLog(dir);

            CsvFromLogFile.CreateReport(false, "births", log, Path.Combine(dir, "out"));

            // The report has a header line plus one line for each of the two births.
            string[] lines = File.ReadAllLines(Path.Combine(dir, "out_REPORT_births_deer.csv"));
            Assert.Equal(3, lines.Length);
            // The cells are trimmed before comparison, since the report separates them with a
            // comma and a space.
            Assert.Equal(new[] { "1", "1", "Breed", "0", "0", "3", "0", "8", "0", "0" },
                Array.ConvertAll(lines[1].Split(','), s => s.Trim()));
        }

        [Fact]
        public void CensusForChosenTraitsReplacesAnOlderFileAndFillsEveryColumn()
        {
            // The census export for chosen traits, one of them not a trait of the population.
            string dir = TestUtil.NewDir("log");
            string log = Path.Combine(dir, "deer.log");
            File.WriteAllText(log, TestUtil.DeerLog);
            string csv = Path.Combine(dir, "deer.0.Count deer.csv");
            // An older file at the output path, 1000 empty lines long, must be replaced, so that
            // only the new census's 5 lines remain.
            File.WriteAllText(csv, new string('\n', 1000));

            CensusFromLogFile.Create(log, 0, new List<string> { "Sex", "Age" });

            string[] lines = File.ReadAllLines(csv);
            Assert.Equal(5, lines.Length);
            Assert.Equal(new[] { "Run", "Time Step", "Pop Size", "Group Members", "Floaters", "Lambda", "Trait Index  0", "Trait Index  1" },
                TestUtil.Cells(lines[2]));
            // The last row has a value in every column, including both trait indices.
            Assert.Equal(new[] { "1", "2", "12", "9", "3", "1.2", "6", "6" }, TestUtil.Cells(lines[4]));
        }

        [Fact]
        public void PlaybackJumpsToAStepAndEndsAtTheEndOfTheFile()
        {
            LogFile logFile = new LogFile(WriteLog(TestUtil.NewDir("log")));
            LogFileFilter filter = new LogFileFilter();
            // The filter lets trait count records through; the births and the death are not
            // returned.
            filter.AddFilter(PvizRecordType.TraitCount);

            // After FillJumpTable(1, 1), the first record returned is the clock of step 1,
            // followed by the census as a trait count and then the end.
            logFile.FillJumpTable(1, 1);
            PvizSimClock clock = Assert.IsType<PvizSimClock>(logFile.GetNextRecord(filter));
            PvizTraitCount count = Assert.IsType<PvizTraitCount>(logFile.GetNextRecord(filter));
            Assert.IsType<PvizEnd>(logFile.GetNextRecord(filter));
            logFile.Close();

            Assert.Equal(1u, clock.TimeStep);
            // The trait count carries the census's one hexagon, 9.
            Assert.Equal(new[] { 9u }, count.Hexagons);

            // A spatial data update is written under its own record type, not the series type.
            MemoryStream ms = new MemoryStream();
            // SaveData writes the record type as its first byte; each record is written into a
            // fresh stream so that byte 0 is its own.
            new PvizSpatialDataUpdate(1).SaveData(new BinaryWriter(ms));
            Assert.Equal((byte)PvizRecordType.SpatialDataUpdate, ms.ToArray()[0]);
            ms = new MemoryStream();
            new PvizRange(1, 0, 0, new List<uint>()).SaveData(new BinaryWriter(ms));
            Assert.Equal((byte)PvizRecordType.Range, ms.ToArray()[0]);
        }

        [Fact]
        public void ProductivityWithoutDeathsInTheRangeListsBirthsPerChildIndex()
        {
            string dir = TestUtil.NewDir("log");
            string log = Path.Combine(dir, "elk.log");
            // Step 1 has three births, one with 0 and two with 1 in the field the report groups
            // by. The only death happens in step 2.
            File.WriteAllText(log,
                "# Population(elk, 0)\n" +
                "STP,1,1\n" +
                "BTH,1,1,0,3,0,0,5,8,0,0\n" +
                "BTH,1,1,0,3,0,0,5,9,1,0\n" +
                "BTH,1,1,0,3,0,0,5,10,1,0\n" +
                "STP,1,2\n" +
                "DTH,1,2,0,9,1,0,0,5\n");

            // The range asked for, 1 and 1, leaves out the step 2 death, so Deaths is 0 on every
            // row.
            CsvFromLogFile.CreateProductivityReport(false, log, Path.Combine(dir, "out"), 1, 1, "elk", new List<string>());

            Assert.Equal(new[] { "Trait Index, Births, Deaths, Births - Deaths", "0, 1, 0, 1", "1, 2, 0, 2" },
                File.ReadAllLines(Path.Combine(dir, "out_REPORT_productivity_elk_1_1_.csv")));
        }

        [Fact]
        public void DisplacementListsIndividualsBornAndDeadAndSkipsAReplicateWithoutDeaths()
        {
            string dir = TestUtil.NewDir("log");
            string log = Path.Combine(dir, "deer.log");
            // In run 1, individual 8 is born at hexagon 5 and dies at 7. Run 2 has only a birth
            // and no death.
            File.WriteAllText(log,
                "# Population(deer, 0)\n" +
                "# Hexagon Width: 2\n" +
                "# POP,2,1,95,10,10,1\n" +
                "STP,1,1\n" +
                "BTH,1,1,0,3,0,0,5,8,0,0\n" +
                "DTH,1,1,0,8,0,0,0,7\n" +
                "STP,2,1\n" +
                "BTH,2,1,0,3,0,0,5,9,0,0\n");

            CsvFromLogFile.CreateDisplacementReport(false, log, Path.Combine(dir, "out"), 1, 1);

            string[] lines = File.ReadAllLines(Path.Combine(dir, "out_REPORT_displacement_deer_1_1.csv"));
            // There is a header and one row; run 2, which has no death, adds no row.
            Assert.Equal(2, lines.Length);
            Assert.Equal(new[] { "8", "1", "5", "7", "4" }, TestUtil.Cells(lines[1]));
        }

        [Fact]
        public void TalliesWriteAPopulationWithoutBirthsOrCensus()
        {
            string dir = TestUtil.NewDir("log");
            string log = Path.Combine(dir, "two.log");
            // Deer, population 0, has a birth and a death. Elk, population 1, has only a death at
            // hexagon 6.
            File.WriteAllText(log,
                "# Population(deer, 0)\n" +
                "# Population(elk, 1)\n" +
                "# POP,1,1,100,10,10,0\n" +
                "STP,1,1\n" +
                "BTH,1,1,0,3,0,0,5,8,0,0\n" +
                "DTH,1,1,1,4,0,0,0,6\n" +
                "DTH,1,1,0,3,0,0,0,9\n");

            CsvFromLogFile.Create(false, log, Path.Combine(dir, "out"), 0, uint.MaxValue, true, true);

            // The elk tally still exists, with a header and one row for hexagon 6, and the elk
            // traits file holds only its header.
            string[] lines = File.ReadAllLines(Path.Combine(dir, "out_TALLY_elk_groupsfloaters_0_4294967295.csv"));
            Assert.Equal(2, lines.Length);
            Assert.Equal(new[] { "6", "0", "1", "0", "0", "0", "0" }, TestUtil.Cells(lines[1]));
            Assert.Equal(new[] { "Hexagon [trait combination, count]" }, File.ReadAllLines(Path.Combine(dir, "out_traits_elk.csv")));
        }

        [Fact]
        public void TraitCountTallyCountsEveryCensusHexagon()
        {
            // Individual censuses are the only records, the highest hexagon among them; the
            // Tally dialog's Trait Counts for Sex = Male.
            string dir = TestUtil.NewDir("log");
            string log = Path.Combine(dir, "elk.log");
            File.WriteAllText(log,
                "# Population(elk, 0)\n" +
                "# Trait(elk) : Sex, Female, Male\n" +
                "# POP,1,1,12,3,4,0\n" +
                "STP,1,1\n" +
                "CIN,1,1,0,8,1,0,0,1,4\n" +
                "CIN,1,1,0,9,1,0,0,1,6\n");

            CsvFromLogFile.CreateTraitCsv(false, 0, log, Path.Combine(dir, "out"), 3, 4, false, 1, 1, 1, new List<string> { "Sex" }, true);

            string[] lines = File.ReadAllLines(Path.Combine(dir, "out_TALLY_elk_1_1_1_[0]_floatersgroups.csv"));
            // The tally's lines follow hexagon numbers, so hexagons 4 and 6 each show a count of 1
            // on their own lines.
            Assert.Equal(new[] { "4", "1.000000" }, TestUtil.Cells(lines[4]));
            Assert.Equal(new[] { "6", "1.000000" }, TestUtil.Cells(lines[6]));

            TestUtil.InCommaDecimalCulture(() =>
            {
                // The same tally, written in a comma-decimal culture, must match line for line,
                // keeping 1.000000 with a point.
                CsvFromLogFile.CreateTraitCsv(false, 0, log, Path.Combine(dir, "de"), 3, 4, false, 1, 1, 1, new List<string> { "Sex" }, true);
                Assert.Equal(lines, File.ReadAllLines(Path.Combine(dir, "de_TALLY_elk_1_1_1_[0]_floatersgroups.csv")));
            });
        }

        [Fact]
        public void TraitsPerReachCountsThePopulationsCensusInTheStepsAsked()
        {
            // A census of fish with an eel among it; step 2 lies outside the steps asked.
            string dir = TestUtil.NewDir("log");
            string log = Path.Combine(dir, "river.log");
            File.WriteAllText(log,
                "# Population(fish, 0)\n" +
                "# Trait(fish) : Sex, Female, Male\n" +
                "# Population(eel, 1)\n" +
                "# Trait(eel) : Size, Small, Big, Huge\n" +
                "# POP,1,2,12,3,4,0\n" +
                "STP,1,1\n" +
                "CIN,1,1,0,1,0,1,0,1,4\n" +
                "CIN,1,1,1,7,2,1,0,1,4\n" +
                "CIN,1,1,0,2,1,1,0,1,4\n" +
                "STP,1,2\n" +
                "CIN,1,2,0,1,0,1,0,1,5\n");

            // Only fish, the Sex trait and steps 1 to 1 are asked for, so the eel and the step 2
            // census are left out.
            CsvFromLogFile.CreateStreamTraitsPerReachReport(false, "traitsperreach", log, Path.Combine(dir, "out"), 1, 1, "fish", new List<string> { "Sex" });

            string[] lines = File.ReadAllLines(Path.Combine(dir, "out_REPORT_traitsperreach_fish_1_1_[Sex].txt"));
            Assert.Equal(2, lines.Length);
            // Reach 4 holds 2 fish, one for each Sex value. The pair (1, 1) is split over two
            // cells by its comma.
            Assert.Equal(new[] { "1", "4", "2", "(1", "1)" }, TestUtil.Cells(lines[1]));
        }

        [Fact]
        public void FileWithoutHeaderIsReportedNotCrashed()
        {
            string dir = TestUtil.NewDir("log");
            string log = Path.Combine(dir, "bad.log");
            File.WriteAllText(log, "not a log file\n");

            // The LogFile constructor throws IOException for a file without a header. CreateReport
            // on the same file returns normally and writes no out file.
            Assert.Throws<IOException>(() => new LogFile(log));
            CsvFromLogFile.CreateReport(false, "births", log, Path.Combine(dir, "out"));
            Assert.Empty(Directory.GetFiles(dir, "out*"));
        }
    }
}
