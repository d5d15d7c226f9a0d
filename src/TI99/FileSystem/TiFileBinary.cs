using System;
using System.Collections;
using System.IO;
using Web99.Diagnostics;
using Web99.TI99.FileSystem.GetData;

namespace Web99.TI99.FileSystem
{
    public class TiFileBinary
    {
        #region Fields
        public byte[] Binary;
        private BitArray FileStatusFlags;
        public Types.FileTypes FileType;
        public Types.DataTypes DataType;
        public LogicalRecords LogicalRecords;
        public String Type;
        public int Sectors;
        public string SourceText;
        public string TiFileBinaryHash;
        public int FileSize;
        public bool FileError;

        #endregion

        /// <summary>
        /// Decodes one file from the disk stream; any failed check sets FileError, and later steps
        /// that read data are then skipped.
        /// </summary>
        public TiFileBinary(FileStream diskFileStream, int diskSize, byte[] fileDescriptorRecord, BitArray fileStatusFlags)
        {
            Assert.ArgumentNotNull(diskFileStream, "diskFileStream");
            Assert.ArgumentNotNull(fileDescriptorRecord, "fileDescriptorRecord");
            Assert.ArgumentNotNull(fileStatusFlags, "fileStatusFlags");

            this.FileStatusFlags = fileStatusFlags;
            this.FileType = GetTiFileBinaryData.GetFileType(this.FileStatusFlags);
            this.DataType = GetTiFileBinaryData.GetDataType(this.FileStatusFlags);

            // Handle Logical Record Information
            LogicalRecords = new LogicalRecords(fileDescriptorRecord, this.FileStatusFlags);

            // BDOS allows storing Program Blobs with a lenght, while anyone would define the
            // program filetype as reocord length 0, BDOS allows otherwise. So we just need
            // this file separately.
            if (this.FileType == Types.FileTypes.ProgramFile && this.LogicalRecords.RecordLength != 0)
            {
                FileError = true;
            }

            // Sectors
            Sectors = GetLogicalRecordsData.GetNumberOfAllocatedLevel2Records(fileDescriptorRecord);
            if (!GetTiFileBinaryData.ValidateSectorsValue(Sectors, diskSize))
            {
                FileError = true;
            }

            // We always need a title, indpendent of file contents
            Type = GetTiFileBinaryData.GetType(this.FileType, this.DataType, LogicalRecords);

            // Calculate Full File Length
            if (!FileError)
            {
                FileSize = GetTiFileBinaryData.GetFileSize(fileDescriptorRecord, FileType, LogicalRecords, Sectors);
            }

            // File Length may be corrupted
            if (!GetTiFileBinaryData.ValidateFileLengthValue(FileSize, diskSize))
            {
                FileError = true;
            }

            if (!FileError)
            {
                // And lets get the actual binary data...
                Binary = GetTiFileBinaryData.GetBinary(diskFileStream, fileDescriptorRecord, this.FileType, FileSize, LogicalRecords);

                // A zero length indicates file corruption. DiskSize is larger than combined file lengths in that case!
                if (Binary.Length == 0)
                {
                    FileError = true;
                }
            }

            // Give Text Output a shot
            if (!FileError)
            {
                // Parse Program files
                if (this.FileType == Types.FileTypes.ProgramFile)
                {
                    // When parsing yields no text, Type keeps its computed value.
                    SourceText = GetData.BasicParsing.ParseBasic(Binary);
                    if (!string.IsNullOrEmpty(SourceText))
                    {
                        this.Type = "BASIC";
                    }
                }
                // Get Display Records - Type
                if (Type == "DIS/VAR 80")
                {
                    SourceText = GetDataRecordsDisplayableWithVariableLength.GetDataRecords(Binary);
                }

                // A hash is made only for files without errors; a file with an error has a null
                // TiFileBinaryHash.
                TiFileBinaryHash = CalculateHashes.GetTiFileBinaryHash(Binary);
            }
        }
    }
}
