/*
 * Computes MD5 digests and returns them as upper-case hex strings without dashes. One digest
 * covers a whole disk image and one covers a file's binary. The other two hash earlier hex
 * digests, turned back into bytes, together with a file name or a disk hash. The binary hash feeds
 * the file hash, and the file hash with the disk hash feeds the record hash, so each depends on
 * the one before it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Lucene.Net.Index;
using Web99.ByteOperations;
using Web99.Diagnostics;

namespace Web99.TI99.FileSystem
{
    public static class CalculateHashes
    {
        public static string GetDiskHash(FileStream fileStream)
        {
            Assert.ArgumentNotNull(fileStream, "filestream");

            // Rewinds the stream so the digest covers the whole image wherever earlier reads left
            // it; ComputeHash then reads to the end.
            fileStream.Position = 0;

            var md5 = MD5.Create();
            var md5Hash = md5.ComputeHash(fileStream);
            return BitConverter.ToString(md5Hash).Replace("-", String.Empty);
        }

        public static string GetDiskFileRecordHash(string tiFileHash, string diskHash)
        {
            var md5 = MD5.Create();
            var tiFileBytes = tiFileHash.GetByteArrayFromHash();
            var diskBytes = diskHash.GetByteArrayFromHash();
            // The buffer is 26 bytes plus the disk digest length, and only the two digests are
            // copied in, so the remaining bytes stay zero and are hashed with them.
            var fileAndDiskHashBytes = new byte[16 + 10 + diskBytes.Length];
            Buffer.BlockCopy(tiFileBytes, 0, fileAndDiskHashBytes, 0, tiFileBytes.Length);
            Buffer.BlockCopy(diskBytes, 0, fileAndDiskHashBytes, tiFileBytes.Length, diskBytes.Length);
            return BitConverter.ToString(md5.ComputeHash(fileAndDiskHashBytes)).Replace("-", String.Empty);
        }

        public static string GetTiFileHash(string tiFileBinaryHash, byte[] fileNameByteArray)
        {
            var md5 = MD5.Create();
            var tiFileHashByteArray = tiFileBinaryHash.GetByteArrayFromHash();

            // Sixteen digest bytes plus ten for the name: a shorter name leaves zero bytes that
            // are hashed too, and a name over ten bytes makes BlockCopy throw.
            var binaryHashAndFileNameBytes = new byte[26];
            Buffer.BlockCopy(tiFileHashByteArray, 0, binaryHashAndFileNameBytes, 0, 16);
            Buffer.BlockCopy(fileNameByteArray, 0, binaryHashAndFileNameBytes, 16, fileNameByteArray.Length);

            return BitConverter.ToString(md5.ComputeHash(binaryHashAndFileNameBytes)).Replace("-", String.Empty);
        }

        public static string GetTiFileBinaryHash(byte[] binary)
        {
            var md5 = MD5.Create();
            var md5Hash = md5.ComputeHash(binary);

            return BitConverter.ToString(md5Hash).Replace("-", String.Empty);
        }
    }
}
