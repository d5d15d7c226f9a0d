/*
 * Checks that building a MainForm loads lucy.bin up to the end that Protocol.GetEndOfFile finds.
 * It also checks that the transfer size and sector count come from that end, and that an empty
 * search index is created under the workspace folder.
 */
using System.IO;
using System.Linq;
using Web99.RS232;
using Web99.UI.Forms;
using Xunit;

namespace Web99.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainForm_LoadsTheBootstrapProgramAndOpensTheIndex()
        {
            using (var workspace = new Workspace())
            using (var form = new MainForm())
            {
                var session = Private.Get<Web99Session>(form, "_session");
                var lucy = File.ReadAllBytes("lucy.bin");
                int end = Protocol.GetEndOfFile(lucy);

                Assert.True(end > 0);
                Assert.Equal(lucy.Take(end), session.TiProgram);
                Assert.Equal(end, session.BytesToTransfer);
                // Sectors are 256 bytes, so an end of 300 gives 300 / 256 + 1 = 2.
                Assert.Equal(end / 256 + 1, session.FileSectorsTotal);
                Assert.NotNull(session.SerialPort);
                // The index holds no documents yet, since nothing has been indexed.
                Assert.Equal(0, session.Search.IndexReader.MaxDoc);
                Assert.True(Directory.Exists(Path.Combine(workspace.Folder.FullName, "index")));
            }
        }
    }
}
