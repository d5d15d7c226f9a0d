using System;
using Lucene.Net.Analysis;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Web99.TI99.FileSystem;

namespace Web99.Index
{
    /// <summary>
    ///     Methods for indexing TI99.4a TiFiles
    /// </summary>
    public static class IndexTiFiles
    {
        #region Methods

        /// <summary>
        /// Adds a disk's file records, and the binaries and TI files they point to, skipping any
        /// whose hash is already in the index.
        /// </summary>
        public static void Process(Disk disk, IndexWriter writer, IndexSearcher searcher)
        {
            try
            {
                // Adding TI files
                foreach (FileDescriptorRecord fdr in disk.Files)
                {
                    // Do we have already that DISKFILERECORD in our index?
                    TopDocs num = searcher.Search(new TermQuery(new Term("DISKFILERECORDHASH",fdr.DiskFileRecordHash)), 1);
                    // The searcher does not see documents added earlier in this same run, so
                    // duplicates within one run get through here and are merged later by hash.
                    if (num.TotalHits < 1)
                    {
                        writer.AddDocument(LuceneDocuments.DiskFileRecord(fdr), new TiFileAnalyzer());

                        // Do we have already that TIFILEBINARY in our index?
                        num = searcher.Search(new TermQuery(new Term("TIFILEBINARYHASH",fdr.TiFile.TiFileBinary.TiFileBinaryHash)), 1);
                        // Binary and TI file are only checked when the file record is new, so a
                        // known record never adds either of them again.
                        if (num.TotalHits < 1)
                        {
                            writer.AddDocument(LuceneDocuments.TiFileBinary(fdr.TiFile), new TiFileAnalyzer());
                        }

                        // Do we have already that TIFILE in our index?
                        num = searcher.Search(new TermQuery(new Term("TIFILEHASH", fdr.TiFile.TiFileHash)), 1);
                        if (num.TotalHits < 1)
                        {
                            writer.AddDocument(LuceneDocuments.TiFile(fdr.TiFile), new TiFileAnalyzer());
                        }
                    }
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                // We way have some stale file in there, doesnt throws off the actual execution
                // so, we are fine..
            }
            catch (UnauthorizedAccessException)
            {
                // Let's skip this file/diskimage
            }
            catch (System.IO.IOException)
            {
                // Looks like the file isn't there anymore.
                // Let's skip this file/diskimage
            }
        }

        #endregion
    }
}
