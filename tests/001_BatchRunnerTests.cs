using System.IO;
using Xunit;

namespace Tests
{
    public class BatchRunnerTests
    {
        [Fact]
        public void BadArgumentsPrintUsage()
        {
            string output = TestUtil.Run("BatchRunner.exe", "notanumber", out _);
            Assert.Contains("Usage: BatchRunner [maxProcesses] [batchfile]", output);
        }

        [Fact]
        public void MissingBatchFileIsReported()
        {
            string missing = Path.Combine(TestUtil.NewDir("br"), "none.xml");
            string output = TestUtil.Run("BatchRunner.exe", "2 \"" + missing + "\"", out _);
            Assert.Contains("Batch file " + missing + " does not exist.", output);
        }

        [Fact]
        public void BatchFileWithoutScenariosOrWorkspaceRunsNothing()
        {
            string dir = TestUtil.NewDir("br");
            string empty = Path.Combine(dir, "empty.xml");
            File.WriteAllText(empty, "<batchFile><workspace>" + dir + "</workspace></batchFile>");
            Assert.Contains("Batch file contains no scenarios.", TestUtil.Run("BatchRunner.exe", "\"" + empty + "\"", out _));

            // Without its workspace element the file is read as holding no scenarios at all.
            string noWorkspace = Path.Combine(dir, "noworkspace.xml");
            File.WriteAllText(noWorkspace, "<batchFile><scenario>fish</scenario></batchFile>");
            Assert.Contains("Batch file contains no scenarios.", TestUtil.Run("BatchRunner.exe", "\"" + noWorkspace + "\"", out _));
        }
    }
}
