/*
 * Indexes one disk image file by reading it into a DiskClone and adding the clone and, if new, its
 * disk and files to the index. The searcher is used to skip an image path or disk content that is
 * already indexed. I/O failures while reading are logged as warnings and the image is skipped.
 */
using System;
using System.IO;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Web99.TI99.FileSystem;
using Web99.UI;

namespace Web99.Index
{
    /// <summary>
    /// Methods for indexing Disk Images
    /// </summary>
    public static class IndexDiskImages
    {
        #region Methods

        public static void IndexDisk(LogWindow log, FileInfo file, IndexWriter writer, IndexSearcher searcher)
        {
            try
            {
                var diskClone = new DiskClone(file);

                // An image whose volume is marked bad adds nothing to the index, not even its
                // path.
                if (diskClone.Disk.BadVolume) return;

                // With an empty index no lookup can hit, so both documents are added without
                // searching.
                if (writer.NumDocs() == 0)
                {
                    AddDocument.AddDiskClone(diskClone, writer);
                    AddDocument.AddDisk(diskClone.Disk, writer, searcher);
                }
                else
                {
                    // Check if we already have this file in our index; the analyzer stores PATH
                    // upper-cased.
                    var hits = searcher.Search(new TermQuery(new Term("PATH", diskClone.DiskPath.ToUpper())), 1);
                    if (hits.TotalHits < 1)
                    {
                        AddDocument.AddDiskClone(diskClone, writer);
                    }
                    else
                    {
                        // We have the file already in our Index!
                        return;
                    }

                    // Two copies of the same image at different paths: the second path has no PATH
                    // hit, so its clone is added, but its DISKHASH hits, so the disk and files are
                    // not added again.
                    hits = searcher.Search(new TermQuery(new Term("DISKHASH", diskClone.Disk.DiskHash)), 1);
                    if (hits.TotalHits < 1)
                    {
                        AddDocument.AddDisk(diskClone.Disk,writer, searcher);
                    }
                }
            }
            catch (FileNotFoundException)
            {
                // Each catch logs and returns, so one unreadable image does not stop the caller
                // from going on to the next.
                log.Warn("filenotfoundexception " + file);
            }
            catch (UnauthorizedAccessException)
            {
                log.Warn("unauthorizedaccessexception " + file);
            }
            catch (IOException)
            {
                log.Warn("general io exception " + file);
            }
        }
        #endregion
    }
}
