/*
 * Describes one file on a disk image. It reads the file's name from its file descriptor record and
 * builds its binary content from the disk stream. A hash of the file is then derived from the
 * binary's hash and the name.
 */
using System.IO;
using Web99.Diagnostics;

namespace Web99.TI99.FileSystem {

    public class TiFile {

        public string FileName;
        public string TiFileHash;
        public LogicalRecords LogicalRecords;
        public TiFileBinary TiFileBinary;

        public TiFile(FileStream diskFileStream, int diskSize, byte[] fileDescriptorRecord, System.Collections.BitArray fileStatusFlags) {
            Assert.ArgumentNotNull(diskFileStream, "diskFileStream");
            Assert.ArgumentNotNull(fileDescriptorRecord, "fileDescriptorRecord");

            try {
                // A name that cannot be read is ignored, leaving FileName null, and the file is
                // still built.
                FileName = GetData.GetTiFileData.GetFileName(fileDescriptorRecord);
            } catch {
            }

            TiFileBinary = new TiFileBinary(diskFileStream, diskSize, fileDescriptorRecord, fileStatusFlags);
            // When the binary reports an error, TiFileHash stays null.
            if (!TiFileBinary.FileError) {
                TiFileHash = CalculateHashes.GetTiFileHash(TiFileBinary.TiFileBinaryHash, FileName);
            }
        }
    }
}
