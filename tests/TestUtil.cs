using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using HexSimDomain;
using Xunit;

namespace Tests
{
    // Starts a program of the build from bin/, as a user would, and gives back what it printed;
    // reaches private members by reflection.
    internal static class TestUtil
    {
        public const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // One population, one replicate, two steps: two births at hexagon 5 in step 1, one at
        // hexagon 7 in step 2, and a census after each step.
        public const string DeerLog =
            "# Scenario: C:\\ws\\Scenarios\\deer.xml\n" +
            "# Population(deer, 0)\n" +
            "# Trait(deer) : Sex, Female, Male\n" +
            "# Number of Replicates: 1\n" +
            "# Time Steps: 2\n" +
            "# POP,1,2,12,3,4,0\n" +
            "STP,1,1\n" +
            "EVR,1,1,0,Reproduction,Breed\n" +
            "BTH,1,1,0,3,0,0,5,8,0,0\n" +
            "BTH,1,1,0,3,0,0,5,9,0,0\n" +
            "EVR,1,1,0,Census,Count deer\n" +
            "CEN,1,1,0,10,2,5,5\n" +
            "STP,1,2\n" +
            "EVR,1,2,0,Reproduction,Breed\n" +
            "BTH,1,2,0,3,0,0,7,10,0,0\n" +
            "EVR,1,2,0,Census,Count deer\n" +
            "CEN,1,2,0,12,3,6,6\n";

        // Calls the method of that name and number of arguments, a private one of a base class
        // too, and throws what the method throws.
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo mi = null;
            for (Type t = target.GetType(); mi == null && t != null; t = t.BaseType)
                mi = t.GetMethods(ANY).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (mi == null)
                throw new MissingMethodException(target.GetType().Name, method);
            try
            {
                return mi.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        // The value of the field, a private one of a base class too.
        public static T Field<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, ANY);
                if (fi != null)
                    return (T)fi.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        // The cells of a comma-separated line, trimmed.
        public static string[] Cells(string line)
        {
            return Array.ConvertAll(line.Split(','), s => s.Trim());
        }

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

        // Runs the action in a comma-decimal culture, as on a machine that writes 1,5, and puts the
        // thread's culture back afterwards.
        public static void InCommaDecimalCulture(Action action)
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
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
