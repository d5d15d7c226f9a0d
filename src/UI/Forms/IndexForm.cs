/*
 * Hosts the indexing step: the caller hands in an index writer, a searcher and a starting scan
 * folder, and the three buttons drive the work from there. Confirming a folder in the dialog
 * enables indexing. Indexing walks that folder through IndexDirectories.IndexRootDirectory, and
 * duplicate removal goes through IndexFindDuplicates.EliminateDuplicates. Both calls write to the
 * log pane and return a searcher that replaces the stored one, so each later action uses the
 * searcher left by the previous one, while the same writer is passed to every call.
 */
namespace Web99.UI.Forms
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Web99.Index.Creation;
    using Lucene.Net.Index;
    using Lucene.Net.Search;
    using Web99.Index.Creation.FindDuplicates;

    /// <summary>
    /// Administrate the scanner and the indexer.
    /// </summary>
    public partial class IndexForm : Form
    {
        /// <summary>
        /// Begins as the folder given to the constructor and must not be null, since the folder
        /// dialog reads its FullName.
        /// </summary>
        internal DirectoryInfo SelectedScanFolder;
        private IndexWriter Writer;
        internal IndexSearcher Search;

        public IndexForm(IndexWriter writer, IndexSearcher searcher, DirectoryInfo selectedScanFolder)
        {
            this.InitializeComponent();
            this.Writer = writer;
            this.Search = searcher;
            this.SelectedScanFolder = selectedScanFolder;
            // Indexing stays disabled until a folder is confirmed in the dialog, even when the
            // constructor's folder already exists.
            this.StartIndexingButton.Enabled = false;
            // Duplicate search is available before any indexing in this session, so it can run
            // against whatever the writer and searcher already hold.
            this.FindDuplicatesButton.Enabled = true;

            this.Log.Info("Welcome to the Indexing Area." +
                     "\r\nHere you can select the Folder that should be scanned for Disk Images." +
                     "\r\n\r\nEvery Disk Image (V9T9) that the Scan has found gets added into the Index.\r\n");
            this.Log.NoType("Be aware that the Index is created on your hard drive as a subdirectory 'index' in " +
                       "your Web99 Directory. Depending on the size of your collection it can get a size of even a few gigabytes.\r\n");
            this.Log.NoType("You start the Scan for Disk Images by clicking on 'Start Indexing'.\r\n");
            this.Log.NoType("The scanned directory is being displayed. If the program gets stuck at one " +
                            "directory, there might be a file that the Scanner can't handle. In that case I " +
                            "would ask you to send me a copy of that file to:\r\nauthor . name @ mail . example\r\n");
            this.Log.NoType("It's a 2 phase Indexing procress, first you add all new stuff that is not yet in the index and later check for duplicates within the new stuff itself with 'Find Duplicates'.");
            this.Log.NoType("\r\nSTEPS:\r\n1. Click on Select Disk Root Folder\r\n2. Click on Start Indexing\r\n3. Click on Find Duplicates\r\n");
        }

        private void SelectDiskRootFolderButton_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog browser = new FolderBrowserDialog();
            browser.ShowNewFolderButton = true;
            browser.SelectedPath = this.SelectedScanFolder.FullName;
            // Cancelling, or confirming an empty path, keeps the previous folder and leaves the
            // indexing button as it was.
            if (browser.ShowDialog() == DialogResult.OK && browser.SelectedPath.Length > 0)
            {
                this.SelectedScanFolder = new DirectoryInfo(browser.SelectedPath);
                this.Log.Info(string.Format("You have set the Directory '{0}' as Root Folder for your Index.", this.SelectedScanFolder));
                this.StartIndexingButton.Enabled = true;
            }
        }

        private void StartIndexingButton_Click(object sender, EventArgs e)
        {
            // If the folder has vanished since it was chosen, the click does nothing and logs
            // nothing.
            if (this.SelectedScanFolder.Exists)
            {
                this.Search = IndexDirectories.IndexRootDirectory(this.Log, this.SelectedScanFolder, this.Writer, this.Search);
                this.FindDuplicatesButton.Enabled = true;
            }
        }

        private void FindDuplicatesButton_Click(object sender, EventArgs e)
        {
            this.Search = IndexFindDuplicates.EliminateDuplicates(this.Log, this.Writer, this.Search);
        }
    }
}
