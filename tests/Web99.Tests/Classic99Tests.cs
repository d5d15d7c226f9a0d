/*
 * Checks how an indexed TI file is exported into the folder named by the Classic99Path setting,
 * and the status flags and record lengths written into its header. The export test builds the
 * shared index over the workspace disks. It finds the TABLE file and its binary, copies the file
 * out, and reads the written bytes back. It changes a global setting, so it relies on the assembly
 * running tests one at a time.
 */
using System.IO;
using System.Linq;
using System.Text;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Web99.Index.Creation;
using Web99.Properties;
using Web99.UI;
using Web99.UI.SearchForm;
using Xunit;

namespace Web99.Tests
{
    public class Classic99Tests
    {
        [Fact]
        public void CopyFileToPath_WritesTheTifilesHeaderThenTheBinary()
        {
            using (var workspace = new Workspace())
            {
                var searcher = Index.Built(workspace).Searcher;
                var query = new BooleanQuery();
                query.Add(new TermQuery(new Term("DOCUMENTTYPE", "TIFILE")), Occur.MUST);
                query.Add(new TermQuery(new Term("FILENAME", "TABLE")), Occur.MUST);
                var table = searcher.Doc(searcher.Search(query, 1).ScoreDocs[0].Doc);
                // The binary document is the one whose TIFILEBINARYHASH equals the
                // TIFILEBINARYREFERENCE stored on the file document.
                var binary = searcher.Doc(searcher.Search(new TermQuery(new Term("TIFILEBINARYHASH", table.Get("TIFILEBINARYREFERENCE"))), 1).ScoreDocs[0].Doc);

                // This folder does not exist yet, so the copy must write nothing anywhere under
                // the workspace.
                Settings.Default.Classic99Path = Path.Combine(workspace.Folder.FullName, "DSK1");
                ContextMenuCommands.CopyFileToPath(table.Get("TIFILEHASH"), searcher);
                Assert.Empty(workspace.Folder.GetFiles("TABLE*", SearchOption.AllDirectories));

                var classic99 = workspace.Folder.CreateSubdirectory("DSK1");
                Settings.Default.Classic99Path = classic99.FullName;
                ContextMenuCommands.CopyFileToPath(table.Get("TIFILEHASH"), searcher);

                var written = File.ReadAllBytes(Path.Combine(classic99.FullName, "TABLE"));
                // Layout as asserted: 7 and TIFILES at 0 to 7, then sector count 1 big-endian at 8
                // and 9, status flags 0x00, 3 records per sector, end-of-file offset 0 and record
                // length 80. The 3 level-3 records follow at 14 and 15, low byte first.
                Assert.Equal(new byte[] { 7, (byte)'T', (byte)'I', (byte)'F', (byte)'I', (byte)'L', (byte)'E', (byte)'S', 0, 1, 0x00, 3, 0, 80, 3, 0 }, written.Take(16));
                Assert.Equal("TABLE     ", Encoding.ASCII.GetString(written, 16, 10));
                // Bytes 26 to 127 pad the header to 128, so the file's own bytes start at offset
                // 128.
                Assert.All(written.Skip(26).Take(128 - 26), b => Assert.Equal(0, b));
                Assert.Equal(binary.GetBinaryValue("BINARY").Bytes, written.Skip(128));
                // The first hit is disk A's table, whose records read FIXED 1 0, FIXED 1 1 and
                // FIXED 1 2.
                Assert.StartsWith("FIXED 1 0", Encoding.ASCII.GetString(written, 128, 80));

                // A file of 300 records: the count takes both header bytes, low byte first.
                var image = TestDisks.Disk("DISKL", 4);
                // Sector 5 holds TABLE's descriptor, the fourth one written from sector 2; bytes
                // 18 and 19 become 44 and 1.
                image[5 * 256 + 18] = 300 % 256;
                image[5 * 256 + 19] = 300 / 256;
                var folder = workspace.Folder.CreateSubdirectory("large");
                File.WriteAllBytes(Path.Combine(folder.FullName, "l.dsk"), image);
                // A fresh index, so the only TABLE the reused query can find is the one on this
                // 300-record image.
                var index = Index.Open();
                searcher = IndexDirectories.IndexRootDirectory(new LogWindow(), folder, index.Writer, index.Searcher);
                // Exports into the same DSK1 folder, replacing the earlier TABLE.
                ContextMenuCommands.CopyFileToPath(searcher.Doc(searcher.Search(query, 1).ScoreDocs[0].Doc).Get("TIFILEHASH"), searcher);
                Assert.Equal(new byte[] { 300 % 256, 300 / 256 }, File.ReadAllBytes(Path.Combine(classic99.FullName, "TABLE")).Skip(14).Take(2));
            }
        }

        [Fact]
        public void HeaderFields_FollowTheFileType()
        {
            // Program types get 0x01, variable files add 0x80 and internal files add 0x02; DIS/FIX
            // is all zero.
            Assert.Equal(0x01, ContextMenuCommands.GetFileStatusFlags("TIXBASIC"));
            Assert.Equal(0x01, ContextMenuCommands.GetFileStatusFlags("PROGRAM"));
            Assert.Equal(0x00, ContextMenuCommands.GetFileStatusFlags("DIS/FIX 80"));
            Assert.Equal(0x80, ContextMenuCommands.GetFileStatusFlags("DIS/VAR 80"));
            Assert.Equal(0x02, ContextMenuCommands.GetFileStatusFlags("INT/FIX 128"));
            Assert.Equal(0x82, ContextMenuCommands.GetFileStatusFlags("INT/VAR 254"));

            // Program and unknown types have no record length and give 0; otherwise the number
            // after the type is used.
            Assert.Equal(0, ContextMenuCommands.GetRecordLength("TIBASIC"));
            Assert.Equal(0, ContextMenuCommands.GetRecordLength("UNKNOWN"));
            Assert.Equal(80, ContextMenuCommands.GetRecordLength("DIS/VAR 80"));
            Assert.Equal(254, ContextMenuCommands.GetRecordLength("INT/VAR 254"));
        }
    }
}
