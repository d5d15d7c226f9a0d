/*
 * Shared fixtures for the tests. TestDisks builds V9T9 disk images and saved BASIC programs byte
 * by byte, and Workspace gives each test its own temporary working folder with a disk root. Index
 * opens an in-memory Lucene index and runs the indexing steps over that root. Private reaches
 * non-public form members by reflection, and Cable joins two serial ports through a script.
 * Workspace changes the process working directory and tests change global settings, so the
 * attribute below runs all tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Web99.Index.Analyzer;
using Web99.Index.Creation;
using Web99.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Web99.Tests
{
    /// <summary>
    /// V9T9 disk images in the layout the indexer reads (shared/NOTES.md): 360 sectors, the files
    /// HELLO (TI BASIC), SPRITES (Extended BASIC), NOTES (DIS/VAR 80) and TABLE (DIS/FIX 80).
    /// </summary>
    internal static class TestDisks
    {
        /// <summary>
        /// Lays out a saved BASIC program: four big-endian header words, then a line-number table
        /// of 4 bytes per line, highest number first, then the lines. Each line is a length byte,
        /// its tokens and a closing zero. Memory address 0x37C4 is image offset 8, and the first
        /// word is the XOR of the next two, which ParseBasic checks. With two lines, start is
        /// 0x37CB, the last table byte. The first line's length byte then sits at 0x37CC, and its
        /// table entry points one past it, at 0x37CD.
        /// </summary>
        public static byte[] BasicProgram(params (int Number, byte[] Tokens)[] lines)
        {
            const int end = 0x37C4;
            int start = end + 4 * lines.Length - 1;
            var body = new List<byte>();
            var table = new List<(int Number, int Address)>();
            int address = end + 4 * lines.Length;
            foreach (var line in lines)
            {
                // The entry points past the length byte, at the first token.
                table.Add((line.Number, address + 1));
                // The length counts the tokens plus the closing zero.
                body.Add((byte)(line.Tokens.Length + 1));
                body.AddRange(line.Tokens);
                body.Add(0);
                // Length byte, tokens and zero: the tokens plus two bytes.
                address += line.Tokens.Length + 2;
            }
            var image = new List<byte>();
            foreach (var word in new[] { start ^ end, start, end, 0x3FFF }.Concat(table.OrderByDescending(t => t.Number).SelectMany(t => new[] { t.Number, t.Address })))
            {
                image.Add((byte)(word >> 8));
                image.Add((byte)word);
            }
            image.AddRange(body);
            return image.ToArray();
        }

        /// <summary>A length byte, then the text.</summary>
        public static byte[] Record(string text)
        {
            return new[] { (byte)text.Length }.Concat(Encoding.ASCII.GetBytes(text)).ToArray();
        }

        /// <summary>
        /// A token byte, then a length-prefixed text; the BASIC parsing test shows 0xC7 with its
        /// text rendered as a quoted string.
        /// </summary>
        public static byte[] Token(byte token, string text)
        {
            return Join(new[] { token }, Record(text));
        }

        public static byte[] Join(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        /// <summary>
        /// Builds a 360-sector image holding four files, with the variant number written into their
        /// text so that disks A and B differ in content. File descriptors go in sectors 2 to 5 in
        /// the order listed, and the data starts at sector 34, each file contiguous. Sector 1 lists
        /// the descriptor sectors.
        /// </summary>
        public static byte[] Disk(string diskName, int variant)
        {
            var hello = BasicProgram((10, Join(new byte[] { 0x9C }, Token(0xC7, "HELLO " + variant))), (20, new byte[] { 0x86, 0xC9, 0x00, 0x0A }));
            var sprites = BasicProgram((100, Join(new byte[] { 0x9D }, Token(0xC8, "MAGNIFY"), new byte[] { 0xB7 }, Token(0xC8, "2"), new byte[] { 0xB6 })), (110, Join(new byte[] { 0x9C }, Token(0xC7, "SPRITES " + variant))));
            var notes = Join(Record("RECORD " + variant + " ONE"), Record("SECOND LINE"), new byte[] { 0xFF });
            var table = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Range(0, 3).Select(i => ("FIXED " + variant + " " + i).PadRight(80))));
            // Each tuple holds the name, status flags, record length, records per sector, data and
            // the value for descriptor byte 18; null there takes the sector count, as NOTES does.
            var files = new[]
            {
                ("HELLO", (byte)0x01, 0, 0, hello, (int?)0),
                ("NOTES", (byte)0x80, 80, 3, notes, (int?)null),
                ("SPRITES", (byte)0x01, 0, 0, sprites, (int?)0),
                ("TABLE", (byte)0x00, 80, 3, table, (int?)3),
            };

            var image = new byte[256 * 360];
            int fdrSector = 2, dataSector = 34, entry = 0;
            var used = new List<int> { 0, 1 };
            foreach (var (name, flags, recordLength, perSector, data, level3) in files)
            {
                // Rounds up: TABLE's 240 bytes take 1 sector, 256 bytes take 1 and 257 would take
                // 2.
                int sectors = (data.Length + 255) / 256;
                int fdr = fdrSector * 256;
                Encoding.ASCII.GetBytes(name.PadRight(10)).CopyTo(image, fdr);
                image[fdr + 12] = flags;
                image[fdr + 13] = (byte)perSector;
                image[fdr + 14] = (byte)(sectors >> 8);
                image[fdr + 15] = (byte)sectors;
                // The end-of-file offset is written only for programs (0x01) or variable files
                // (0x80), for NOTES 26; fixed files keep 0.
                image[fdr + 16] = (byte)((flags & 0x81) == 0 ? 0 : data.Length % 256);
                image[fdr + 17] = (byte)recordLength;
                image[fdr + 18] = (byte)(level3 ?? sectors);
                image[fdr + 28] = (byte)dataSector;
                // Bytes 28 to 30 hold one data chain entry: a 12-bit start sector and a 12-bit
                // offset of the file's last sector. For HELLO, at sector 34 with one sector, this
                // gives 34, 0, 0.
                image[fdr + 29] = (byte)(((sectors - 1) & 0x0F) << 4 | (dataSector >> 8));
                image[fdr + 30] = (byte)((sectors - 1) >> 4);
                data.CopyTo(image, dataSector * 256);
                // Directory entries are two bytes; only the low byte is written, which holds
                // sector numbers below 256.
                image[256 + entry++ * 2 + 1] = (byte)fdrSector;
                used.Add(fdrSector);
                used.AddRange(Enumerable.Range(dataSector, sectors));
                fdrSector++;
                dataSector += sectors;
            }
            Encoding.ASCII.GetBytes(diskName.PadRight(10)).CopyTo(image, 0);
            // Total sector count, big-endian in bytes 10 and 11.
            image[11] = 360 % 256;
            image[10] = 360 / 256;
            image[12] = 9;
            // DiskRoot overwrites this DSK mark to make an image the indexer rejects.
            Encoding.ASCII.GetBytes("DSK").CopyTo(image, 13);
            // The disk data test reads a space in byte 16 as unprotected, P as protected and X as
            // invalid.
            image[16] = (byte)' ';
            image[17] = 40;
            image[18] = 1;
            image[19] = 1;
            foreach (var sector in used)
            {
                // One bit per sector, low bit first from byte 38: sector 34 sets bit 2 of byte 42.
                image[38 + sector / 8] |= (byte)(1 << (sector % 8));
            }
            return image;
        }
    }

    /// <summary>
    /// A folder the test owns, made the working directory, with the lucy.bin of the build beside it.
    /// </summary>
    internal sealed class Workspace : IDisposable
    {
        /// <summary>
        /// Captured by the field initializer, which runs before the constructor changes the working
        /// directory.
        /// </summary>
        private readonly string _previous = Environment.CurrentDirectory;
        /// <summary>
        /// The name is unique per instance, so no two tests share a folder.
        /// </summary>
        public readonly DirectoryInfo Folder = System.IO.Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "web99-" + Guid.NewGuid().ToString("N")));

        public Workspace()
        {
            // The build output must contain lucy.bin; File.Copy throws if it is missing.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lucy.bin"), Path.Combine(Folder.FullName, "lucy.bin"));
            // From here on, relative paths in the code under test resolve inside this folder.
            Environment.CurrentDirectory = Folder.FullName;
        }

        /// <summary>
        /// A disk root with two copies of disk A, disk B, a file of the wrong size and an image
        /// without "DSK" in its first sector.
        /// </summary>
        public DirectoryInfo DiskRoot()
        {
            // Three images are valid and get indexed: two identical copies of disk A, one of them
            // nested, and disk B under another extension.
            var root = Folder.CreateSubdirectory("disks");
            var a = TestDisks.Disk("DISKA", 1);
            File.WriteAllBytes(Path.Combine(root.CreateSubdirectory("sub").FullName, "a-copy.dsk"), a);
            File.WriteAllBytes(Path.Combine(root.FullName, "a.dsk"), a);
            File.WriteAllBytes(Path.Combine(root.FullName, "b.tidisk"), TestDisks.Disk("DISKB", 2));
            // 1000 bytes, far short of a 360-sector image.
            File.WriteAllBytes(Path.Combine(root.FullName, "short.dsk"), a.Take(1000).ToArray());
            var bad = TestDisks.Disk("DISKC", 3);
            // Replaces the first letter of the DSK mark.
            bad[13] = (byte)'X';
            File.WriteAllBytes(Path.Combine(root.FullName, "bad.dsk"), bad);
            return root;
        }

        public void Dispose()
        {
            // Only the working directory is put back; the folder and its files stay on disk.
            Environment.CurrentDirectory = _previous;
        }
    }

    internal static class Index
    {
        /// <summary>
        /// A writer configured as MainForm configures it, and the searcher it starts with.
        /// </summary>
        public static (IndexWriter Writer, IndexSearcher Searcher) Open()
        {
            // An in-memory directory, so nothing persists between tests.
            var writer = new IndexWriter(new RAMDirectory(), new IndexWriterConfig(LuceneVersion.LUCENE_48, new TiFileAnalyzer()));
            // A near-real-time reader with deletes applied; later changes show only through a new
            // searcher, such as the ones the indexing steps return.
            return (writer, new IndexSearcher(writer.GetReader(true)));
        }

        /// <summary>
        /// Add To Index, then Find Duplicates, over the workspace's disk root, as IndexForm runs them.
        /// </summary>
        public static (IndexWriter Writer, IndexSearcher Searcher) Built(Workspace workspace)
        {
            var index = Open();
            var log = new LogWindow();
            // Each step returns a new searcher over its changes, and the next step must be given
            // that one.
            var searcher = IndexDirectories.IndexRootDirectory(log, workspace.DiskRoot(), index.Writer, index.Searcher);
            searcher = Web99.Index.Creation.FindDuplicates.IndexFindDuplicates.EliminateDuplicates(log, index.Writer, searcher);
            return (index.Writer, searcher);
        }

        public static int Count(IndexSearcher searcher, string field, string value)
        {
            // TotalHits counts every match, not only the 1000 collected.
            return searcher.Search(new TermQuery(new Term(field, value)), 1000).TotalHits;
        }
    }

    internal static class Private
    {
        /// <summary>
        /// Instance members of any visibility; statics are not matched.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object owner, string field)
        {
            // GetField returns null for an unknown name, so a misspelt field fails here with a
            // NullReferenceException. Private fields declared only on a base class are not found.
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            // The arguments must fit the method's parameters; an overloaded name makes GetMethod
            // throw AmbiguousMatchException.
            owner.GetType().GetMethod(method, Any).Invoke(owner, args);
        }
    }

    /// <summary>
    /// The RS232 cable stand-in (stubs/serial/cable.sh): the PC end is opened by Web99, the TI end
    /// by the test, as a serial port too.
    /// </summary>
    internal sealed class Cable : IDisposable
    {
        /// <summary>
        /// The script's process, killed on Dispose.
        /// </summary>
        private readonly Process _socat;
        private readonly string _tiEnd;
        public readonly string PcEnd;
        public readonly SerialPort Ti;

        public Cable(string pcEnd)
        {
            PcEnd = pcEnd;
            // A fresh temporary path for the TI end, so no two cables share one.
            var tiEnd = _tiEnd = Path.Combine(Path.GetTempPath(), "ti99-" + Guid.NewGuid().ToString("N"));
            var script = Path.Combine(RepositoryRoot(), "stubs", "serial", "cable.sh");
            // The script gets the PC end and the TI end paths as its two arguments.
            _socat = Process.Start(new ProcessStartInfo("sh", string.Format("\"{0}\" {1} {2}", script, pcEnd, tiEnd)) { UseShellExecute = false });
            // Waits up to 100 × 50 ms, 5 seconds, for both ends to appear, then goes on
            // regardless.
            for (int i = 0; i < 100 && !(File.Exists(pcEnd) && File.Exists(tiEnd)); i++)
            {
                Thread.Sleep(50);
            }
            // Reads on the TI end time out after 10 seconds instead of blocking.
            Ti = new SerialPort(tiEnd, 9600) { ReadTimeout = 10000 };
            Ti.Open();
        }

        /// <summary>
        /// Writes from the TI end, then waits up to 200 × 10 ms for the PC port to hold that many
        /// bytes. It returns even if they never arrive, leaving the test's asserts to notice.
        /// </summary>
        public void Send(byte[] bytes, SerialPort pc)
        {
            Ti.Write(bytes, 0, bytes.Length);
            for (int i = 0; i < 200 && pc.BytesToRead < bytes.Length; i++)
            {
                Thread.Sleep(10);
            }
        }

        public void Send(string text, SerialPort pc)
        {
            Send(Encoding.ASCII.GetBytes(text), pc);
        }

        public byte[] Receive(int count)
        {
            var bytes = new byte[count];
            // Read may return fewer bytes than asked for, so it loops; a stall longer than
            // ReadTimeout throws a TimeoutException.
            for (int read = 0; read < count;)
            {
                read += Ti.Read(bytes, read, count - read);
            }
            return bytes;
        }

        /// <summary>
        /// Walks up from the build output to the first folder holding stubs; if none has it, Parent
        /// becomes null past the root and the loop throws.
        /// </summary>
        private static string RepositoryRoot()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!System.IO.Directory.Exists(Path.Combine(folder.FullName, "stubs")))
            {
                folder = folder.Parent;
            }
            return folder.FullName;
        }

        public void Dispose()
        {
            Ti.Close();
            _socat.Kill();
            _socat.WaitForExit();
            // Killed, socat leaves its links behind.
            File.Delete(PcEnd);
            File.Delete(_tiEnd);
        }
    }
}
