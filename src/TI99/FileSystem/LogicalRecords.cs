/*
 * Reads the record layout of one TI file from its descriptor record and status flags at
 * construction: allocated level 2 and level 3 record counts, records per AU, record length, record
 * type and end-of-file offset. TiFileBinary uses these for its type text, size and binary.
 */
using System;
using System.Collections;
using Web99.TI99.FileSystem.GetData;


namespace Web99.TI99.FileSystem
{
    public class LogicalRecords
    {
        #region Fields
        public Int32 NumberOfLevel2Records;
        public Int32 NumberOfLevel3Records;
        public Int32 NumberOfRecordsPerAU;
        public Int32 RecordLength;
        public Types.RecordTypes RecordType;
        public Int32 EndOfFileOffset;
        #endregion

        public LogicalRecords(byte[] fileDescriptorRecord, BitArray fileStatusFlags)
        {
            NumberOfLevel2Records = GetLogicalRecordsData.GetNumberOfAllocatedLevel2Records(fileDescriptorRecord);
            NumberOfLevel3Records = GetLogicalRecordsData.GetNumberOfAllocatedLevel3Records(fileDescriptorRecord);
            NumberOfRecordsPerAU = GetLogicalRecordsData.GetLogicalRecordsNumber(fileDescriptorRecord);
            RecordLength = GetLogicalRecordsData.GetRecordSize(fileDescriptorRecord);
            RecordType = GetLogicalRecordsData.GetRecordType(fileStatusFlags);
            // RecordLength must be set first, because the end-of-file offset is computed from it.
            EndOfFileOffset = GetLogicalRecordsData.GetEndOfFileOffset(fileDescriptorRecord, RecordLength);
        }

    }
}
