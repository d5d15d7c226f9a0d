/*
 * Drives the PC side of the TI serial link end to end. A Cable joins a TI end to the port that a
 * MainForm's session opens. TiSends writes TI bytes and then runs Protocol.RetrieveBytes, so the
 * replies are ready to read. Each test then compares what arrives at the TI end with the expected
 * frames. Every data frame ends with the two CRC bytes that WithCrc adds, and the session's
 * counters are checked between steps to follow its state.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Web99.RS232;
using Web99.TI99.RS232;
using Web99.UI;
using Web99.UI.Forms;
using Xunit;

namespace Web99.Tests
{
    public class SerialTests
    {
        /// <summary>
        /// Shared by all tests; its initial value must match the one the session uses, or no
        /// expected frame would equal the bytes actually sent.
        /// </summary>
        private static readonly Crc16Ccitt Crc = new Crc16Ccitt(InitialCrcValue.NonZero1);

        /// <summary>
        /// Appends the two checksum bytes, high byte first, so a 256-byte sector becomes the 258
        /// bytes read below.
        /// </summary>
        private static byte[] WithCrc(byte[] bytes)
        {
            return bytes.Concat(Crc.ComputeChecksumBytes(bytes)).ToArray();
        }

        /// <summary>
        /// The TI sends bytes, and the work of MainForm.SerialPort_DataReceived runs on them.
        /// </summary>
        private static void TiSends(Cable cable, Web99Session session, byte[] bytes)
        {
            cable.Send(bytes, session.SerialPort);
            // Called directly, so the reply is already written to the cable when the test reads
            // it, with no wait on the data-received event.
            Protocol.RetrieveBytes(session);
        }

        /// <summary>
        /// Frames a text command between 0x1B and 0x1C; for "Lucy.Select 2" that is 1 + 13 + 1 = 15
        /// bytes.
        /// </summary>
        private static byte[] Command(string text)
        {
            return new byte[] { 0x1B }.Concat(Encoding.ASCII.GetBytes(text)).Concat(new byte[] { 0x1C }).ToArray();
        }

        /// <summary>
        /// Takes the form's own session, so the program the form loaded when it was built is what
        /// gets sent, and opens its port on the cable's PC end.
        /// </summary>
        private static Web99Session OpenSession(MainForm form, Cable cable)
        {
            var session = Private.Get<Web99Session>(form, "_session");
            session.SerialPort.PortName = cable.PcEnd;
            session.SerialPort.Open();
            return session;
        }

        [Fact]
        public void Transfer_SendsTheSizeThenSectorsOnAckAndAgainOnNak()
        {
            using (var workspace = new Workspace())
            {
                // 300 bytes give one full 256-byte sector and a second one of 44 bytes; the size
                // frame is 300 = 1 * 256 + 44, hence {1, 44}.
                var program = Enumerable.Range(0, 300).Select(i => (byte)(i % 200)).ToArray();
                // Written before MainForm is built, because the form loads lucy.bin then; the
                // three trailing bytes fall outside the 300 bytes the session announces and sends.
                File.WriteAllBytes("lucy.bin", program.Concat(new byte[] { 0xAA, 0x3F, 0xFF }).ToArray());
                using (var form = new MainForm())
                using (var cable = new Cable(Path.Combine(workspace.Folder.FullName, "pc")))
                {
                    var session = OpenSession(form, cable);

                    TiSends(cable, session, new byte[] { 22 });
                    Assert.Equal(WithCrc(new byte[] { 1, 44 }), cable.Receive(4));
                    // A NAK before any sector has gone out leaves the sector counter at 0.
                    TiSends(cable, session, new byte[] { 21 });
                    Assert.Equal(0, session.SectorInTransmit);
                    TiSends(cable, session, new byte[] { 6 });
                    Assert.Equal(WithCrc(program.Take(256).ToArray()), cable.Receive(258));
                    // A NAK repeats the last sector unchanged instead of moving on to the next
                    // one.
                    TiSends(cable, session, new byte[] { 21 });
                    Assert.Equal(WithCrc(program.Take(256).ToArray()), cable.Receive(258));
                    TiSends(cable, session, new byte[] { 6 });
                    Assert.Equal(WithCrc(program.Skip(256).ToArray()), cable.Receive(46));
                    // After the second sector the counter stands at 2, and a NAK keeps it there.
                    Assert.Equal(2, session.SectorInTransmit);
                    TiSends(cable, session, new byte[] { 21 });
                    Assert.Equal(WithCrc(program.Skip(256).ToArray()), cable.Receive(46));
                    Assert.Equal(2, session.SectorInTransmit);

                    TiSends(cable, session, new byte[] { 6 });
                    // Gives any unexpected bytes time to reach the TI end, so the empty buffer
                    // below shows that the last ACK ended the transfer and reset the counter.
                    Thread.Sleep(200);
                    Assert.Equal(0, session.SectorInTransmit);
                    Assert.Equal(0, cable.Ti.BytesToRead);
                    session.SerialPort.Close();
                }
            }
        }

        [Fact]
        public void SearchAndSelect_AnswerBasicFilesAndSendTheChosenOne()
        {
            using (var workspace = new Workspace())
            using (var form = new MainForm())
            using (var cable = new Cable(Path.Combine(workspace.Folder.FullName, "pc")))
            {
                var session = OpenSession(form, cable);
                // Search answers come from the index that Index.Built writes in the workspace.
                session.Search = Index.Built(workspace).Searcher;

                TiSends(cable, session, Command("Lucy.SearchHELLO"));
                // One 17-byte record: 16 counts the bytes after it, then each field is a length
                // byte and its text, as 5 + HELLO, 1 + '1' and 7 + TIBASIC. The {3, 0, 0, 0} frame
                // closes the list.
                var record = new byte[] { 16, 5 }.Concat(Encoding.ASCII.GetBytes("HELLO")).Concat(new byte[] { 1, (byte)'1', 7 }).Concat(Encoding.ASCII.GetBytes("TIBASIC"));
                Assert.Equal(record.Concat(record).Concat(new byte[] { 3, 0, 0, 0 }), cable.Receive(2 * 17 + 4));

                var bootstrap = session.TiProgram;
                // Only two results exist, so choice 3 is ignored and the bootstrap program stays
                // selected.
                TiSends(cable, session, Command("Lucy.Select 3"));
                Assert.Same(bootstrap, session.TiProgram);

                // The choice is one-based: 2 picks SearchResult[1], whose binary is fetched
                // through its hash reference.
                TiSends(cable, session, Command("Lucy.Select 2"));
                var hit = session.Search.Doc(session.SearchResult[1].Doc);
                var binary = Web99.Index.Search.Search.GetDocumentByTermMatch(session.Search, "TIFILEBINARYHASH", hit.Get("TIFILEBINARYREFERENCE")).GetBinaryValue("BINARY").Bytes;
                Assert.Equal(binary, session.TiProgram);
                Assert.Equal(binary.Length, session.BytesToTransfer);
                // The binary is under 256 bytes, so the size frame is {0, length} and a single
                // sector holds all of it.
                Assert.Equal(1, session.FileSectorsTotal);
                // Both bytes go in one write: 22 draws the size frame and the ACK draws the only
                // sector, 4 + length + 2 bytes in total.
                TiSends(cable, session, new byte[] { 22, 6 });
                Assert.Equal(WithCrc(new byte[] { 0, (byte)binary.Length }).Concat(WithCrc(binary)), cable.Receive(4 + binary.Length + 2));

                // TABLE is a DIS/FIX file, not a program the TI can load.
                TiSends(cable, session, Command("Lucy.SearchT*"));
                Assert.Equal(new byte[] { 3, 0, 0, 0 }, cable.Receive(4));
                session.SerialPort.Close();
            }
        }

        [Fact]
        public void CommunicationForm_ConnectsTheChosenPortAndLogsItsTraffic()
        {
            using (var workspace = new Workspace())
            using (var main = new MainForm())
            using (var cable = new Cable("/dev/ttyS98"))
            {
                // The communication form reuses the main form's session, so connecting here opens
                // that same port.
                var session = Private.Get<Web99Session>(main, "_session");
                using (var form = new CommunicationForm(session))
                {
                    var ports = Private.Get<ComboBox>(form, "ComboBox_Port");
                    var button = Private.Get<Button>(form, "Button_Connection");
                    var log = Private.Get<LogWindow>(form, "Log");
                    // The real port names sit between two placeholder entries.
                    Assert.Equal("<Select port>", ports.Items[0]);
                    Assert.Equal("<Recheck ports>", ports.Items[ports.Items.Count - 1]);
                    Assert.Contains("/dev/ttyS98", ports.Items.Cast<string>());
                    Assert.Equal("Connect", button.Text);

                    // With the placeholder still selected, Connect leaves the port closed.
                    Private.Call(form, "Button_Connection_Click", button, EventArgs.Empty);
                    Assert.False(session.SerialPort.IsOpen);

                    ports.SelectedItem = "/dev/ttyS98";
                    Private.Call(form, "Button_Connection_Click", button, EventArgs.Empty);
                    Assert.True(session.SerialPort.IsOpen);
                    Assert.Equal(9600, session.SerialPort.BaudRate);
                    Assert.Equal("Disconnect", button.Text);

                    TiSends(cable, session, new byte[] { 22 });
                    cable.Receive(4);
                    // The TI's byte 22 is logged in hex as 16, and the four-byte size reply
                    // produces four Sent lines.
                    Assert.Contains("Received: 16", log.Text);
                    Assert.Equal(4, log.Lines.Count(l => l.StartsWith("Sent: ")));

                    Private.Call(form, "Button_Connection_Click", button, EventArgs.Empty);
                    Assert.False(session.SerialPort.IsOpen);
                    Assert.Equal("Connect", button.Text);

                    // Choosing the last entry rescans the ports and moves the selection back to
                    // the placeholder.
                    ports.SelectedIndex = ports.Items.Count - 1;
                    Assert.Equal(0, ports.SelectedIndex);
                    Assert.Contains("/dev/ttyS98", ports.Items.Cast<string>());
                }
            }
        }

        [Fact]
        public void Crc16Ccitt_MatchesTheStandardCheckValues()
        {
            var check = Encoding.ASCII.GetBytes("123456789");
            // The expected values are the well-known CRC-16-CCITT check results over "123456789"
            // for three initial values; the byte form puts the high byte first.
            Assert.Equal(0x29B1, new Crc16Ccitt(InitialCrcValue.NonZero1).ComputeChecksum(check));
            Assert.Equal(0x31C3, new Crc16Ccitt(InitialCrcValue.Zeros).ComputeChecksum(check));
            Assert.Equal(0xE5CC, new Crc16Ccitt(InitialCrcValue.NonZero2).ComputeChecksum(check));
            Assert.Equal(new byte[] { 0x29, 0xB1 }, Crc.ComputeChecksumBytes(check));
        }
    }
}
