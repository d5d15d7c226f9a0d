/*
 * Mutable state of one serial session, passed into and returned by each Protocol step.
 */
using System.IO.Ports;
using Lucene.Net.Search;
using Web99.TI99.RS232;

namespace Web99.RS232
{
	public class Web99Session
	{
		public PcSerialPort SerialPort;
		public IndexSearcher Search;
		public ScoreDoc[] SearchResult;
		public byte[] TiProgram;
		public int FileSectorsTotal;
		public int BytesToTransfer;
		public int SectorInTransmit;
	}
}
