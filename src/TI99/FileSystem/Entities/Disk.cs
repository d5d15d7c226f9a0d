/*
 * Parses a disk image stream into its volume properties and the list of files stored on it. The
 * constructor reads the volume information block and stops at once if the initial check marks it
 * bad. Otherwise it fills the name, size, geometry, protection and density from that block. The
 * allocation bitmap gives the used and free sector counts. The hash of the whole image and the
 * file descriptor index are then passed to GetFileDescriptorRecords, which builds the file list
 * from the same stream.
 */
using System.Collections.Generic;
using System.IO;
using Web99.ByteOperations;
using Web99.Diagnostics;
using Web99.TI99.FileSystem.Exceptions;
using Web99.TI99.FileSystem.GetData;

namespace Web99.TI99.FileSystem.Entities
{
    public class Disk
    {
        public string DiskName;
        public byte[] DiskNameByteArray;
        public int DiskSize;
        public int SectorsFree;
        public int SectorsUsed;
        public int FdrSectorsUsed;
        public int SectorsPerTrack;
        public bool DiskProtection;
        public bool CorrectVib;
        public int TracksPerSide;
        public int NumberOfSides;
        public Definitions.Types.DensityType Density;
        public bool BadVolume;
        public bool InvalidDiskName;
        public bool InvalidDiskProtectionValue;
        public string DiskHash;
        public List<FileDescriptorRecord> Files;
        
        public Disk(FileStream fileStream)
        {
            Assert.ArgumentNotNull(fileStream, "fileStream");

            // CorrectVib is set to true here, and nothing below changes it.
            this.CorrectVib = true;
            var volumeInformationBlock = GetDiskData.GetVolumeInformationBlock(fileStream);
            this.BadVolume = GetDiskData.InitialCheckOfVolumeInformationBlock(volumeInformationBlock);
			
            // On a bad volume every other field keeps its default value, so Files stays null.
            if (this.BadVolume)
            {
                return;
            }

            this.DiskNameByteArray = GetDiskData.GetDiskNameByteArray(volumeInformationBlock);
            this.DiskName = GetDiskData.GetDiskName(this.DiskNameByteArray);
            this.InvalidDiskName = GetDiskData.IsInvalidDiskName(this.DiskName);
            this.DiskSize = GetDiskData.GetDiskSize(volumeInformationBlock);
            this.SectorsPerTrack = GetDiskData.GetSectorsPerTrack(volumeInformationBlock);
            this.InvalidDiskProtectionValue = GetDiskData.IsInvalidDiskProtectionValue(volumeInformationBlock);
            this.DiskProtection = GetDiskData.GetDiskProtectionStatus(volumeInformationBlock);
            this.TracksPerSide = GetDiskData.GetNumberOfTracksPerSide(volumeInformationBlock);
            this.NumberOfSides = GetDiskData.GetNumberOfSides(volumeInformationBlock);
            this.Density = GetDiskData.GetDensity(volumeInformationBlock);

            // The disk size is passed along with the block to bound the bitmap count, and
            // SectorsFree is derived from the result.
            this.SectorsUsed = GetDiskData.GetNumberOfAllocatedSectorsFromAllocationBitmap(
                volumeInformationBlock, this.DiskSize);
            this.SectorsFree = GetDiskData.GetFreeSectors(this.SectorsUsed, this.DiskSize);
            // GetDiskHash resets Position to 0 and reads to the end, so the stream is left at the
            // end of the image when the index is read.
            this.DiskHash = CalculateHashes.GetDiskHash(fileStream);
            var fdr = GetDiskData.GetFileDescriptorIndexRecord(fileStream, this.DiskSize);
            this.Files = GetFileDescriptorRecordData.GetFileDescriptorRecords(
                fileStream, this.DiskName, this.DiskNameByteArray, this.DiskSize, this.DiskHash, fdr);
        }
    }
}
