/*
 * Checks indexing of the workspace disk images and the decoders it relies on. It covers which
 * images are accepted, how many documents of each type appear before and after duplicates are
 * removed, and how file descriptors, volume information blocks and BASIC programs are read. Most
 * tests build an index with the helpers and count documents by field. The rest feed hand-made byte
 * arrays straight to the decoders.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Web99.Index.Creation;
using Web99.Index.Creation.FindDuplicates;
using Web99.TI99.FileSystem.Entities.Definitions;
using Web99.TI99.FileSystem.GetData;
using Web99.TI99.FileTypes;
using Web99.UI;
using Xunit;
using static Web99.TI99.FileSystem.Entities.Definitions.Types;

namespace Web99.Tests
{
    public class IndexTests
    {
        [Fact]
        public void AddToIndex_AddsEveryGoodImageWithItsFiles()
        {
            using (var workspace = new Workspace())
            {
                var index = Index.Open();
                var searcher = IndexDirectories.IndexRootDirectory(new LogWindow(), workspace.DiskRoot(), index.Writer, index.Searcher);

                // Three images pass: a.dsk, its copy under sub, and b.tidisk.
                Assert.Equal(3, Index.Count(searcher, "DOCUMENTTYPE", "DISKCLONE"));
                Assert.Equal(0, searcher.Search(new WildcardQuery(new Term("PATH", "*SHORT.DSK")), 10).TotalHits);
                Assert.Equal(0, searcher.Search(new WildcardQuery(new Term("PATH", "*BAD.DSK")), 10).TotalHits);
                // Within one run the searcher does not see the run's own documents, so the copy of
                // disk A is added twice until Find Duplicates.
                Assert.Equal(3, Index.Count(searcher, "DOCUMENTTYPE", "DISK"));
                // Four files on each of the three images.
                Assert.Equal(12, Index.Count(searcher, "DOCUMENTTYPE", "DISKFILERECORD"));
                Assert.Equal(12, Index.Count(searcher, "DOCUMENTTYPE", "TIFILEBINARY"));
                // One HELLO and one SPRITES per image.
                Assert.Equal(3, Index.Count(searcher, "TYPE", "TIBASIC"));
                Assert.Equal(3, Index.Count(searcher, "TYPE", "TIXBASIC"));

                var hello = TiFile(searcher, "HELLO");
                Assert.Equal("TIBASIC", hello.Get("TYPE"));
                // The program decodes to a listing with CRLF between lines.
                Assert.StartsWith("10 PRINT \"HELLO ", hello.Get("SOURCE"));
                Assert.EndsWith("\r\n20 GOTO 10", hello.Get("SOURCE"));
                var notes = TiFile(searcher, "NOTES");
                Assert.Equal("DIS/VAR 80", notes.Get("TYPE"));
                Assert.Matches("^RECORD [12] ONE$", notes.Get("SOURCE"));
                Assert.Equal("DIS/FIX 80", TiFile(searcher, "TABLE").Get("TYPE"));
            }
        }

        /// <summary>
        /// Returns only the top hit; when several disks hold the name, which one comes back follows
        /// the search order.
        /// </summary>
        private static Lucene.Net.Documents.Document TiFile(IndexSearcher searcher, string name)
        {
            var query = new BooleanQuery();
            query.Add(new TermQuery(new Term("DOCUMENTTYPE", "TIFILE")), Occur.MUST);
            query.Add(new TermQuery(new Term("FILENAME", name)), Occur.MUST);
            return searcher.Doc(searcher.Search(query, 1).ScoreDocs[0].Doc);
        }

        [Fact]
        public void AddToIndex_AgainOnTheSameFolder_AddsNoImageTwice()
        {
            using (var workspace = new Workspace())
            {
                var index = Index.Open();
                var root = workspace.DiskRoot();
                var searcher = IndexDirectories.IndexRootDirectory(new LogWindow(), root, index.Writer, index.Searcher);
                // The second run gets the first run's searcher, which already sees those
                // documents, so no image is added again.
                searcher = IndexDirectories.IndexRootDirectory(new LogWindow(), root, index.Writer, searcher);

                // Still three disks: nothing new was added, and Find Duplicates has not run.
                Assert.Equal(3, Index.Count(searcher, "DOCUMENTTYPE", "DISKCLONE"));
                Assert.Equal(3, Index.Count(searcher, "DOCUMENTTYPE", "DISK"));

                // A root folder that is gone by now is reported, and the program goes on.
                var log = new LogWindow();
                // A missing root gives back the very searcher passed in.
                Assert.Same(searcher, IndexDirectories.IndexRootDirectory(log, new DirectoryInfo(Path.Combine(workspace.Folder.FullName, "gone")), index.Writer, searcher));
                Assert.Contains("does not exist", log.Text);
            }
        }

        [Fact]
        public void FindDuplicates_LeavesOneDocumentPerHashWithSortableNumbers()
        {
            using (var workspace = new Workspace())
            {
                var searcher = Index.Built(workspace).Searcher;

                // Disk A and its copy collapse into one disk document, leaving A and B.
                Assert.Equal(2, Index.Count(searcher, "DOCUMENTTYPE", "DISK"));
                // Four file records per remaining disk.
                Assert.Equal(8, Index.Count(searcher, "DOCUMENTTYPE", "DISKFILERECORD"));
                Assert.Equal(8, Index.Count(searcher, "DOCUMENTTYPE", "TIFILE"));
                Assert.Equal(8, Index.Count(searcher, "DOCUMENTTYPE", "TIFILEBINARY"));
                // No document keeps UNCHECKED at 1 once Find Duplicates finishes.
                Assert.Equal(0, Index.Count(searcher, "UNCHECKED", "1"));
                // Clones are kept per image path, so all three remain.
                Assert.Equal(3, Index.Count(searcher, "DOCUMENTTYPE", "DISKCLONE"));

                // SECTORS is stored as a numeric field, so a numeric range finds all eight
                // one-sector files.
                var oneSector = searcher.Search(NumericRangeQuery.NewInt32Range("SECTORS", 1, 1, true, true), 100);
                Assert.Equal(8, oneSector.TotalHits);
                // Sorting FILESIZE as INT32 must give numeric order, not text order.
                var bySize = searcher.Search(new TermQuery(new Term("DOCUMENTTYPE", "TIFILE")), null, 100, new Sort(new SortField("FILESIZE", SortFieldType.INT32, true)));
                var sizes = bySize.ScoreDocs.Select(d => int.Parse(searcher.Doc(d.Doc).Get("FILESIZE"))).ToList();
                Assert.Equal(sizes.OrderByDescending(s => s), sizes);
                // The largest is TABLE: 3 fixed records at 3 per sector fill one sector, 256
                // bytes.
                Assert.Equal(256, sizes[0]);
            }
        }

        /// <summary>
        /// A bare descriptor holding only the bytes the type and size code reads; byte 14 stays
        /// zero, so sectors must be below 256.
        /// </summary>
        private static byte[] Fdr(byte flags, int sectors, int eof, int recordLength, int perSector, int level3)
        {
            var fdr = new byte[256];
            fdr[12] = flags;
            fdr[13] = (byte)perSector;
            fdr[15] = (byte)sectors;
            fdr[16] = (byte)eof;
            fdr[17] = (byte)recordLength;
            fdr[18] = (byte)level3;
            return fdr;
        }

        private static (string Type, int Size) TypeAndSize(byte[] fdr)
        {
            // Follows the same chain as the indexer: the flags give the file type, the flags and
            // descriptor give the logical records, and those give the type text and the size.
            var flags = GetTiFileData.GetFileStatusFlags(fdr);
            var fileType = GetTiFileBinaryData.GetFileType(flags);
            var records = new LogicalRecords(fdr, flags);
            return (GetTiFileBinaryData.GetType(fileType, GetTiFileBinaryData.GetDataType(flags), records),
                    GetTiFileBinaryData.GetFileSize(fdr, fileType, records, records.NumberOfLevel2Records));
        }

        [Fact]
        public void TiFileBinaryData_TypeAndSizeFollowTheStatusFlags()
        {
            // Programs count full sectors plus the end-of-file offset in the last one: 2 × 256 +
            // 20 = 532. An offset of 0 means the last sector is full, 3 × 256.
            Assert.Equal(("PROGRAM", 2 * 256 + 20), TypeAndSize(Fdr(0x01, 3, 20, 0, 0, 0)));
            Assert.Equal(("PROGRAM", 3 * 256), TypeAndSize(Fdr(0x01, 3, 0, 0, 0, 0)));
            // Program and internal bits together give UNKNOWN, sized as one whole sector.
            Assert.Equal(("UNKNOWN", 256), TypeAndSize(Fdr(0x03, 1, 0, 0, 0, 0)));
            // Variable files count one full sector plus the offset, 276; with offset 0, INT/VAR
            // 254 over two sectors gives 256.
            Assert.Equal(("DIS/VAR 80", 256 + 20), TypeAndSize(Fdr(0x80, 2, 20, 80, 3, 2)));
            Assert.Equal(("INT/VAR 254", 256), TypeAndSize(Fdr(0x82, 2, 0, 254, 1, 2)));
            // Fixed files are sized from records: 10 records at 3 per sector round up to 4
            // sectors, 1024. 3 records at 2 per sector take 2 sectors, 512, though the descriptor
            // says 1.
            Assert.Equal(("DIS/FIX 80", 4 * 256), TypeAndSize(Fdr(0x00, 4, 0, 80, 3, 10)));
            Assert.Equal(("INT/FIX 128", 2 * 256), TypeAndSize(Fdr(0x02, 1, 0, 128, 2, 3)));
            // With no record length the type carries no number, and with no records the size is 0.
            Assert.Equal(("DIS/FIX", 0), TypeAndSize(Fdr(0x00, 1, 0, 0, 0, 0)));

            // Sector counts must be at least 1 and below the disk size: 359 passes on a 360-sector
            // disk.
            Assert.False(GetTiFileBinaryData.ValidateSectorsValue(0, 360));
            Assert.False(GetTiFileBinaryData.ValidateSectorsValue(360, 360));
            Assert.True(GetTiFileBinaryData.ValidateSectorsValue(359, 360));
            // A length covering the whole disk, 92160 bytes, is rejected.
            Assert.False(GetTiFileBinaryData.ValidateFileLengthValue(360 * 256, 360));
        }

        [Fact]
        public void DiskData_ReadsTheVolumeInformationBlock()
        {
            var vib = TestDisks.Disk("MYDISK", 1).Take(256).ToArray();
            // False means the check found nothing wrong.
            Assert.False(GetDiskData.InitialCheckOfVolumeInformationBlock(vib));
            Assert.Equal("MYDISK", GetDiskData.GetDiskName(GetDiskData.GetDiskNameByteArray(vib)));
            Assert.Equal(360, GetDiskData.GetDiskSize(vib));
            // Sectors 0 and 1, four descriptors and four one-sector files.
            Assert.Equal(2 + 4 + 4, GetDiskData.GetNumberOfAllocatedSectorsFromAllocationBitmap(vib, 360));
            Assert.False(GetDiskData.IsInvalidDiskProtectionValue(vib));
            Assert.False(GetDiskData.GetDiskProtectionStatus(vib));

            vib[16] = (byte)'P';
            Assert.True(GetDiskData.GetDiskProtectionStatus(vib));
            vib[16] = (byte)'X';
            Assert.True(GetDiskData.IsInvalidDiskProtectionValue(vib));
            Assert.True(GetDiskData.IsInvalidDiskName("MY DISK"));
            Assert.True(GetDiskData.IsInvalidDiskName("MY.DISK"));
            vib[15] = (byte)'X';
            // With the DSK mark broken, the check reports the block as bad.
            Assert.True(GetDiskData.InitialCheckOfVolumeInformationBlock(vib));
        }

        [Fact]
        public void BasicParsing_DecodesProgramsAndRejectsBrokenHeaders()
        {
            var program = TestDisks.BasicProgram((10, TestDisks.Join(new byte[] { 0x9C }, TestDisks.Token(0xC7, "HI"))), (20, new byte[] { 0x86, 0xC9, 0x00, 0x0A }));
            var parsed = BasicParsing.ParseBasic(program);
            Assert.IsType<TiBasic>(parsed);
            Assert.Equal("10 PRINT \"HI\"\r\n20 GOTO 10", parsed.SourceCode);

            var extended = TestDisks.BasicProgram((10, TestDisks.Join(new byte[] { 0x9D }, TestDisks.Token(0xC8, "SPRITE"))));
            Assert.IsType<TiExtendedBasic>(BasicParsing.ParseBasic(extended));

            // Seven bytes cannot hold the eight-byte header.
            Assert.Null(BasicParsing.ParseBasic(new byte[7]));
            var badChecksum = (byte[])program.Clone();
            // Flips a bit of the checksum word, so it no longer equals the XOR of the next two
            // words.
            badChecksum[1] ^= 1;
            Assert.Null(BasicParsing.ParseBasic(badChecksum));
            var outOfOrder = (byte[])program.Clone();
            outOfOrder[8 + 1] = 5; // the highest line number, first in the table, becomes 5
            Assert.Null(BasicParsing.ParseBasic(outOfOrder));
            // Twelve bytes keep the header and only the first table entry, so the table runs past
            // the data.
            Assert.Null(BasicParsing.ParseBasic(program.Take(12).ToArray()));
        }
    }
}
