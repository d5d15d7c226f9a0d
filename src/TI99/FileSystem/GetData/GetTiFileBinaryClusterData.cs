/*
 * Turns the three-byte cluster entries of a 256-byte file descriptor record into sector reads that
 * rebuild a file's bytes. GetFileClusterPointers decodes each entry into a starting allocation
 * unit and a per-cluster offset until it meets an entry whose unit is 0. GetLengthFromCluster
 * turns that offset into a byte count by file and record type, and GetClusterBinaryFromFileStream
 * reads that many bytes from sector unit*256. SaveClusterIntoBinary then copies the bytes into the
 * output at a running position. Bad lengths or positions raise ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Web99.TI99.FileSystem.Entities.Definitions;

namespace Web99.TI99.FileSystem.GetData
{
    using static Web99.TI99.FileSystem.Entities.Definitions.Types;

    public static class GetTiFileBinaryClusterData
    {
        /// <summary>
        /// Keys are entry indexes, so iterating the result follows record order; each value pairs
        /// the first allocation unit with the offset from GetOffsetFromCluster.
        /// </summary>
        public static SortedDictionary<int, KeyValuePair<int, int>> GetFileClusterPointers(byte[] filedescriptorrecord,
            int filesize, int endOfFileOffset)
        {
            var result = new SortedDictionary<int, KeyValuePair<int, int>>();
            // The record holds at most 76 three-byte entries, from byte 28 up to byte 255, the end
            // of the 256-byte record.
            for (int cluster = 0; cluster < 76; cluster++)
            {
                int allocationUnit = GetFirstAllocationUnitFromCluster(filedescriptorrecord, cluster);
                int offset = GetOffsetFromCluster(filedescriptorrecord, cluster);
                // A zero allocation unit ends the list, so entries after it are never read even if
                // they are nonzero, and a record whose first entry is zero gives an empty
                // dictionary.
                if (allocationUnit == 0)
                {
                    break;
                }
                result.Add(cluster, new KeyValuePair<int, int>(allocationUnit, offset));
            }

            return result;
        }

        /// <summary>
        /// The address counts 256-byte sectors and the length may span several consecutive ones;
        /// e.g. address 34 with length 868 reads bytes 8704 to 9571. Bytes the stream cannot supply
        /// stay zero.
        /// </summary>
        public static byte[] GetClusterBinaryFromFileStream(FileStream filestream, int clusterAddress, int clusterLength)
        {
            // A zero length produced by GetLengthFromCluster also ends up here, so it makes the
            // whole read fail.
            if (clusterLength <= 0)
            {
                throw new ArgumentOutOfRangeException("clusterLength");
            }
            var result = new byte[clusterLength];
            filestream.Position = clusterAddress * 256;
            filestream.Read(result, 0, clusterLength);
            return result;
        }

        /// <summary>
        /// Writes into binary in place and returns that same array; e.g. in a 1024-byte binary a
        /// 256-byte cluster at position 768 fits, while a 512-byte one there throws.
        /// </summary>
        public static byte[] SaveClusterIntoBinary(byte[] clusterByteArray, byte[] binary, int binaryStoragePosition)
        {
            if (binary.Length < binaryStoragePosition)
            {
                throw new ArgumentOutOfRangeException("binaryStoragePosition");
            }
            if (binaryStoragePosition + clusterByteArray.Length > binary.Length)
            {
                throw new ArgumentOutOfRangeException("clusterByteArray");
            }

            // With a non-negative position the check above makes Math.Min equal the cluster
            // length.
            Buffer.BlockCopy(clusterByteArray, 0, binary, binaryStoragePosition,
                Math.Min(binary.Length, clusterByteArray.Length));

            return binary;
        }

        /// <summary>
        /// Takes the low 12 bits of the entry: the first byte plus the low nibble of the second
        /// times 256; e.g. bytes 0x34 0x52 give 2*256 + 52 = 564.
        /// </summary>
        public static int GetFirstAllocationUnitFromCluster(byte[] filedescriptorrecord, int cluster)
        {
            int start = cluster*3 + 28;
            int byte1 = filedescriptorrecord[start];
            int byte2 = filedescriptorrecord[start + 1];

            return (byte2 & 15)*256 + byte1;
        }

        /// <summary>
        /// CalculateOffset gives a running total, and subtracting the previous total turns it into
        /// this cluster's sector count minus one; entry 0 uses -1 so it keeps its own value. E.g.
        /// totals 3 then 7 give 3 and 3, four sectors each.
        /// </summary>
        public static int GetOffsetFromCluster(byte[] filedescriptorrecord, int cluster)
        {
            int clusterOffset = CalculateOffset(filedescriptorrecord, cluster);
            int previousClusterOffset = -1;
            if (cluster != 0)
            {
                previousClusterOffset = CalculateOffset(filedescriptorrecord, cluster - 1);
            }
            return clusterOffset - previousClusterOffset - 1;
        }

        /// <summary>
        /// Takes the high 12 bits of the entry: the third byte times 16 plus the high nibble of the
        /// second; e.g. 0x52 0x01 give 16 + 5 = 21.
        /// </summary>
        public static int CalculateOffset(byte[] filedescriptorrecord, int cluster)
        {
            int start = cluster*3 + 28;
            int byte2 = filedescriptorrecord[start + 1];
            int byte3 = filedescriptorrecord[start + 2];

            return byte3*16 + (byte2 & 240)/16;
        }

        /// <summary>
        /// Program files are matched before record type, so their record type is ignored; a data
        /// file with neither fixed nor variable records gets 0.
        /// </summary>
        public static int GetLengthFromCluster(int clusterOffset, FileTypes fileType, LogicalRecords logicalRecords,
            bool lastCluster)
        {
            int result = 0;
            if (fileType == FileTypes.ProgramFile)
            {
                result = GetLengthFromClusterForProgramFile(clusterOffset, logicalRecords, lastCluster);
            }
            else if (logicalRecords.RecordType == RecordTypes.Variable)
            {
                result = GetLengthFromClusterForDataFileWithVariableLength(clusterOffset, logicalRecords, lastCluster);
            }
            else if (logicalRecords.RecordType == RecordTypes.Fixed)
            {
                result = GetLengthFromClusterForDataFileWithFixedLength(clusterOffset, logicalRecords);
            }
            return result;
        }

        /// <summary>
        /// A cluster spans offset + 1 sectors; on the last one the final sector holds
        /// EndOfFileOffset bytes, 0 meaning 256. E.g. offset 3 with end offset 100 gives 868; with
        /// only 4 sectors in the file, offset 5 is capped to the same 868.
        /// </summary>
        private static int GetLengthFromClusterForProgramFile(int clusterOffset, LogicalRecords logicalRecords,
            bool lastCluster)
        {
            int lastClusterLength = 256;
            if (lastCluster)
            {
                lastClusterLength = logicalRecords.EndOfFileOffset;
                if (logicalRecords.EndOfFileOffset == 0)
                {
                    lastClusterLength = 256;
                }
            }
            if (clusterOffset + 1 > logicalRecords.NumberOfLevel2Records)
            {
                return (logicalRecords.NumberOfLevel2Records - 1)* 256 + lastClusterLength;
            }

            return clusterOffset*256 + lastClusterLength;
        }

        /// <summary>
        /// An end offset of 0 is kept here, so a last cluster with offset 2 yields 512 and one with
        /// offset 0 yields 0.
        /// </summary>
        private static int GetLengthFromClusterForDataFileWithVariableLength(int clusterOffset,
            LogicalRecords logicalRecords, bool lastCluster)
        {
            int lastClusterLength = 256;
            if (lastCluster)
            {
                lastClusterLength = logicalRecords.EndOfFileOffset;
            }
            if (clusterOffset + 1 > logicalRecords.NumberOfLevel2Records)
            {
                return (logicalRecords.NumberOfLevel2Records - 1) * 256 + lastClusterLength;
            }
            return clusterOffset * 256 + lastClusterLength;
        }

        /// <summary>
        /// No end-of-file trimming: offset 2 gives 768, and past the sector count the cap returns
        /// every sector, e.g. 1024 for 4 sectors.
        /// </summary>
        private static int GetLengthFromClusterForDataFileWithFixedLength(int clusterOffset,
            LogicalRecords logicalRecords)
        {
            int lastClusterLength = 256;
            if (clusterOffset + 1 > logicalRecords.NumberOfLevel2Records)
            {
                return logicalRecords.NumberOfLevel2Records*lastClusterLength;
            }
            return clusterOffset*256 + lastClusterLength;
        }
    }
}
