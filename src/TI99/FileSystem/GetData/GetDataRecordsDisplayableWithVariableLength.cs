using System;
using System.Text;

namespace Web99.TI99.FileSystem.GetData
{
    /// <summary>
    /// Reads one variable-length display record, whose first byte is its length.
    /// </summary>
    public static class GetDataRecordsDisplayableWithVariableLength
    {
        // Gets the data records for displayable files with variable length records
        public static string GetDataRecords(byte[] binary)
        {
            int recordLength = binary[0];

            // The count is capped at what the buffer holds after the length byte.
            return Encoding.Default.GetString(binary, 1, Math.Min(recordLength, binary.Length - 1));
        }
    }
}
