using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Web99.Diagnostics;

namespace Web99.ByteOperations {
	/// <summary>
	/// A collection of byte and string helper methods.
	/// </summary>
	public static class ByteAndStringHelpers {
		/// <summary>
		/// Convert a bit array to a byte.
		/// </summary>
		/// <param name="bits">The BitArray of 8 bits to convert to a byte.</param>
		/// <returns>Byte</returns>
		public static byte ConvertBitArrayToByte(BitArray bits) {
			// Only exactly eight bits are accepted; bit 0 of the array becomes the least
			// significant bit of the byte.
			if (bits.Count != 8) {
				throw new ArgumentException("bits");
			}

			byte[] bytes = new byte[1];
			bits.CopyTo(bytes, 0);
			return bytes[0];
		}

		/// <summary>
		/// Extend the length of a byte array so that extended bytes are appended to the end of the array.
		/// </summary>
		/// <param name="basic">The original byte array.</param>
		/// <param name="extension">the bytes to be appended to the array.</param>
		/// <returns>A single byte array containing the base bytes and the appended extended bytes.</returns>
		public static byte[] ExtendByteArrayWithByteArray(byte[] basic, byte[] extension) {
			// A null base yields the extension array itself, not a copy, so later writes to the
			// result also change the caller's array.
			if (basic == null) {
				return extension;
			}
			var newArray = new byte[basic.Length + extension.Length];
			Buffer.BlockCopy(basic, 0, newArray, 0, basic.Length);
			Buffer.BlockCopy(extension, 0, newArray, basic.Length, extension.Length);
			return newArray;
		}

		/// <summary>
		/// Extend the length of a byte array so that an extended byte appended to its end of the array.
		/// </summary>
		/// <param name="basic">The original byte array.</param>
		/// <param name="extension">the byte to be appended to the array.</param>
		/// <returns>A single byte array containing the base byte and the appended extended byte.</returns>
		public static byte[] ExtendByteArrayWithByte(this byte[] basic, byte extension) {
			// A null base starts a new one-byte array, so callers can build up an array from null
			// one byte at a time.
			if (basic == null) {
				return new[] { extension };
			}

			var newArray = new byte[basic.Length + 1];
			Buffer.BlockCopy(basic, 0, newArray, 0, basic.Length);
			newArray[basic.Length] = extension;
			return newArray;
		}

		/// <summary>
		/// Convert an ASCII string into its byte representation for internal storage.
		/// </summary>
		/// <param name="input">The ASCII string to convert.</param>
		/// <returns>A single byte array.</returns>
		public static byte[] ConvertToInternal(this string input) {
			int inputLength = input.Length;
			// Length-prefixed layout: byte 0 holds the string length and the characters follow, so
			// "ABC" becomes 03 41 42 43.
			var output = new byte[inputLength + 1];
			// The length is cast to a byte, so any string longer than 255 characters wraps the
			// prefix (256 becomes 0).
			Buffer.BlockCopy(new byte[] { (byte)inputLength }, 0, output, 0, 1);
			// Characters outside ASCII are encoded as '?', one byte each, so the length prefix
			// still matches.
			Buffer.BlockCopy(Encoding.ASCII.GetBytes(input), 0, output, 1, inputLength);
			return output;
		}

		/// <summary>
		/// Converts an ASCII string into its length-prefixed byte representation.
		/// </summary>
		/// <param name="input">The ASCII string to convert.</param>
		/// <returns>A single byte array.</returns>
		public static byte[] ConvertFromInternal(string input) {
			int inputLength = input.Length;
			// Produces the same length-prefixed layout as ConvertToInternal, so lengths over 255
			// wrap here too.
			var output = new byte[inputLength + 1];
			Buffer.BlockCopy(new byte[] { (byte)inputLength }, 0, output, 0, 1);

			Buffer.BlockCopy(Encoding.ASCII.GetBytes(input), 0, output, 1, inputLength);
			return output;
		}

		/// <summary>
		/// Returns the index of the first occurance of a byte in a byte array.
		/// </summary>
		/// <param name="byteToFind">The byte value to search for in the byte array.</param>
		/// <param name="byteArray">The byte array in which to find the byte value.</param>
		/// <param name="offset">The start position in the byte array.</param>
		/// <returns>
		/// An integer representing the position within this instance of the first occurrence of the specified 
		/// object if that object is found, or -1 if that object is not found.
		/// </returns>
		public static int GetFirstOccurrence(byte byteToFind, byte[] byteArray, int offset) {
			// Array.IndexOf throws if the offset is beyond the array length; an offset equal to
			// the length returns -1.
			return Array.IndexOf(byteArray, byteToFind, offset);
		}

		/// <summary>
		/// Formats an Ascii String for screen output.
		/// </summary>
		/// <param name="input">The input string.</param>
		/// <returns>The formatted string</returns>
		public static string AsciiOutput(string input) {
			string value = "";

			for (int i = 0; i < input.Length; i++) {
				// True only when i + 1 is a multiple of 16, so a carriage return follows every
				// 16th character: a 20-char input gets one CR after char 16.
				if (((i + 1) / 16) == Convert.ToDecimal(i + 1) / 16) {
					value += input.ToCharArray()[i] + Convert.ToChar(13).ToString(CultureInfo.InvariantCulture);
				} else {
					value += input.ToCharArray()[i];
				}
			}
			return value;
		}

