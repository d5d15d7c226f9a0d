using System.Collections;
using Web99.ByteOperations;
using static Web99.TI99.FileSystem.Entities.Definitions.Types;

namespace Web99.TI99.FileSystem.GetData
{
    public static class GetLogicalRecordsData
    {
        /// <summary>
        /// Gets the type of the record.
        /// </summary>
        /// <param name="fileStatusFlags">The file status flags.</param>
        public static RecordTypes GetRecordType(BitArray fileStatusFlags)
        {
            // Bit 7 of the status flags marks variable-length records.
            if (fileStatusFlags[7]) return RecordTypes.Variable;

            return RecordTypes.Fixed;
        }

        /// <summary>
        /// Gets the logical records number.
        /// </summary>
        /// <param name="fileDescriptorRecord">The file descriptor record.</param>
        public static int GetLogicalRecordsNumber(byte[] fileDescriptorRecord)
        {
            return fileDescriptorRecord[13];
        }

        /// <summary>
        /// Gets the number of allocated level2 records.
        /// </summary>
        /// <param name="fileDescriptorRecord">The file descriptor record.</param>
        public static int GetNumberOfAllocatedLevel2Records(byte[] fileDescriptorRecord)
        {
            return ByteAndStringHelpers.ReadNumberFromWord(fileDescriptorRecord, 14);
        }

        /// <summary>
        /// Gets the number of allocated level3 records in the 'file descriptor records'.
        /// </summary>
        /// <param name="fileDescriptorRecord">The file descriptor record.</param>
        public static int GetNumberOfAllocatedLevel3Records(byte[] fileDescriptorRecord)
        {
            // This word is stored low byte first, unlike the other words in the record.
            return ByteAndStringHelpers.ReadNumberFromInversedWord(fileDescriptorRecord, 18);
        }

        /// <summary>
        /// Gets the size of the record in bytes.
        /// </summary>
        /// <param name="fileDescriptorRecord">The file descriptor record.</param>
        public static int GetRecordSize(byte[] fileDescriptorRecord)
        {
            return fileDescriptorRecord[17];
        }

        /// <summary>
        /// Gets the end of file offset.
        /// </summary>
        /// <param name="fileDescriptorRecord">The file descriptor record.</param>
        /// <param name="recordSize">The record size.</param>
        public static int GetEndOfFileOffset(byte[] fileDescriptorRecord, int recordSize)
        {
            // recordSize is not used. Byte 16 alone holds the offset.
            return fileDescriptorRecord[16];
        }
    }
}
