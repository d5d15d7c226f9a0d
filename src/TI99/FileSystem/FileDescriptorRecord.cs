using System.Collections;
using System.IO;
using Web99.Diagnostics;
using Web99.TI99.FileSystem.GetData;


namespace Web99.TI99.FileSystem
{
    /// <summary>
    /// Have a look at the Lucene.NET API Documentation to understand what a Document is.
    /// This Document holds information about the use of a TiFile on a given Disk
    /// </summary>
    public class FileDescriptorRecord
    {
        #region Fields
        /// <summary>May be useful for other metadata in the future..</summary>
        public string DiskName;
        public int DiskSize;
        public string DiskHash;

        public TiFile TiFile;

        public bool FileProtection;

        public string DiskFileRecordHash;
        #endregion

        /// <summary>
        /// Ties a TI file to the disk it was found on; the record hash joins the file hash and the
        /// disk hash.
        /// </summary>
        public FileDescriptorRecord(
            FileStream filestream,
            byte[] fileDescriptorRecord,
            string diskName,
            int diskSize,
            string diskHash)
        {
            this.DiskName = diskName;
            this.DiskSize = diskSize;
            this.DiskHash = diskHash;

            BitArray fileStatusFlags = GetTiFileData.GetFileStatusFlags(fileDescriptorRecord);
            FileProtection = GetFileDescriptorRecordData.GetFileProtectionStatus(fileStatusFlags);

            this.TiFile = new TiFile(filestream, this.DiskSize, fileDescriptorRecord, fileStatusFlags);

            // Files with an error get no record hash, so DiskFileRecordHash stays null.
            if (!TiFile.TiFileBinary.FileError)
            {
                DiskFileRecordHash = CalculateHashes.GetDiskFileRecordHash(TiFile.TiFileHash, this.DiskHash);
            }
        }
    }
}