		/// <summary>
		/// Returns a positive integer from the value at a single absolute byte position within a filestream.
		/// </summary>
		/// <param name="filestream">The file containing the bytes.</param>
		/// <param name="position">The positive integer representing the absolute position of the byte in the file.</param>
		/// <returns>A positive integer in the range 0 - 255, otherwise -1 for the end of the stream</returns>
		/// <exception cref="ArgumentNullException" />
		/// <exception cref="ArgumentOutOfRangeException" />
		public static int ReadSingleByte(FileStream filestream, int position) {
			Assert.ArgumentNotNull(filestream, "filestream");
			// Position is an int boxed to object, so it is never null and this check never throws.
			Assert.ArgumentNotNull(position, "position");

			// Position equal to the length passes, and ReadByte then returns -1 for end of stream.
			if (filestream.Length < position) {
				throw new ArgumentOutOfRangeException("position", "The system has tried to read beyond the end of a file. File:" + filestream.Name + ", File Length:" + filestream.Length + ", Read Position:" + position);
			}
			filestream.Position = position;
			return filestream.ReadByte();
		}

		/// <summary>
		/// Returns a byte array of the specified length from a certain position within a filestream.
		/// </summary>
		/// <param name="filestream">The file containing the bytes.</param>
		/// <param name="position">The positive integer representing the absolute position of the byte in the file.</param>
		/// <param name="length">The length of the bytes to be returned.</param>
		/// <returns>A byte array of the specified length from the specified position.</returns>
		/// <exception cref="ArgumentNullException" />
		/// <exception cref="ArgumentOutOfRangeException" />
		public static byte[] ReadMultipleByte(this FileStream filestream, int position, int length) {
			Assert.ArgumentNotNull(filestream, "filestream");
			Assert.ArgumentNotNull(position, "position");
			Assert.ArgumentNotNull(length, "length");

			// Reading exactly up to the end of the file is allowed; only position + length past
			// the end throws.
			if (filestream.Length < position + length) {
				throw new ArgumentOutOfRangeException("position", "The system has tried to read beyond the end of a file. File:" + filestream.Name + ", File Length:" + filestream.Length + ", Read Position:" + (position + length));
			}

			filestream.Position = position;
			byte[] buffer = new byte[length];
			// The return value of Read is ignored, so the buffer is returned as filled by a single
			// Read call.
			filestream.Read(buffer, 0, length);
			return buffer;
		}

		/// <summary>
		/// Returns a positive integer from two bytes of a byte array from a certain position.
		/// </summary>
		/// <param name="bytearray">The byte array containing the two bytes.</param>
		/// <param name="position">The positive integer representing the absolute position of the byte in the file.</param>
		/// <returns>A two byte integer, in the range 0 - 65535</returns>
		/// <exception cref="ArgumentNullException" />
		/// <exception cref="ArgumentOutOfRangeException" />
		public static int ReadNumberFromWord(byte[] bytearray, int position) {
			Assert.ArgumentNotNull(bytearray, "bytearray");
			Assert.ArgumentNotNull(position, "position");

			// Both bytes of the word must lie in the array.
			if (bytearray.Length < position + 2) {
				throw new ArgumentOutOfRangeException("position", "The system has tried to read beyond the end of a bytearray");
			}
			// Big-endian: the bytes 01 02 give 1 * 256 + 2 = 258.
			return (bytearray[position] * 256) + bytearray[position + 1];
		}

		/// <summary>
		/// Returns a positive integer from two bytes of a byte array from a certain position.
		/// </summary>
		/// <param name="bytearray">The byte array containing the two bytes.</param>
		/// <param name="position">The positive integer representing the absolute position of the byte in the file.</param>
		/// <returns>A two byte integer, in the range 0 - 65535</returns>
		/// <remarks>The two bytes returned are in reverse order when compared with their original order in the byte array.</remarks>
		/// <exception cref="ArgumentNullException" />
		/// <exception cref="ArgumentOutOfRangeException" />
		public static int ReadNumberFromInversedWord(byte[] bytearray, int position) {
			Assert.ArgumentNotNull(bytearray, "bytearray");
			Assert.ArgumentNotNull(position, "position");

			if (bytearray.Length < position + 2) {
				throw new ArgumentOutOfRangeException("position", "The system has tried to read beyond the end of a bytearray");
			}
			// Little-endian: the bytes 01 02 give 2 * 256 + 1 = 513.
			return (bytearray[position + 1] * 256) + bytearray[position];
		}

		/// <summary>
		/// Returns a byte array from a hexadecimal string.
		/// </summary>
		/// <param name="hex">The hex string.</param>
		/// <returns>A byte array from the hexadecimal string</returns>
		public static byte[] GetByteArrayFromHash(this string hex) {
			Assert.ArgumentNotNull(hex, "hex");
			// Takes two hex digits at every even index, so "0AFF" becomes { 0x0A, 0xFF }; an
			// odd-length string throws on its last single digit.
			return Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
		}
	}
}
