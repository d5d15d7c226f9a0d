/*
 * Writes an indexed file back out as a standalone file in the configured Classic99 folder.
 * CopyFileToPath finds the file's document by hash, follows its binary reference to the document
 * holding the content, fills a 128-byte header from fields of both, appends the content and writes
 * the result under a sanitised form of the stored name. GetFileStatusFlags and GetRecordLength
 * turn the stored TYPE text into the flag and record-length header bytes.
 */
namespace Web99.UI.SearchForm
{
    using System;
    using System.Collections;
    using System.IO;
    using ByteOperations;
    using Index.Search;
    using Lucene.Net.Documents;
    using Lucene.Net.Search;

    public static class ContextMenuCommands
    {
        public static void CopyFileToPath(string tiFileId, IndexSearcher search)
        {
            // A blank id returns at once, before any lookup.
            if (string.IsNullOrWhiteSpace(tiFileId))
            {
                return;
            }

            // A configured folder that does not exist makes the copy a silent no-op.
            if (Directory.Exists(Web99.Properties.Settings.Default.Classic99Path) == false)
            {
                return;
            }

            Document source = Search.GetDocumentByTermMatch(search, "TIFILEHASH", tiFileId);
            Document binary = Search.GetDocumentByTermMatch(search, "TIFILEBINARYHASH", source.Get("TIFILEBINARYREFERENCE"));

            // The header is 128 bytes, and unset bytes stay zero.
            byte[] records = new byte[128];

            records[0] = 7;
            records[1] = 84; ////T
            records[2] = 73; ////I
            records[3] = 70; ////F
            records[4] = 73; ////I
            records[5] = 76; ////L
            records[6] = 69; ////E
            records[7] = 83; ////S

            byte[] bytes = binary.GetBinaryValue("BINARY").Bytes;
            // The sector count goes into bytes 8 and 9 high byte first: 300 sectors gives 300 /
            // 256 = 1 and 300 % 256 = 44; counts of 65536 or more lose their upper bits in the
            // byte cast.
            int iSectors = int.Parse(source.Get("SECTORS"));
            int bigByte = iSectors / 256;
            int smallByte = iSectors % 256;
            records[8] = (byte)bigByte;
            records[9] = (byte)smallByte;

            ////FLAGS
            records[10] = GetFileStatusFlags(source.Get("TYPE"));

            ////RECORDS PER SECTOR
            records[11] = (byte)int.Parse(binary.Get("RECORDSPERSECTOR"));

            ////EOF
            records[12] = (byte)int.Parse(binary.Get("EOF"));

            ////RECORD LENGTH
            records[13] = GetRecordLength(source.Get("TYPE"));

            ////NUMBER of RECORDS, low byte first as in the file descriptor record
            int level3Records = int.Parse(binary.Get("LEVEL3RECORDS"));
            // Unlike the sector count, the record count is stored low byte first, so 300 records
            // become 44 then 1.
            records[14] = (byte)(level3Records % 256);
            records[15] = (byte)(level3Records / 256);

            ////UNUSED
            records[16] = 32;
            records[17] = 32;
            records[18] = 32;
            records[19] = 32;
            records[20] = 32;
            records[21] = 32;
            records[22] = 32;
            records[23] = 32;
            records[24] = 32;
            records[25] = 32;

            // The name bytes overwrite the spaces starting at byte 16, so a name of up to ten
            // bytes leaves trailing spaces through byte 25; the header has room for 112 name bytes
            // before the copy runs past its end.
            byte[] tifilename = source.GetBinaryValue("FILENAME-BYTEFORMAT").Bytes;
            for (int i = 0; i < tifilename.Length; i++)
            {
                records[16 + i] = tifilename[i];
            }

            string filename = source.Get("FILENAME");
            // The output is always the 128-byte header followed directly by the stored content.
            byte[] finalStream = ByteAndStringHelpers.ExtendByteArrayWithByteArray(records, bytes);
            // Each listed character, covering those Windows forbids in file names plus the caret
            // and the listed control characters, becomes a tilde, e.g. "A/B:C" becomes "A~B~C".
            filename = filename.Replace("\\", "~");
            filename = filename.Replace("?", "~");
            filename = filename.Replace("/", "~");
            filename = filename.Replace("<", "~");
            filename = filename.Replace(">", "~");
            filename = filename.Replace("*", "~");
            filename = filename.Replace("|", "~");
            filename = filename.Replace("\"", "~");
            filename = filename.Replace(":", "~");
            filename = filename.Replace("^", "~");
            filename = filename.Replace("\0", "~");
            filename = filename.Replace("\u0001", "~");
            filename = filename.Replace("\u0002", "~");
            filename = filename.Replace("\u0003", "~");
            filename = filename.Replace("\u0004", "~");
            filename = filename.Replace("\u0005", "~");
            filename = filename.Replace("\u0006", "~");
            filename = filename.Replace("\u0007", "~");
            filename = filename.Replace("\b", "~");
            filename = filename.Replace("\t", "~");
            filename = filename.Replace("\n", "~");
            filename = filename.Replace("\v", "~");
            filename = filename.Replace("\f", "~");
            filename = filename.Replace("\r", "~");
            filename = filename.Replace("\u000e", "~");
            filename = filename.Replace("\u000f", "~");
            filename = filename.Replace("\u0010", "~");
            filename = filename.Replace("\u0011", "~");
            filename = filename.Replace("\u0012", "~");
            filename = filename.Replace("\u0013", "~");
            filename = filename.Replace("\u0017", "~");
            filename = filename.Replace("\u0018", "~");
            filename = filename.Replace("\u001b", "~");
            filename = filename.Replace("\u001c", "~");
            filename = filename.Replace("\u001f", "~");

            // File.Create replaces any file of the same name already in the folder.
            FileStream stream = File.Create(string.Format("{0}\\{1}", Web99.Properties.Settings.Default.Classic99Path, filename));
            stream.Write(finalStream, 0, finalStream.Length);
            stream.Close();
        }

