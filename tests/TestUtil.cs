using System;
using System.Diagnostics;
using System.IO;
using HexSimDomain;
using Xunit;

namespace Tests
{
    // Starts a program of the build from bin/, as a user would, and gives back what it printed.
    internal static class TestUtil
    {
        public static string BinDir => Path.GetDirectoryName(typeof(TestUtil).Assembly.Location);

        public static string NewDir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "hexsimtests", name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // A new workspace on the given grid, created and set through WorkspaceManager.
        public static WorkspaceManager NewWorkspace(GridGeometry grid)
        {
            string dir = Path.Combine(NewDir("ws"), "ws");
            WorkspaceManager wsm = new WorkspaceManager();
            MethodResult r = wsm.CreateWorkspace(Path.Combine(dir, "ws.grid"), grid);
            Assert.True(r, r.Text);
            r = wsm.SetWorkspace(dir);
            Assert.True(r, r.Text);
            return wsm;
        }

        public static string Run(string exe, string arguments, out int exitCode, int timeoutMs = 60000)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(BinDir, exe) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
            };
            using (var p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(timeoutMs)) { p.Kill(); throw new TimeoutException(exe + " " + arguments); }
                exitCode = p.ExitCode;
                return output + err.Result;
            }
        }
    }
}
