using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Web99.UI;

namespace Web99.Index {
    public static class IndexDirectories {
        [STAThread]
        internal static IndexSearcher IndexRootDirectory(LogWindow log, DirectoryInfo appendDir, IndexWriter writer, IndexSearcher searcher) {
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            log.Clear();
            // The '?' marks where IndexDirectory rewrites the current folder path in the log.
            log.NoType("Scanning Directory\r\n? ");

            var directory = File.Exists(appendDir.FullName) || Directory.Exists(appendDir.FullName);

            if (!directory) {
                log.Warn("Document directory '" + appendDir.FullName + "' does not exist or is not readable, please check the path");
                // A missing path ends the scan, and the caller keeps its searcher.
                return searcher;
            }

            try {

                IndexDirectory(log, appendDir, writer, searcher);

                stopWatch.Stop();
                log.NoType(String.Format("Elapsed={0}", stopWatch.Elapsed));

                log.NoType("Lucene Index Optimizing...");
                writer.Optimize();
                log.NoType("Lucene Index Commit...");
                writer.Commit();

                // A new searcher is opened from the writer after the commit, so searches see the
                // disks just indexed.
                searcher = new IndexSearcher(writer.GetReader());
                log.NoType("You can click on 'Find Duplicates' now.");
                
            }catch (IOException ex) {
                log.Warn(" caught a " + ex.GetType() + "\n with message: " + ex.Message);
                
            }
            return searcher;
        }

        /// <summary>
        /// Method that indexes the directories recursively.
        /// </summary>
        /// <param name="directory">DirectoryInfo</param>
        /// <param name="writer">Lucene IndexWriter</param>
        private static void IndexDirectory(LogWindow log, DirectoryInfo directory, IndexWriter writer, IndexSearcher searcher) {
            try {

                // Keeps the log up to and including the character after the first '?', then
                // appends the current folder, so only one path line is shown at a time.
                var logText = new StringBuilder(log.Text.Substring(0, log.Text.IndexOf('?') + 2));
                logText.AppendFormat("{0}\r\n", directory.FullName);
                log.Text = logText.ToString();
                log.Refresh();

                foreach (var subdir in directory.GetDirectories()) {
                    // Hidden, system and temporary folders are skipped along with everything
                    // beneath them.
                    if ((subdir.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden &&
                        (subdir.Attributes & FileAttributes.System) != FileAttributes.System &&
                        (subdir.Attributes & FileAttributes.Temporary) != FileAttributes.Temporary)
                        IndexDirectory(log, subdir, writer, searcher);
                }
            }catch (UnauthorizedAccessException uax) {
                log.Warn(uax.Message);
            }

            // This runs even after an access error on subfolders, so files in the folder itself
            // are still indexed. Only .dsk and .tidisk files of one of the four listed byte sizes
            // are taken; any other size is ignored. A folder whose files cannot be listed is
            // logged here, so the parent goes on with its other subfolders.
            try {
                foreach (var file in directory.GetFiles())
                    if ((file.Extension.ToLowerInvariant() == ".dsk" | file.Extension.ToLowerInvariant() == ".tidisk") && 
                        (file.Length == 92160L |
                         file.Length == 184320L |
                         file.Length == 368640L |
                         file.Length == 409600L)) {
                        
                        IndexDiskImages.IndexDisk(log, file, writer, searcher);
                    }
            }catch (UnauthorizedAccessException uax) {
                log.Warn(uax.Message);
            }
        }
    }
}