        /// <summary>
        /// Program-like types give 0; any other type is read from its ninth character on, e.g.
        /// "DIS/FIX 80" gives 80, a non-numeric tail gives 0, and the type needs at least eight
        /// characters for Substring to succeed.
        /// </summary>
        public static byte GetRecordLength(string type)
        {
            int iRecordLength = 0;
            if (type == "PROGRAM" ||
                type == "BASIC" ||
                type == "UNKNOWN" ||
                type == "TIBASIC" ||
                type == "TIXBASIC")
            {
                iRecordLength = 0;
            }
            else
            {
                string recordLength = type.Substring(8);
                if (!int.TryParse(recordLength, out iRecordLength))
                {
                    iRecordLength = 0;
                }
            }
            return (byte)iRecordLength;
        }

        public static byte GetFileStatusFlags(string type)
        {
            // All eight bits start clear; program-like types set bit 0, and each DIS or INT prefix
            // sets bits 0, 1 and 7 explicitly, with bit 1 marking INT and bit 7 marking VAR. A
            // type matching none of these yields all bits clear, and the bit order in the returned
            // byte is decided by ConvertBitArrayToByte.
            BitArray bitArray = new BitArray(8);
            if (type == "PROGRAM" || type == "BASIC" || type == "UNKNOWN" || type == "TIBASIC" || type == "TIXBASIC")
            {
                bitArray[0] = true;
            }

            if (type.StartsWith("DIS/FIX"))
            {
                bitArray[0] = false;
                bitArray[1] = false;
                bitArray[7] = false;
            }

            if (type.StartsWith("DIS/VAR"))
            {
                bitArray[0] = false;
                bitArray[1] = false;
                bitArray[7] = true;
            }

            if (type.StartsWith("INT/FIX"))
            {
                bitArray[0] = false;
                bitArray[1] = true;
                bitArray[7] = false;
            }

            if (type.StartsWith("INT/VAR"))
            {
                bitArray[0] = false;
                bitArray[1] = true;
                bitArray[7] = true;
            }

            return ByteAndStringHelpers.ConvertBitArrayToByte(bitArray);
        }
    }
}
