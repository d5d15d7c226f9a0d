/*
 * Thin wrappers that turn disk images, disk clones, file descriptor records and TI files into
 * Lucene documents through LuceneDocuments and add them to the caller's IndexWriter, each with a
 * new TiFileAnalyzer. AddDisk is the one path that fans out further, handing the disk to
 * IndexTiFiles so its files are added too.
 */
using System;
using Lucene.Net.Index;
using Web99.TI99.FileSystem;

namespace Web99.Index
{
    /// <summary>
    /// Methods for adding a document to the Lucene Index
    /// </summary>
    public static class AddDocument
    {
        #region Methods

        /// <summary>
        /// The disk document is written before its files, and the searcher is passed on so
        /// IndexTiFiles can skip records whose hashes are already indexed; nothing is committed
        /// here.
        /// </summary>
        public static void AddDisk(Disk disk, IndexWriter writer, Lucene.Net.Search.IndexSearcher searcher)
        {
            // Adding Disk Information so we will have access to Physical Disk Information
            writer.AddDocument(LuceneDocuments.Disk(disk), new Index.TiFileAnalyzer());

            // Inserting TI Files.
            IndexTiFiles.Process(disk, writer, searcher);
        }

        public static void AddDiskClone(DiskClone diskClone, IndexWriter writer)
        {
            writer.AddDocument(LuceneDocuments.DiskClone(diskClone), new Index.TiFileAnalyzer());
        }

        public static void AddDiskFileRecord(FileDescriptorRecord fileDescriptorRecord, IndexWriter writer)
        {
            writer.AddDocument(LuceneDocuments.DiskFileRecord(fileDescriptorRecord), new Index.TiFileAnalyzer());
        }

        public static void AddTiFile(TiFile tiFile, IndexWriter writer)
        {
            writer.AddDocument(LuceneDocuments.TiFile(tiFile), new TiFileAnalyzer());
        }

        public static void AddTiFileBinary(TiFile tiFile, IndexWriter writer)
        {
            writer.AddDocument(LuceneDocuments.TiFileBinary(tiFile), new TiFileAnalyzer());
        }

        #endregion
    }
}
