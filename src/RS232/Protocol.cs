using System;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Lucene.Net.Documents;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Web99.ByteOperations;
using Web99.Index.Search;
using Web99.TI99.RS232;

namespace Web99.RS232
{
	public static class Protocol
	{
		#region Fields

		/// <summary>
		/// One shared instance serves every session, and both the size header and the sector CRCs
		/// come from it.
		/// </summary>
		public static Crc16Ccitt Crc = new Crc16Ccitt(InitialCrcValue.NonZero1);

		#endregion Fields

        #region Read Serial Input
        
        public static Web99Session RetrieveBytes(Web99Session session)
        {
            // Only the bytes already buffered are read, so a command split across two calls is
            // finished by a later call.
            var readCount = session.SerialPort.BytesToRead; // Read till end of input.
			var readBuffer = new byte[readCount];

			for (var i = 0; i < readCount; i++)
			{
				session.SerialPort.Read(readBuffer, i, 1);
				var serialInput = readBuffer[i];
				session.SerialPort.SerialInput = ByteAndStringHelpers.ExtendByteArrayWithByte(session.SerialPort.SerialInput, serialInput);

				// we need to detect commands from arduino, like a request for a hash or a search result
				if (session.SerialPort.EncodingStatus)
				{
					// Appended before the ESC and FS checks below, so the command text holds the
					// FS byte but not the ESC byte.
					session.SerialPort.EncodedCommand = session.SerialPort.EncodedCommand + Convert.ToChar(serialInput);
				}

				// set encoding status
				if(serialInput == '\x1B')
				{
					session.SerialPort.EncodingStatus = true;
					// An ESC restarts the command, dropping any text collected since an earlier
					// ESC.
					session.SerialPort.EncodedCommand = "";
				}

				// decode command
				if (serialInput == '\x1C')
				{
					session.SerialPort.EncodingStatus = false;
					session = CheckCommands(session);
				}

				// check for DSR file-sector requests
				if (serialInput < 32)
				{
					// Control bytes inside a command also go through here, so an ACK, NAK or SYN
					// byte in command text still counts as a sector request.
					session.SectorInTransmit = CheckInput(session, serialInput);
				}
			}

			return session;
		}

		private static Web99Session CheckCommands(Web99Session session)
        {
            // The command text ends with the FS byte, so Substring(11, Length - 12) drops the
            // prefix and that byte. For "Lucy.Search" + "ABC" + FS (15 chars) this gives "ABC".
            if (session.SerialPort.EncodedCommand.StartsWith("Lucy.Search") && session.SerialPort.EncodedCommand.Length >= 12)
			{
                session = SearchInIndex(session, session.SerialPort.EncodedCommand.Substring(11, session.SerialPort.EncodedCommand.Length - 12));
			}

            // Selection runs only after a search has left results, and the number is 1-based.
            if (session.SerialPort.EncodedCommand.StartsWith("Lucy.Select") && session.SearchResult != null && session.SearchResult.Length > 0 && session.SerialPort.EncodedCommand.Length >= 13)
            {
                // Drops the 12-character prefix ("Lucy.Select" plus one separator) and the
                // trailing FS byte.
                var result = session.SerialPort.EncodedCommand.Substring(12, session.SerialPort.EncodedCommand.Length - 13);
                int selection;
                if (int.TryParse(result, out selection) && selection >= 1 && selection <= session.SearchResult.Length)
                {
                    // The chosen hit stores a reference, and the binary is loaded from the
                    // document whose TIFILEBINARYHASH matches that reference.
                    var document = Search.GetDocumentByTermMatch(session.Search, "TIFILEBINARYHASH", session.Search.Doc(session.SearchResult[selection - 1].Doc).Get("TIFILEBINARYREFERENCE"));
                    session.TiProgram = document.GetBinaryValue("BINARY").Bytes;
                    session.BytesToTransfer = session.TiProgram.Length;
                    // Always adds one, so an exact multiple of 256 also counts one extra sector.
                    // For 512 bytes this gives 3.
                    session.FileSectorsTotal = (session.TiProgram.Length / 256) + 1;
                }
            }

			return session;
		}

		#endregion

		#region DSR
		
		/// <summary>
		/// Only SYN (22), ACK (6) and NAK (21) change state. Other control bytes leave
		/// SectorInTransmit as it is.
		/// </summary>
		private static int CheckInput(Web99Session session, byte input)
		{
			// if request is ACK (6) or NAK (21) or REQFILE (22), it's a DSR Save request.
			if (input == 22 || input == 6 || input == 21)
			{
				if (session.SerialPort.IsOpen)
				{
					session.SectorInTransmit = DSR_Save(session, input);
				}
			}
			return session.SectorInTransmit;
		}

		private static int DSR_Save(Web99Session session, byte input)
		{
			// REQFILE returns the program size of the sector.
			if (input == 22) // inputnummer 22 = "SYN" de transmit request
			{
				TransmitProgramSize(session);
				// SYN sends the size header and leaves the sector counter unchanged.
				return session.SectorInTransmit;
			}

			// out of bounds check
			if (session.SectorInTransmit > session.FileSectorsTotal || (input == 6 && session.SectorInTransmit == session.FileSectorsTotal))
			{
				// Once every sector has been passed, the next ACK resets the counter and sends
				// nothing; a NAK then still resends the last sector below.
				session.SectorInTransmit = 0;
				return session.SectorInTransmit; // reset every sector to 0
			}

			// Ack, TI gave confirmation of good receiving file sector x.
			if (input == 6) // inputnummer 6 is ACK
			{
				// The counter runs one ahead of the sector sent: an ACK at 0 sends sector 0, and a
				// NAK resends SectorInTransmit - 1.
				session.SectorInTransmit++;
			}

			// Ack of Nak command; a NAK before any sector was sent has nothing to resend.
			if (input == 6 || (input == 21 && session.SectorInTransmit > 0)) // inputnummer 6 is ACK and 21 is NAK
			{
				TransmitSector(session.SerialPort, session.TiProgram, session.SectorInTransmit - 1);
			}

			return session.SectorInTransmit;
		}

