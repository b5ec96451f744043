/*
 * Checks that WorkspaceRegistration reads workspaceRegistry.xml from the folder named by
 * HEXSIM_HOME. A listed workspace is registered under its folder name when it has a Scenarios
 * folder, and its scenarios are listed as file names without the extension. A registry whose root
 * element is not workspaces loads nothing.
 */
using System;
using System.IO;
using HexSim_Registration;
using Xunit;

namespace Tests
{
    // The registry is found through HEXSIM_HOME, so these tests must not run beside each other.
    [Collection("HEXSIM_HOME")]
    public class HexSimRegistrationTests
    {
        [Fact]
        public void ReadsWorkspacesAndTheirScenariosFromTheRegistry()
        {
            string home = TestUtil.NewDir("home");
            string ws = Path.Combine(home, "Elk");
            Directory.CreateDirectory(Path.Combine(ws, "Scenarios"));
            File.WriteAllText(Path.Combine(ws, "Scenarios", "winter.xml"), "<scenario/>");
            // A listed workspace whose Scenarios folder is missing is not registered.
            string moose = Path.Combine(home, "Moose");
            // Moose exists on disk but gets no Scenarios subfolder, so only that check can keep it
            // off the list.
            Directory.CreateDirectory(moose);
            File.WriteAllText(Path.Combine(home, "workspaceRegistry.xml"),
                "<workspaces><workspace>" + ws + "</workspace><workspace>" + moose + "</workspace></workspaces>");
            Environment.SetEnvironmentVariable("HEXSIM_HOME", home);

            var reg = new WorkspaceRegistration(null);

            Assert.Equal(new[] { "Elk" }, reg.GetWorkspaces());
            Assert.Equal(ws, reg.GetWorkspace("Elk"));
            Assert.Equal(new[] { "winter" }, reg.GetScenarios("Elk"));
        }

        [Fact]
        public void RegistryWithAnotherRootLoadsNothing()
        {
            string home = TestUtil.NewDir("home");
            // The root element here is registry rather than workspaces; the single entry x is
            // never registered.
            File.WriteAllText(Path.Combine(home, "workspaceRegistry.xml"), "<registry><workspace>x</workspace></registry>");
            Environment.SetEnvironmentVariable("HEXSIM_HOME", home);

            var reg = new WorkspaceRegistration("localhost");

            // Initialize returns false for that root, and GetWorkspaces then returns an empty
            // list.
            Assert.False(reg.Initialize());
            Assert.Empty(reg.GetWorkspaces());
        }
    }
}
