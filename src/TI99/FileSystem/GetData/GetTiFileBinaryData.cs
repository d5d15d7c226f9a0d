/*
 * Rebuilds a file's contents from a disk image stream and derives its kind, label and size from
 * descriptor fields. GetBinary allocates a buffer of the expected size. For each cluster entry in
 * record order it gets a byte length from GetTiFileBinaryClusterData, reads that many bytes and
 * copies them at a running position. Two status flag bits choose program or data and display or
 * internal; with the record type these pick the size formula in GetFileSize and the label in
 * GetType. Two checks bound sector counts and byte lengths by the disk size.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Web99.TI99.FileSystem.Entities.Definitions;

namespace Web99.TI99.FileSystem.GetData
{
    using static Web99.TI99.FileSystem.Entities.Definitions.Types;

    public static class GetTiFileBinaryData
    {
        /// <summary>
        /// Only the entry with the highest key counts as last, so only its length is cut by the
        /// end-of-file offset. E.g. take a program file of four sectors, end offset 100 and
        /// filesize 868, stored as two two-sector clusters. The first copy fills bytes 0 to 511 and
        /// the second puts 356 bytes at 512, ending exactly at 868.
        /// </summary>
        public static byte[] GetBinary(FileStream filestream, byte[] filedescriptorrecord, FileTypes fileType,
            int filesize, LogicalRecords logicalRecords)
        {
            var result = new byte[filesize];
            int cluster;
            int lengthOfCluster;
            byte[] clusterByteArray;
            int storageLocation = 0;

            var clusterPointers = GetTiFileBinaryClusterData.GetFileClusterPointers(filedescriptorrecord, filesize, logicalRecords.EndOfFileOffset);
            // A cluster that overruns the buffer, or any zero length, turns the whole result into
            // an empty array, never a partial one.
            try
            {
                foreach (var pointer in clusterPointers)
                {
                    cluster = pointer.Value.Key;
                    int offset = pointer.Value.Value;

                    lengthOfCluster = GetTiFileBinaryClusterData.GetLengthFromCluster(offset, fileType, logicalRecords, clusterPointers.Keys.Last() == pointer.Key);
                    
                    clusterByteArray = GetTiFileBinaryClusterData.GetClusterBinaryFromFileStream(filestream, cluster, lengthOfCluster);
                    result = GetTiFileBinaryClusterData.SaveClusterIntoBinary(clusterByteArray, result, storageLocation);
                    // Advances by the requested length, so each cluster starts right where the
                    // previous one's full length ends.
                    storageLocation += clusterByteArray.Length;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                return new byte[] {};
            }

            return result;
        }

        /// <summary>
        /// A BitArray built from one byte holds its least significant bit at index 0, so the bit
        /// with value 1 marks a program file.
        /// </summary>
        public static FileTypes GetFileType(BitArray fileStatusFlags)
        {
            if (fileStatusFlags[0])
            {
                return FileTypes.ProgramFile;
            }
            return FileTypes.DataFile;
        }

        /// <summary>
        /// Index 1 is the bit with value 2; set means internal, clear means display.
        /// </summary>
        public static DataTypes GetDataType(BitArray fileStatusFlags)
        {
            if (fileStatusFlags[1])
            {
                return DataTypes.Internal;
            }
            return DataTypes.Display;
        }

        /// <summary>
        /// Program files are tested first; data files use the fixed or variable formula, and any
        /// other record type gives 0.
        /// </summary>
        public static int GetFileSize(byte[] fileDescriptorRecord, FileTypes fileType,
            LogicalRecords logicalRecords, int sectors)
        {
            int result = 0;
            if (fileType == FileTypes.ProgramFile)
            {
                result = GetFileSizeOfProgramFile(logicalRecords);
            }
            else if (logicalRecords.RecordType == RecordTypes.Fixed)
            {
                result = GetFileSizeOfDataFileWithFixedLength(logicalRecords);
            }
            else if (logicalRecords.RecordType == RecordTypes.Variable)
            {
                result = GetFileSizeOfDataFileWithVariableLength(logicalRecords);
            }
            return result;
        }

        /// <summary>
        /// Only a display, fixed program file is labelled "PROGRAM"; a program file flagged
        /// internal or variable, like any other unmatched mix, gives "UNKNOWN". Data labels add a
        /// nonzero record length, e.g. "DIS/VAR 80".
        /// </summary>
        public static string GetType(FileTypes fileType, DataTypes dataType, LogicalRecords logicalrecords)
        {
            string type;
            if (fileType == FileTypes.ProgramFile
                && dataType == DataTypes.Display
                && logicalrecords.RecordType == RecordTypes.Fixed)
            {
                return "PROGRAM";
            }
            if (fileType == FileTypes.DataFile
                && dataType == DataTypes.Display
                && logicalrecords.RecordType == RecordTypes.Fixed)
            {
                type = "DIS/FIX";
                if (logicalrecords.RecordLength != 0)
                {
                    type += string.Format(" {0}", logicalrecords.RecordLength);
                }

                return type;
            }
            if (fileType == FileTypes.DataFile
                && dataType == DataTypes.Display
                && logicalrecords.RecordType == RecordTypes.Variable)
            {
                type = "DIS/VAR";
                if (logicalrecords.RecordLength != 0)
                {
                    type += string.Format(" {0}", logicalrecords.RecordLength);
                }

                return type;
            }
            if (fileType == FileTypes.DataFile
                && dataType == DataTypes.Internal
                && logicalrecords.RecordType == RecordTypes.Fixed)
            {
                type = "INT/FIX";
                if (logicalrecords.RecordLength != 0)
                {
                    type += string.Format(" {0}", logicalrecords.RecordLength);
                }

                return type;
            }
            if (fileType == FileTypes.DataFile
                && dataType == DataTypes.Internal
                && logicalrecords.RecordType == RecordTypes.Variable)
            {
                type = "INT/VAR";
                if (logicalrecords.RecordLength != 0)
                {
                    type += string.Format(" {0}", logicalrecords.RecordLength);
                }

                return type;
            }
            return "UNKNOWN";
        }

        /// <summary>
        /// Accepts 1 to diskSize - 1 only; e.g. 1 to 359 on a 360-sector disk.
        /// </summary>
        public static bool ValidateSectorsValue(int sectors, int diskSize)
        {
            if (sectors <= 0)
            {
                return false;
            }
            return sectors < diskSize;
        }

        /// <summary>
        /// Accepts lengths above 0 and below diskSize*256, e.g. up to 92159 bytes for 360 sectors.
        /// </summary>
        public static bool ValidateFileLengthValue(int fileLength, int diskSize)
        {
            if (fileLength <= 0)
            {
                return false;
            }
            return fileLength < (diskSize)*256;
        }

        /// <summary>
        /// Rounds NumberOfLevel3Records up to whole allocation units of 256 bytes and then
        /// reconciles that figure with the sector count and record data size; a zero per-unit count
        /// returns 0 before any division.
        /// </summary>
        private static int GetFileSizeOfDataFileWithFixedLength(LogicalRecords logicalRecords)
        {
            if (logicalRecords.NumberOfRecordsPerAu == 0)
            {
                return 0;
            }
            int clusters = logicalRecords.NumberOfLevel3Records/logicalRecords.NumberOfRecordsPerAu;
            int recordsInWholeClusters = clusters*logicalRecords.NumberOfRecordsPerAu;
            int remainder = logicalRecords.NumberOfLevel3Records - recordsInWholeClusters;
            // With a non-negative record count and a positive per-unit count the remainder is 0 to
            // NumberOfRecordsPerAu - 1, so both early returns fire only when a count is negative.
            if (remainder < 0)
            {
                return remainder;
            }
            if (remainder > logicalRecords.NumberOfRecordsPerAu)
            {
                return remainder;
            }
            // E.g. 10 records at 3 per unit give 3 whole units with remainder 1, so 4 units or
            // 1024 bytes.
            int allocatedBytes = 0;
            if (remainder > 0)
            {
                allocatedBytes = clusters*256 + 256;
            }
            if (remainder == 0)
            {
                allocatedBytes = clusters*256;
            }

            // The sector count wins when it exceeds the units derived; with 5 sectors the example
            // above gives 1280.
            if ((allocatedBytes/256) < logicalRecords.NumberOfLevel2Records)
            {
                return logicalRecords.NumberOfLevel2Records*256;
            }

            // When records exactly fill the sectors, allocatedBytes equals
            // NumberOfLevel2Records*256, so the result is the larger of that and records times
            // RecordLength; e.g. 12 records at 3 per unit over 4 sectors give 1024 with length 80
            // and 1200 with length 100.
            if (logicalRecords.NumberOfLevel3Records !=
                (logicalRecords.NumberOfLevel2Records*logicalRecords.NumberOfRecordsPerAu))
            {
                return allocatedBytes;
            }
            if (allocatedBytes == Math.Max((logicalRecords.NumberOfLevel3Records*logicalRecords.RecordLength), (logicalRecords.NumberOfLevel2Records*256)))
            {
                return allocatedBytes;
            }
            return Math.Max((logicalRecords.NumberOfLevel3Records*logicalRecords.RecordLength), (logicalRecords.NumberOfLevel2Records*256));
        }
        
        /// <summary>
        /// All sectors but the last are full and the last holds EndOfFileOffset bytes, 0 meaning
        /// 256; 4 sectors give 868 with offset 100 and 1024 with offset 0, while zero sectors give
        /// zero or less.
        /// </summary>
        private static int GetFileSizeOfProgramFile(LogicalRecords logicalRecords)
        {
            int lastClusterLength = logicalRecords.EndOfFileOffset;
            if (logicalRecords.EndOfFileOffset == 0)
            {
                lastClusterLength = 256;
            }
            return (logicalRecords.NumberOfLevel2Records - 1)*256 + lastClusterLength;
        }

        /// <summary>
        /// Unlike program files an offset of 0 is kept, so 3 sectors with offset 0 give 512.
        /// </summary>
        private static int GetFileSizeOfDataFileWithVariableLength(LogicalRecords logicalRecords)
        {
            int lastClusterLength = logicalRecords.EndOfFileOffset;
            return (logicalRecords.NumberOfLevel2Records - 1) * 256 + lastClusterLength;
        }
    }
}
