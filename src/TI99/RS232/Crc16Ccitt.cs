/*
 * A table-driven 16-bit CRC using polynomial 0x1021 (4129 decimal), most significant bit first,
 * starting from the initial value chosen at construction.
 */
using System;

namespace Web99.TI99.RS232
{
    public class Crc16Ccitt
    {
        const ushort Poly = 4129;
        ushort[] table = new ushort[256];
        ushort initialValue;

        /// <summary>
        /// Initialze CRC-16-Tabelle
        /// </summary>
        public Crc16Ccitt(InitialCrcValue initialValue)
        {
            this.initialValue = (ushort)initialValue;
            ushort temp, a;
            // Each entry is the CRC of byte i placed in the high byte, shifted eight times and
            // XORed with Poly whenever the top bit leaves, so ComputeChecksum can handle a whole
            // byte per lookup.
            for (var i = 0; i < table.Length; ++i)
            {
                temp = 0;
                a = (ushort)(i << 8);
                for (var j = 0; j < 8; ++j)
                {
                    if (((temp ^ a) & 0x8000) != 0)
                        temp = (ushort)((temp << 1) ^ Poly);
                    else
                        temp <<= 1;
                    a <<= 1;
                }
                table[i] = temp;
            }
        }

        /// <summary>
        /// Compute 16Bit CRC-Checksum
        /// </summary>
        /// <returns>Returns CRC16.CCITT</returns>
        public ushort ComputeChecksum(byte[] bytes)
        {
            var crc = this.initialValue;
            for (var i = 0; i < bytes.Length; i++)
            {
                // The index mixes the CRC's high byte with the next input byte, and the ushort
                // cast drops bits shifted past 16; empty input returns the initial value.
                crc = (ushort)((crc << 8) ^ this.table[((crc >> 8) ^ (0xff & bytes[i]))]);
            }
            return crc;
        }

        /// <summary>
        /// Compute 16Bit CRC-Checksum. Return a 2 Byte Array
        /// </summary>
        /// <returns>Returns CRC16.CCITT as Byte Array</returns>
        public byte[] ComputeChecksumBytes(byte[] bytes)
        {
            var crc = ComputeChecksum(bytes);
            var returnBytes = BitConverter.GetBytes(crc);
            // Returns the high byte first: on a little-endian machine GetBytes(0x1234) is {0x34,
            // 0x12}, which gives {0x12, 0x34}.
            return new[] { returnBytes[1], returnBytes[0] };
        }
    }
}
