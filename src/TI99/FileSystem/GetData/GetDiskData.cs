using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Web99.ByteOperations;
using Web99.Diagnostics;
using static Web99.TI99.FileSystem.Entities.Definitions.Types;

namespace Web99.TI99.FileSystem.GetData
{
    public static class GetDiskData
    {
        /// <summary>
        /// The volume information block is the first 256-byte sector of the image.
        /// </summary>
        public static byte[] GetVolumeInformationBlock(FileStream fileStream)
        {
            return fileStream.ReadMultipleByte(0, 256);
        }

        /// <summary>
        /// Runs a check for the 'DSK' header of the VIB
        /// </summary>
        /// <param name="volumeInformationBlock"></param>
        /// <returns>True if the 'DSK' header is missing.</returns>
        public static bool InitialCheckOfVolumeInformationBlock(byte[] volumeInformationBlock)
        {
            // Bytes 13 to 15 hold "DSK". Note that a return value of true means the header is
            // missing.
            if (volumeInformationBlock[13] != 68) return true; //The char "D"
            if (volumeInformationBlock[14] != 83) return true; //The char "S"
            if (volumeInformationBlock[15] != 75) return true; //The char "K"
            return false;
        }

        /// <summary>
        /// Get the disk name.
        /// </summary>
        /// <param name="diskNameByteArray">Disk name byte array.</param>
        /// <returns>The disk name.</returns>
        public static string GetDiskName(byte[] diskNameByteArray)
        {
            string diskName = "";
            foreach (byte b in diskNameByteArray)
            {
                // Unprintable and space bytes become spaces, so the result always keeps the input
                // length.
                if (b > 126 || b < 33)
                {
                    diskName += " ";
                }
                else
                {
                    diskName += (char)b;
                }
            }
            return diskName;
        }

        /// <summary>
        /// Gets the name of the disk in a byte array.
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        public static byte[] GetDiskNameByteArray(byte[] volumeInformationBlock)
        {
            if (volumeInformationBlock == null)
                throw new ArgumentNullException();
            if (volumeInformationBlock.Length != 256)
                throw new ArgumentOutOfRangeException();

            var diskNameLength = GetDiskNameLength(volumeInformationBlock);
            var diskNameByteArray = new byte[diskNameLength];
            Buffer.BlockCopy(volumeInformationBlock, 0, diskNameByteArray, 0, diskNameLength);
            return diskNameByteArray;
        }

        /// <summary>
        /// Gets the length of the disk name.
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        public static int GetDiskNameLength(byte[] volumeInformationBlock)
        {
            if (volumeInformationBlock == null)
                throw new ArgumentNullException();
            if (volumeInformationBlock.Length != 256)
                throw new ArgumentOutOfRangeException();

            // The name field is bytes 0 to 9. The loop ends at the first space after index 0, so
            // the name is cut there. A leading space at index 0 is ignored, and with no space the
            // full 10 bytes are used.
            int output = 10;

            for (int i = 9; i > 0; i--)
            {
                if (volumeInformationBlock[i] == 32)
                    output = i;
            }

            return output;
        }

        /// <summary>
        /// Gets the disk size.
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        public static int GetDiskSize(byte[] volumeInformationBlock)
        {
            // Bytes 10 and 11 are a big-endian sector count.
            int output = volumeInformationBlock[10];

            output *= 256;

            output += volumeInformationBlock[11];

            return output;
        }

        /// <summary>
        /// Gets the sectors per track.
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        /// <returns>Sectors per track: common values are 9, 16 or 18</returns>
        public static int GetSectorsPerTrack(byte[] volumeInformationBlock)
        {
            return volumeInformationBlock[12];
        }

        /// <summary>
        /// Gets the disk protection status.
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        /// <returns>'True' if Protected</returns>
        public static bool GetDiskProtectionStatus(byte[] volumeInformationBlock)
        {
            var inByte = volumeInformationBlock[16];
            if (inByte == 80) return true; // The Char 'P'
            return false;
        }

        /// <summary>
        /// Gets the number of tracks per side.
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        /// <returns>Nummber of tracks per side: Common 40 (= SSSD, SSDD, DS8) Rarer 80 (DSQD)</returns>
        public static int GetNumberOfTracksPerSide(byte[] volumeInformationBlock)
        {
            return volumeInformationBlock[17];
        }

