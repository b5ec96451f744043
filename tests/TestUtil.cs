using System;
using System.Diagnostics;
using System.IO;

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
