using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Web99.ByteOperations;
using Web99.TI99.FileSystem.Entities;

namespace Web99.TI99.FileSystem.GetData
{
    public static class GetFileDescriptorRecordData
    {
        /// <summary>
        /// Gets the file descriptor records.
        /// </summary>
        /// <param name="fileStream">The file stream.</param>
        /// <param name="diskName">Name of the disk.</param>
        /// <param name="diskNameByteArray">The disk name byte array.</param>
        /// <param name="diskSize">Size of the disk.</param>
        /// <param name="diskHash">The disk hash.</param>
        /// <param name="indexRecord">The index record.</param>
        public static List<FileDescriptorRecord> GetFileDescriptorRecords(FileStream fileStream, string diskName,
                                                                      byte[] diskNameByteArray, int diskSize,
                                                                      string diskHash, List<int> indexRecord)
        {
            var fileDescriptorRecordList = new List<FileDescriptorRecord>();

            // Records whose file reports an error are skipped, and so is a record whose sector lies
            // past the end of the stream or that cannot be read; the scan goes on with the next.
            foreach (int i in indexRecord)
            {
                try
                {
                    byte[] fileDescriptorRecord = GetFileDescriptorRecord(fileStream, i);
                    var fdr = new FileDescriptorRecord(fileStream, fileDescriptorRecord, diskName, diskNameByteArray,
                                                       diskSize, diskHash);

                    if (!fdr.TiFile.TiFileBinary.FileError)
                        fileDescriptorRecordList.Add(fdr);
                }
                catch (ArgumentOutOfRangeException)
                {
                    continue;
                }
            }

            return fileDescriptorRecordList;
        }

        private static byte[] GetFileDescriptorRecord(FileStream filestream, int record)
        {
            // Only a start beyond the stream length is rejected. A start exactly at the end passes
            // this check.
            if (record * 256 > filestream.Length)
                throw new ArgumentOutOfRangeException("record");

            return filestream.ReadMultipleByte(record * 256, 256);
        }

        /// <summary>
        /// Gets the file protection status.
        /// </summary>
        /// <param name="fileStatusFlags">The file status flags.</param>
        public static bool GetFileProtectionStatus(BitArray fileStatusFlags)
        {
            // Bit 3 of the status flags marks write protection.
            if (fileStatusFlags[3]) return true;
            return false;
        }
    }
}
