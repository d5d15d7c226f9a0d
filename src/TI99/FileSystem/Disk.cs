/*
 * Reads a disk image from an open file stream into a summary of its volume and its file entries.
 * The constructor first loads the Volume Information Block, then derives the name, size, geometry,
 * protection and allocation counts from it. Lastly it reads the index of file descriptor records,
 * and then the records themselves, from the stream. Problems found in the block are kept as flags
 * such as BadVolume, InvalidDiskName and InvalidDiskProtectionValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Web99.Diagnostics;

namespace Web99.TI99.FileSystem {

    public class Disk {

        #region - Disk Object
        public string DiskName;
        public int DiskSize;
        public int SectorsFree;
        public int SectorsUsed;
        public int FdrSectorsUsed;
        public int SectorsPerTrack;
        public bool DiskProtection;
        /// <summary>
        /// Starts true and the constructor does not change it; the disk document stores it as
        /// CORRECTVIB.
        /// </summary>
        public bool CorrectVib = true;
        public int TracksPerSide;
        public int NumberOfSides;
        public Types.DensityType Density;
        public bool BadVolume;
        public bool InvalidDiskName;
        public bool InvalidDiskProtectionValue;
        public string DiskHash;

        public List<FileDescriptorRecord> Files;

        private List<int> FileDescriptorIndexRecord;
        private byte[] VolumeInformationBlock;
        #endregion

        /// <summary>
        /// The steps depend on earlier results. DiskSize must be known before used sectors are
        /// counted, and free sectors come from the used count and the size. DiskHash and the index
        /// record must both exist before the file entries are read, since each entry receives them.
        /// </summary>
        public Disk(FileStream fileStream) {
            Assert.ArgumentNotNull(fileStream, "fileStream");

            VolumeInformationBlock = GetData.GetDiskData.GetVolumeInformationBlock(fileStream);
            BadVolume = GetData.GetDiskData.InitialCheckOfVolumeInformationBlock(VolumeInformationBlock);

            DiskName = GetData.GetDiskData.GetDiskName(VolumeInformationBlock);
            InvalidDiskName = GetData.GetDiskData.IsInvalidDiskName(DiskName);

            DiskSize = GetData.GetDiskData.GetDiskSize(VolumeInformationBlock);
            SectorsPerTrack = GetData.GetDiskData.GetSectorsPerTrack(VolumeInformationBlock);
            InvalidDiskProtectionValue = GetData.GetDiskData.IsInvalidDiskProtectionValue(VolumeInformationBlock);
            DiskProtection = GetData.GetDiskData.GetDiskProtectionStatus(VolumeInformationBlock);

            TracksPerSide = GetData.GetDiskData.GetNumberOfTracksPerSide(VolumeInformationBlock);
            NumberOfSides = GetData.GetDiskData.GetNumberOfSides(VolumeInformationBlock);
            Density = GetData.GetDiskData.GetDensity(VolumeInformationBlock);

            SectorsUsed = GetData.GetDiskData.GetNumberOfAllocatedSectorsFromAllocationBitmap(VolumeInformationBlock, DiskSize);
            SectorsFree = GetData.GetDiskData.GetFreeSectors(SectorsUsed, DiskSize);

            DiskHash = CalculateHashes.GetDiskHash(fileStream);
            FileDescriptorIndexRecord = GetData.GetDiskData.GetFileDescriptorIndexRecord(fileStream, DiskSize);
            Files = GetData.GetFileDescriptorRecordData.GetFileDescriptorRecords(fileStream, DiskName, DiskSize, DiskHash, FileDescriptorIndexRecord);
        }
    }
}
