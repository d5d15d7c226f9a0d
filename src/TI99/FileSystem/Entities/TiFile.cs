/*
 * Reads a file's name from its descriptor record and its contents through TiFileBinary, then
 * derives the file hash from the binary hash and the raw name bytes.
 */
using System.Collections;
using System.IO;
using Web99.TI99.FileSystem.Entities.Definitions;
using Web99.TI99.FileSystem.GetData;
using Web99.Diagnostics;

namespace Web99.TI99.FileSystem.Entities
{
    public class TiFile
    {
        public string FileName;
        public byte[] FileNameByteArray;
        public string TiFileHash;
        public LogicalRecords LogicalRecords;
        public TiFileBinary TiFileBinary;

        public TiFile(FileStream diskFileStream, int diskSize, byte[] fileDescriptorRecord, BitArray fileStatusFlags)
		{
            Assert.ArgumentNotNull(diskFileStream, "diskFileStream");
            Assert.ArgumentNotNull(fileDescriptorRecord, "fileDescriptorRecord");

            this.FileNameByteArray = GetTiFileData.GetFileNameByteArray(fileDescriptorRecord);
		
			this.FileName = GetTiFileData.GetFileNameString(this.FileNameByteArray);
			this.TiFileBinary = new TiFileBinary(diskFileStream, diskSize, fileDescriptorRecord, fileStatusFlags);
			
			// TiFileBinaryHash is null when FileError is set, so hashing is skipped and TiFileHash
			// stays null.
			if (!this.TiFileBinary.FileError)
                this.TiFileHash = CalculateHashes.GetTiFileHash(this.TiFileBinary.TiFileBinaryHash, this.FileNameByteArray);
		}
    }
}
