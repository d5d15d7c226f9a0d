/*
 * Represents one file entry on a disk. It copies the disk's identity, reads the protection flag
 * from the status flags, and builds the TiFile from the same stream and descriptor bytes.
 */
using System.IO;

namespace Web99.TI99.FileSystem.Entities
{
    using Web99.ByteOperations;
    using Web99.TI99.FileSystem.Exceptions;
    using Web99.TI99.FileSystem.GetData;

    public class FileDescriptorRecord
    {
        public string DiskName;
        public byte[] DiskNameByteArray;
        public int DiskSize;
        public string DiskHash;
        public TiFile TiFile;
        public bool FileProtection;
        public string DiskFileRecordHash;

        public FileDescriptorRecord(
            FileStream filestream,
            byte[] fileDescriptorRecord,
            string diskName,
            byte[] diskNameByteArray,
            int diskSize,
            string diskHash)
        {
            this.DiskName = diskName;
            this.DiskNameByteArray = diskNameByteArray;
            this.DiskSize = diskSize;
            this.DiskHash = diskHash;
            // The flags are decoded once here and handed on to TiFile.
            var fileStatusFlags = GetTiFileData.GetFileStatusFlags(fileDescriptorRecord);
            this.FileProtection = GetFileDescriptorRecordData.GetFileProtectionStatus(fileStatusFlags);

            this.TiFile = new TiFile(filestream, this.DiskSize, fileDescriptorRecord, fileStatusFlags);

            // TiFileHash is set only when the binary had no error, so in that case the record hash
            // is skipped and DiskFileRecordHash stays null.
            if (!this.TiFile.TiFileBinary.FileError)
            {
                this.DiskFileRecordHash = CalculateHashes.GetDiskFileRecordHash(this.TiFile.TiFileHash, this.DiskHash);
            }
        }
    }
}
