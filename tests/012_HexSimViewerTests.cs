using System;
using System.IO;
using System.Windows.Forms;
using HexSimDomain;
using SpatialGraphics;
using Xunit;
using static Tests.TestUtil;

namespace Tests
{
    [Collection("GUI")]
    public class HexSimViewerTests
    {
        // Two replicates of three steps on a 10x10 grid, one population with a two-value trait:
        // trait counts (CIN) at hexagon 9 in step 1 and at 12 in the last step, and one dispersal
        // path (DSP) in step 2, which has no hexagons when emptyPath is set.
        private static string WriteLog(bool emptyPath)
        {
            string path = Path.Combine(TestUtil.NewDir("viewer"), "deer.log");
            File.WriteAllText(path,
                "# Scenario: /ws/Scenarios/deer.xml\n" +
                "# Population(deer, 0)\n" +
                "# Trait(deer) : sex,female,male\n" +
                "# POP,2,3,100,10,10,0\n" +
                "STP,1,1\n" +
                "CIN,1,1,0,8,0,0,0,1,9\n" +
                "STP,1,2\n" +
                (emptyPath ? "DSP,1,2,0,8,0,0,0,0\n" : "DSP,1,2,0,8,0,0,0,3,9,10,11\n") +
                "STP,1,3\n" +
                "STP,2,1\n" +
                "STP,2,2\n" +
                "STP,2,3\n" +
                "CIN,2,3,0,8,1,0,0,1,12\n");
            return path;
        }

        // SimViewerEngine is internal to HexSimViewer.dll, so it is made and driven by reflection,
        // set up as a viewer host would: population and traits chosen, trait counts and dispersal
        // paths let through the filter.
        private static object NewEngine(string log, out GridGraphics gg, out PvizFromLogFile src)
        {
            src = new PvizFromLogFile(log);
            gg = new GridGraphics(new GridViewCtrl(), new GridGeometry(10, 10, false));
            NavGraphics ng = new NavGraphics(new NavViewCtrl());
            Type type = Type.GetType("HexSimViewer.SimViewerEngine, HexSimViewer", true);
            object eng = Activator.CreateInstance(type, gg, ng, new StatusStrip(), src);
            Call(eng, "InitializeData");
            gg.InitDisplay();
            ng.InitDisplay(gg.CenterHexId, gg.Grid);
            type.GetProperty("PopulationToUse").SetValue(eng, src.GetPopulationsUsed()["deer"], null);
            Call(eng, "SelectTraitsInPlaybackData", 0u, null, null);
            LogFileFilter filter = new LogFileFilter();
            filter.AddFilter(PvizRecordType.TraitCount);
            filter.AddFilter(PvizRecordType.MovePath);
            Call(eng, "SetFilter", filter);
            return eng;
        }

        private static T Get<T>(object eng, string name)
        {
            return (T)eng.GetType().GetProperty(name).GetValue(eng, null);
        }

        [Fact]
        public void PlaybackStepsJumpsAndRunsToTheEndOfTheLog()
        {
            GridGraphics gg;
            PvizFromLogFile src;
            object eng = NewEngine(WriteLog(false), out gg, out src);

            Call(eng, "StepNYears", 2u);
            Assert.Equal(1u, Get<uint>(eng, "Replicate"));
            Assert.Equal(2u, Get<uint>(eng, "Step"));

            Assert.True((MethodResult)Call(eng, "JumpToStep", 2u, 2u));
            Assert.Equal(2u, Get<uint>(eng, "Replicate"));
            Assert.Equal(2u, Get<uint>(eng, "Step"));

            Call(eng, "StepToEnd");
            Assert.True(Get<bool>(eng, "AtEnd"));
            Assert.Equal(3u, Get<uint>(eng, "Step"));
            // The last step's trait count is drawn at hexagon 12; step 1's count at 9 is gone.
            Assert.Equal(1, gg.GetHexagonColor(12));
            Assert.Equal(0, gg.GetHexagonColor(9));

            Assert.True((MethodResult)Call(eng, "ResetPlayback"));
            Assert.Equal(1u, Get<uint>(eng, "Replicate"));
            Assert.Equal(0u, Get<uint>(eng, "Step"));
            src.CloseFile();
        }

        [Fact]
        public void DispersalRecordWithoutPathStopsPlayback()
        {
            GridGraphics gg;
            PvizFromLogFile src;
            object eng = NewEngine(WriteLog(true), out gg, out src);

            Exception ex = Assert.Throws<Exception>(() => Call(eng, "StepToEnd"));
            Assert.Contains("movepath record with no path data", ex.Message);
            Assert.False(Get<bool>(eng, "InPlayback"));
            Assert.False(Get<bool>(eng, "AtEnd"));
            Assert.Equal(2u, Get<uint>(eng, "Step"));
            src.CloseFile();
        }
    }
}
