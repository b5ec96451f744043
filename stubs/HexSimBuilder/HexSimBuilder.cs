// Stand-in for the outside hexagon map generator HexSimBuilder.exe, which is not part of this
// source. It samples no raster. It takes the command lines that 009 gives it,
//   HexSimBuilder "<params.xml>"            (HexagonBuilderForm, which waits for it)
//   HexSimBuilder -n "<params.xml>" true    (HexagonGeneratorDialog)
// reads the workspace, the series name and the time step of each <bitmap> or <ascii> from the
// parameter file that HexMapSource.WriteHexMapParameterFile writes, and writes
// "<workspace>/Spatial Data/Hexagons/<series>/<series>.<step>.hxn" on the workspace grid with
// 007's own HexMap writer, every hexagon scored 1. Errors go to stderr, with exit code 1.
using System;
using System.IO;
using System.Xml;
using HexSimDomain;

namespace HexSimBuilder
{
    static class HexSimBuilder
    {
        private const float SCORE = 1.0f;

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

                WorkspaceManager wsm = new WorkspaceManager();
                MethodResult r = wsm.SetWorkspace(workspace);
                if (!r)
                    return Fail("cannot open workspace " + workspace + ": " + r.Text);

                HexMapIO io = new HexMapIO(wsm.Grid);
                float[] scores = HexMap.CreateScoresArray(wsm.Grid.HexCount);
                for (int i = 1; i < scores.Length; i++)
                    scores[i] = SCORE;

                foreach (XmlElement source in root.SelectNodes("bitmaps/bitmap|asciis/ascii"))
                {
                    uint step = uint.Parse(source.GetAttribute("timeStep"));
                    HexMap map = new HexMap(step, wsm);
                    map.MaxScore = SCORE;
                    map.MinScore = SCORE;
                    map.History.SourceFile = source.InnerText;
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

        private static int Fail(string message)
        {
            Console.Error.WriteLine("HexSimBuilder: " + message);
            return 1;
        }
    }
}
