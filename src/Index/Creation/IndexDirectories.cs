/*
 * Walks a folder tree, hands each disk-image file it finds to the disk indexer, then merges and
 * commits the Lucene index and opens a fresh searcher over it. IndexRootDirectory is the entry
 * point. It clears the log, writes a "? " marker, checks the path and calls the recursive
 * IndexDirectory, which rewrites the log text after that marker with the folder being scanned.
 * Every call shares the one writer. The searcher is only passed along and is replaced once, after
 * the commit.
 */
using System;
using System.Diagnostics;
using System.IO;
using Web99.UI;
using Lucene.Net.Index;
using Lucene.Net.Search;

namespace Web99.Index.Creation
{
    public static class IndexDirectories
    {
        [System.STAThread]
        internal static IndexSearcher IndexRootDirectory(LogWindow log, DirectoryInfo appendDir, IndexWriter writer, IndexSearcher searcher)
        {
            var timer = new Stopwatch();
            timer.Start();
            log.Clear();
            log.NoType("Scanning Directory\r\n? ");
            var pathExists = File.Exists(appendDir.FullName) || Directory.Exists(appendDir.FullName);

            if (pathExists == false)
            {
                log.Warn("Document directory '" + appendDir.FullName + "' does not exist or is not readable, please check the path");
                // A missing path ends this scan, and the caller keeps its searcher.
                return searcher;
            }
            // An IOException from the scan, merge or commit is logged, the remaining steps are
            // skipped, and the searcher passed in is returned.
            try
            {
                IndexDirectory(log, appendDir, writer, searcher);
                timer.Stop();
                log.NoType(string.Format("Elapsed={0}", timer.Elapsed));
                log.NoType("Lucene Index Optimizing...");
                // ForceMerge runs before Commit, so the committed index is the merged one.
                writer.ForceMerge(1);
                log.NoType("Lucene Index Commit...");
                writer.Commit();
                // GetReader(true) opens a near-real-time reader from the writer with deletes
                // applied, so the new searcher sees what was just committed.
                searcher = new IndexSearcher(writer.GetReader(true));
                log.NoType("You can click on 'Find Duplicates' now.");
            }
            catch (IOException ie)
            {
                log.Warn(" caught a " + ie.GetType() + "\n with message: " + ie.Message);
            }
            return searcher;
        }

        private static void IndexDirectory(LogWindow log, DirectoryInfo directory, IndexWriter writer, IndexSearcher searcher)
        {
            try
            {
                // Keeps the log text up to the '?' marker and the space after it, then adds this
                // folder, so only the current path shows. For "Scanning Directory\r\n?
                // C:\old\r\n", '?' is at index 20, Substring(0, 22) keeps "Scanning Directory\r\n?
                // ", and the new path replaces C:\old.
                var text = new System.Text.StringBuilder(log.Text.Substring(0, log.Text.IndexOf('?') + 2));
                text.AppendFormat("{0}\r\n", directory.FullName);
                log.Text = text.ToString();
                // Refresh repaints at once, because the whole scan runs synchronously inside this
                // call.
                log.Refresh();
                var directories = directory.GetDirectories();

                foreach (var subDirectory in directories)
                {
                    // Hidden, system and temporary folders are skipped with everything under them;
                    // subfolders are walked depth-first before this folder's files.
                    if ((subDirectory.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden && (subDirectory.Attributes & FileAttributes.System) != FileAttributes.System && (subDirectory.Attributes & FileAttributes.Temporary) != FileAttributes.Temporary)
                    {
                        // The inner catch lets the remaining sibling folders be scanned when one
                        // subfolder denies access. The outer catch covers GetDirectories itself,
                        // and the file loop below still runs in either case.
                        try
                        {
                            IndexDirectory(log, subDirectory, writer, searcher);
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            log.Warn(ex.Message);
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                log.Warn(ex.Message);
            }

            try
            {
                var files = directory.GetFiles();
                foreach (var file in files)
                {
                    // Extensions compare case-insensitively. The sizes are 360, 720, 1440 and 1600
                    // sectors of 256 bytes.
                    if ((file.Extension.ToLowerInvariant() == ".dsk" || (file.Extension.ToLowerInvariant() == ".tidisk")) 
                        && (file.Length == 92160 || file.Length == 184320 || file.Length == 368640 || file.Length == 409600))
                    {
                        // Hit only clearcut Disk Images with dsk or tidisk extension and one of the standard file sizes!
                        IndexDiskImages.IndexDisk(log, file, writer, searcher);
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                log.Warn(ex.Message);
            }
        }
    }
}
