/*
 * Holds the record layout of one file, read by GetLogicalRecordsData from its file descriptor
 * record and status flags. Every field is set once in the constructor, and RecordLength is read
 * before the end-of-file offset because that calculation takes it as input.
 */
using System.Collections;
using Web99.TI99.FileSystem.GetData;

namespace Web99.TI99.FileSystem.Entities.Definitions
{
    public class LogicalRecords
    {
        /// <summary>
        /// TiFileBinary reads this same level 2 count again as its sector count.
        /// </summary>
        public int NumberOfLevel2Records;
        public int NumberOfLevel3Records;
        public int NumberOfRecordsPerAu;
        public int RecordLength;
        public Types.RecordTypes RecordType;
        public int EndOfFileOffset;

        public LogicalRecords(byte[] fileDescriptorRecord, BitArray fileStatusFlags)
        {
            this.NumberOfLevel2Records = GetLogicalRecordsData.GetNumberOfAllocatedLevel2Records(fileDescriptorRecord);
            this.NumberOfLevel3Records = GetLogicalRecordsData.GetNumberOfAllocatedLevel3Records(fileDescriptorRecord);
            this.NumberOfRecordsPerAu = GetLogicalRecordsData.GetLogicalRecordsNumber(fileDescriptorRecord);
            this.RecordLength = GetLogicalRecordsData.GetRecordSize(fileDescriptorRecord);
            this.RecordType = GetLogicalRecordsData.GetRecordType(fileStatusFlags);
            this.EndOfFileOffset = GetLogicalRecordsData.GetEndOfFileOffset(
                fileDescriptorRecord,
                this.RecordLength);
        }
    }
}
