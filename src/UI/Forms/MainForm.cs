/*
 * Builds the main window. It creates a shared session, loads the bootstrap program, opens the
 * serial port and the Lucene index, and opens the search, communication, index and settings
 * dialogs from its buttons. The session must exist before InitBootStrapProgram runs, which throws
 * otherwise. The index writer lives as long as the form and is lent to the index dialog, which
 * hands back a new searcher.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Lucene.Net.Analysis;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Web99.Index.Analyzer;
using Web99.Properties;
using Web99.RS232;

namespace Web99.UI.Forms
{
    public partial class MainForm : Form
    {
        private static string BootStrapProgramFilePath = "lucy.bin";
        /// <summary>
        /// This path and the relative bootstrap file name both resolve against the current
        /// directory, not the executable's folder.
        /// </summary>
        private readonly DirectoryInfo IndexStoreDirectory = new DirectoryInfo(Environment.CurrentDirectory + @"\index");
        private DirectoryInfo _selectedScanFolder = new DirectoryInfo(@"C:\");
        private IndexWriter Writer;
        private Web99Session _session;

        public MainForm()
        {
            InitializeComponent();
            _session = new Web99Session();

            // Init Bootstrap program
            InitBootStrapProgram();

            // Init Sessionhandling to RS232 port
            _session.SerialPort = new PcSerialPort(new System.ComponentModel.Container());
            _session.SerialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(SerialPort_DataReceived);

            // Init Lucene index writer
            Writer = new IndexWriter(FSDirectory.Open(IndexStoreDirectory), new IndexWriterConfig(LuceneVersion.LUCENE_48, new TiFileAnalyzer()));
            // A near-real-time reader from the writer, so searching works before anything is
            // committed.
            var reader = Writer.GetReader(true);
            _session.Search = new IndexSearcher(reader);
        }

        public void InitBootStrapProgram()
        {
            if (_session == null) { throw new Exception(); }
            try
            {
                var file = File.ReadAllBytes(BootStrapProgramFilePath);
                // A program already held by the session replaces the file's bytes, but the file
                // must still be readable, or the catch runs.
                if (_session.TiProgram != null)
                {
                    file = _session.TiProgram;
                }
                _session.BytesToTransfer = Protocol.GetEndOfFile(file);
                _session.TiProgram = Protocol.ReturnTiBasicFile(file, _session.BytesToTransfer);
                // Counts 256-byte sectors: a 600-byte program gives 600 / 256 + 1 = 3.
                _session.FileSectorsTotal = (_session.TiProgram.Length / 256) + 1;
            }
            catch
            {
                // Any failure in the block, not only a missing file, ends up at this message.
                MessageBox.Show(string.Format("I could not find the file {0}. Please ensure that this file is in the same directory as Web99.", BootStrapProgramFilePath), Resources.MainForm_InitBootStrapProgram_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void SerialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                if (_session.SerialPort.BytesToRead > 0)
                {
                    // DataReceived fires on a worker thread, so Invoke runs the protocol handler
                    // on the UI thread and waits for it to finish.
                    Invoke(new EventHandler(SerialDataReceived));
                }
            }
            catch(TimeoutException)
            {
                // Ignore....
            }
        }

        private void SerialDataReceived(object sender, EventArgs e)
        {
            // RetrieveBytes returns the session to keep, and that replaces the field that later
            // dialogs receive.
            _session = Protocol.RetrieveBytes(_session);
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            // With no index folder the click does nothing.
            if (IndexStoreDirectory.Exists)
            {
                var form = new SearchForm(_session);
                form.ShowDialog();
            }
        }

        private void SetupCommunicationButton_Click(object sender, EventArgs e)
        {
            var form = new CommunicationForm(_session);
            form.ShowDialog();
        }

        private void SetupIndexButton_Click(object sender, EventArgs e)
        {
            var form = new IndexForm(Writer, _session.Search, _selectedScanFolder);
            form.ShowDialog();
            // Reading back the folder and the searcher after the dialog closes makes the next scan
            // start at the last folder and lets searches see the new index.
            _selectedScanFolder = form.SelectedScanFolder;
            _session.Search = form.Search;
        }

        private void SettingsButton_Click(object sender, EventArgs e)
        {
            var form = new SettingsForm();
            form.ShowDialog();
        }
    }
}
