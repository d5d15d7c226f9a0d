/*
 * Extracts the name and status flags from a 256-byte file descriptor record. The name sits in
 * bytes 0 to 9, padded with spaces, and the flags sit in byte 12. GetFileNameLength cuts the name
 * at its first space, GetFileNameByteArray copies that many bytes out and GetFileNameString turns
 * them into text. Records that are null or not exactly 256 bytes throw.
 */
using System;
using System.Collections;
using Web99.TI99.FileSystem.Entities.Definitions;

namespace Web99.TI99.FileSystem.GetData
{
    public static class GetTiFileData
    {
        public static byte[] GetFileNameByteArray(byte[] fileDescriptorRecord)
        {
            if (fileDescriptorRecord == null)
            {
                throw new ArgumentNullException();
            }
            if (fileDescriptorRecord.Length != 256)
            {
                throw new ArgumentOutOfRangeException();
            }

            int length = GetFileNameLength(fileDescriptorRecord);
            var filename = new byte[length];

            Buffer.BlockCopy(fileDescriptorRecord, 0, filename, 0, length);

            return filename;
        }

        /// <summary>
        /// Scans indexes 9 down to 1 and keeps the lowest one holding a space; e.g. "PROG" followed
        /// by spaces gives 4, and no space gives 10. Index 0 is never tested, so the length is at
        /// least 1.
        /// </summary>
        public static int GetFileNameLength(byte[] fileDescriptorRecord)
        {
            if (fileDescriptorRecord == null)
            {
                throw new ArgumentNullException();
            }
            if (fileDescriptorRecord.Length != 256)
            {
                throw new ArgumentOutOfRangeException();
            }
            int result = 10;
            for (int i = 9; i > 0; i--)
            {
                if (fileDescriptorRecord[i] == 32)
                {
                    result = i;
                }
            }
            return result;
        }

        /// <summary>
        /// Each byte outside 33 to 126, the space included, becomes one space, so the string length
        /// always equals the byte count.
        /// </summary>
        public static string GetFileNameString(byte[] fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException();
            }
            if (fileName.Length > 10)
            {
                throw new ArgumentOutOfRangeException();
            }
            var result = "";
            foreach (var testChar in fileName)
            {
                if (testChar > 126 || testChar < 33)
                {
                    result += " ";
                }
                else
                {
                    result += (char) testChar;
                }
                
            }
            return result;
        }
        
        /// <summary>
        /// Index 0 of the result is the least significant bit of byte 12.
        /// </summary>
        public static BitArray GetFileStatusFlags(byte[] fileDescriptorRecord)
        {
            if (fileDescriptorRecord == null)
            {
                throw new ArgumentNullException();
            }
            if (fileDescriptorRecord.Length != 256)
            {
                throw new ArgumentOutOfRangeException();
            }
            return new BitArray(new[] { fileDescriptorRecord[12] });
        }
    }
}