        /// <summary>
        /// Gets the number of sides.
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        /// <returns>Number of sides: SS = 1, DS = 2</returns>
        public static int GetNumberOfSides(byte[] volumeInformationBlock)
        {
            return volumeInformationBlock[18];
        }

        /// <summary>
        /// Gets the density.
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        /// <returns>Density: S = Single, D = Double, Q = Quad</returns>
        public static DensityType GetDensity(byte[] volumeInformationBlock)
        {
            return (DensityType)volumeInformationBlock[19];
        }

        /// <summary>
        /// Determines whether [is invalid disk name] [the specified disk name].
        /// </summary>
        /// <param name="diskName">Name of the disk.</param>
        /// <returns>
        /// 	<c>true</c> if [is invalid disk name] [the specified disk name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsInvalidDiskName(string diskName)
        {
            Assert.ArgumentNotNull(diskName, "diskname");

            if (diskName.IndexOf(' ') != -1 |
                diskName.IndexOf('.') != -1 |
                diskName.IndexOf('\0') != -1)
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether [is invalid disk protection value] [the specified volume information block].
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        /// <returns>
        /// 	<c>true</c> if [is invalid disk protection value] [the specified volume information block]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsInvalidDiskProtectionValue(byte[] volumeInformationBlock)
        {
            byte b = volumeInformationBlock[16];
            // Only 'P' (protected) and ' ' (unprotected) are accepted.
            if (b != 80 & b != 32) return true;

            return false;
        }

        /// <summary>
        /// Gets the number of allocated sectors from 
        /// the allocation bitmap.
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        /// <param name="diskSize">Size of the disk.</param>
        /// <returns>Number of sectors in use.</returns>
        public static int GetNumberOfAllocatedSectorsFromAllocationBitmap(byte[] volumeInformationBlock, int diskSize)
        {
            int used = 0;
            foreach (bool map in new BitArray(GetByteArrayOfAllocationBitmap(volumeInformationBlock, diskSize)))
                if (map)
                    used++;
            return used;
        }

        /// <summary>
        /// The result goes negative if the bitmap marks more sectors than diskSize.
        /// </summary>
        public static int GetFreeSectors(int sectorsUsed, int diskSize)
        {
            return diskSize - sectorsUsed;
        }

        /// <summary>
        /// Gets the byte array of allocation bitmap.
        /// </summary>
        /// <param name="volumeInformationBlock">Volume information block.</param>
        /// <param name="diskSize">Size of the disk.</param>
        /// <returns>Byte array of allocation bitmap.</returns>
        private static byte[] GetByteArrayOfAllocationBitmap(byte[] volumeInformationBlock, int diskSize)
        {
            Assert.ArgumentNotNull(diskSize, "disksize");

            // The bitmap starts at byte 38 with one bit per sector. A disk whose size is a
            // multiple of 8 and at most 1600 sectors uses size / 8 bytes, for example 360 / 8 =
            // 45. Any other size reads the full 200 bytes, which is 1600 bits.
            int count = 200;
            if ((diskSize % 8) == 0 & diskSize <= 1600)
                count = (diskSize / 8);

            var output = new byte[count];

            Array.Copy(volumeInformationBlock, 38, output, 0, count);
            return output;
        }

        /// <summary>
        /// Gets the array of file descriptor record offsets.
        /// </summary>
        /// <param name="fileStream">The file stream.</param>
        /// <param name="diskSize">Disk size.</param>
        /// <returns>List of FDR offsets.</returns>
        public static List<int> GetFileDescriptorIndexRecord(FileStream fileStream, int diskSize)
        {
            var indexRecordList = new List<int>();
            // Sector 1 holds the big-endian sector numbers of the file descriptor records.
            byte[] indexRecord = fileStream.ReadMultipleByte(256, 256);

            for (int i = 0; i < 255; i += 2)
            {
                int j = (indexRecord[i] * 256) + indexRecord[i + 1];
                // The list ends at the first zero entry or at a sector beyond the last one of the
                // disk. A full sector yields at most 128 entries.
                if (j >= diskSize | j == 0)
                    break;
                indexRecordList.Add(j);
            }

            return indexRecordList;
        }
    }
}