		private static void TransmitProgramSize(Web99Session session)
		{
			// calculate amount of sectors divided by 256, used
			byte sectors;
			var sectorValue = session.FileSectorsTotal - 1;
			// A count above 255 fails TryParse, leaving sectors at 0.
			byte.TryParse(sectorValue.ToString(CultureInfo.InvariantCulture), out sectors);

			// calculate bytes in the last sector
			byte bytes;
			// For 600 bytes: FileSectorsTotal is 3, sectors is 2 and bytes is 600 - 512 = 88.
			var bytesValue = session.BytesToTransfer - (256 * sectors);
			byte.TryParse(bytesValue.ToString(CultureInfo.InvariantCulture), out bytes);

			// convert and transmit number
			var numberBytes = new byte[2] { sectors, bytes };
			var numberBytesCrc = Crc.ComputeChecksumBytes(numberBytes);
			var header = new byte[4];
			Buffer.BlockCopy(numberBytes, 0, header, 0, 2);
			Buffer.BlockCopy(numberBytesCrc, 0, header, 2, 2);
			TransmitBytes(session.SerialPort, header);
		}

		// Transmit a sector from the selected file, add 2 CRC bytes at the end
		private static void TransmitSector(PcSerialPort port, byte[] file, int sector)
		{
			var array = GetFileSector(file, sector);
			var crc = Crc.ComputeChecksumBytes(array);
			var arrayAndCrc = new byte[array.Length + 2];
			Buffer.BlockCopy(array, 0, arrayAndCrc, 0, array.Length);
			Buffer.BlockCopy(crc, 0, arrayAndCrc, array.Length, 2);
			TransmitBytes(port, arrayAndCrc);
		}

		public static void TransmitBytes(PcSerialPort port, byte[] array)
		{
			for(var c=0; c < array.Length; c++)
			{
				port.Write(array, c, 1);
				port.SerialOutput = ByteAndStringHelpers.ExtendByteArrayWithByte(port.SerialOutput, array[c]);
				// Sends one byte at a time with a 10 ms gap, so a 258-byte sector takes at least
				// about 2.6 s.
				Thread.Sleep(10);	// Wait a little while, TI is slow to catch up
			}
		}

		public static void TransmitString(PcSerialPort port, string str)
		{
			var bytes = System.Text.ASCIIEncoding.ASCII.GetBytes(str + '\r');
			TransmitBytes(port, bytes);
		}

		public static byte[] GetFileSector(byte[] file, int sector)
		{
			// The last sector is shorter than 256 bytes. A sector past the end gives a negative
			// size.
			int arraySize = Math.Min(256, file.Length - (sector * 256));
			var sub = new byte[arraySize];
			Array.Copy(file, sector * 256, sub, 0, arraySize);
			return sub;
		}

		public static int GetEndOfFile(byte[] input)
		{
			for (int c = 0; c < input.Length - 2; c++)
			{
				if (input[c] == '\xAA' && input[c + 1] == '\x3F' && input[c + 2] == '\xFF')
				{
					return c;
				}
			}
			// Returns 0 when the marker is not found, the same value as a marker at offset 0.
			return 0;
		}

		public static byte[] ReturnTiBasicFile(byte[] input, int bytesToTransfer)
		{
			var output = new byte[bytesToTransfer];
			for (int c = 0; c < bytesToTransfer; c++)
			{
				output[c] = input[c];
			}
			return output;
		}

		// query the index and send each result back to the TI.
		public static Web99Session SearchInIndex(Web99Session session, string searchtext)
		{
			Thread.Sleep(560);// wait a little while so the TI has time to drop down to normal speed

			if (session.SerialPort.IsOpen)
			{
				// The search text goes straight into the query string, and at most 99 hits come
				// back.
				session.SearchResult = Search.PerformSearch("+documenttype:tifile +(type:tibasic type:tixbasic) +filename:" + searchtext, session.Search, 99);
				
				foreach (var hit in session.SearchResult)
				{
					var doc = session.Search.Doc(hit.Doc);
					var type = doc.Get("TYPE").ConvertToInternal();
					var filename = doc.Get("FILENAME").ConvertToInternal();
					var sectors = doc.Get("SECTORS").ConvertToInternal();
					// Each record is one length byte followed by the filename, sectors and type.
					// The length counts only the payload, so a payload over 255 bytes wraps.
					var record = new byte[filename.Length + sectors.Length + type.Length + 1];
					Buffer.BlockCopy(new byte[] { (byte)(filename.Length + sectors.Length + type.Length) }, 0, record, 0, 1);
					Buffer.BlockCopy(filename, 0, record, 1, filename.Length);
					Buffer.BlockCopy(sectors, 0, record, 1 + filename.Length, sectors.Length);
					Buffer.BlockCopy(type, 0, record, 1 + filename.Length + sectors.Length, type.Length);
					TransmitBytes(session.SerialPort, record);
					// Gives the TI 800 ms to handle each record before the next one is sent.
					Thread.Sleep(800);
				}
				// Closes the result list.
				TransmitBytes(session.SerialPort, new byte[] {3, 0, 0, 0});
			}
			return session;
		}

		#endregion
	}
}
