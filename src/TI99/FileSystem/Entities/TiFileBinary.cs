/*
 * Reads and classifies a file's contents from a disk image. The constructor decodes the file type,
 * data type and record layout, then runs checks that set FileError. These fire for a program file
 * with a nonzero record length, for a sector count or file size out of range for the disk, or for
 * an empty binary. Only while no error is set does it read the binary, look for BASIC source in
 * program files, extract text from DIS/VAR data, and hash the binary.
 */
using System;
using System.Collections;
using System.IO;
using Web99.TI99.FileSystem.Entities.Definitions;
using Web99.TI99.FileSystem.GetData;
using Web99.TI99.FileTypes;
using Web99.Diagnostics;
using Web99.TI99.FileSystem.Exceptions;

namespace Web99.TI99.FileSystem.Entities
{
    public class TiFileBinary
    {
        public byte[] Binary;
        public Types.FileTypes FileType;
        public Types.DataTypes DataType;
        public LogicalRecords LogicalRecords;
        public string Type;
        public int Sectors;
        public string SourceText;
        public string TiFileBinaryHash;
        public int FileSize;
        public bool FileError;

        public TiFileBinary(FileStream diskFileStream, int diskSize, byte[] fileDescriptorRecord, BitArray fileStatusFlags)
        {
            Assert.ArgumentNotNull(diskFileStream, "diskFileStream");
            Assert.ArgumentNotNull(fileDescriptorRecord, "fileDescriptorRecord");
            Assert.ArgumentNotNull(fileStatusFlags, "fileStatusFlags");

            this.FileType = GetTiFileBinaryData.GetFileType(fileStatusFlags);
            this.DataType = GetTiFileBinaryData.GetDataType(fileStatusFlags);
            this.LogicalRecords = new LogicalRecords(fileDescriptorRecord, fileStatusFlags);

            // A program file with a nonzero record length is treated as an error.
            if (this.FileType == Types.FileTypes.ProgramFile && this.LogicalRecords.RecordLength != 0)
            {
                this.FileError = true;
            }

            this.Sectors = GetLogicalRecordsData.GetNumberOfAllocatedLevel2Records(fileDescriptorRecord);

            if (!GetTiFileBinaryData.ValidateSectorsValue(this.Sectors, diskSize))
                this.FileError = true;
            
            this.Type = GetTiFileBinaryData.GetType(this.FileType, this.DataType, this.LogicalRecords);
            
            // When an error is already set, FileSize stays 0, and the length check below still
            // runs on that 0.
            if (!this.FileError)
                this.FileSize = GetTiFileBinaryData.GetFileSize(fileDescriptorRecord, this.FileType, this.LogicalRecords, this.Sectors);
            
            if (!GetTiFileBinaryData.ValidateFileLengthValue(this.FileSize, diskSize))
                this.FileError = true;

            if (!this.FileError)
            {
                this.Binary = GetTiFileBinaryData.GetBinary(diskFileStream, fileDescriptorRecord, this.FileType, this.FileSize, this.LogicalRecords);

                if (this.Binary.Length == 0)
                    this.FileError = true;
            }

            if (!this.FileError)
            {
                if (this.FileType == Types.FileTypes.ProgramFile)
                {				
                    // GetFileType may return null; SourceText then stays null and the type checks
                    // below are skipped.
                    var tibasic = IdentifySmartFileType.GetFileType(this.Binary);

                    if (tibasic != null)
                    {
                        this.SourceText = tibasic.SourceCode;
                    }

                    // Type is replaced only when source text was found; otherwise the value from
                    // GetType is kept.
                    if (!String.IsNullOrEmpty(this.SourceText))
                    {
                        if (tibasic.Type == "Base")
                            this.Type = "BASIC";

                        if (tibasic.Type == "TiBasic")
                            this.Type = "TIBASIC";

                        if (tibasic.Type == "TiExtendedBasic")
                            this.Type = "TIXBASIC";
                    }
                }
                
                // This runs for any file whose Type string begins with DIS/VAR, whatever its file
                // type.
                if (this.Type.StartsWith("DIS/VAR"))
                    this.SourceText = GetDataRecordsDisplayableWithVariableLength.GetDataRecords(this.Binary);

                this.TiFileBinaryHash = CalculateHashes.GetTiFileBinaryHash(this.Binary);
            }
        }
    }
}
