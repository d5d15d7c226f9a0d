/*
 * Turns disk, disk-clone, file-record, TI-file and file-binary entities into Lucene documents, one
 * builder per kind, each tagged with a DOCUMENTTYPE value so queries can select a kind. The
 * documents are linked by hash strings. A clone's DISKREFERENCE and a record's DISKMEMBEROF carry
 * the disk hash stored as DISKHASH. A record's TIFILEREFERENCE carries TIFILEHASH.
 * TIFILEBINARYREFERENCE on records and TI files carries TIFILEBINARYHASH. Hashes and flags use
 * NOT_ANALYZED fields, so they match only as exact whole terms; names, paths and source text are
 * ANALYZED by the writer's analyzer.
 */
using Lucene.Net.Documents;
using Web99.TI99.FileSystem.Entities;

namespace Web99.Index.Documents
{
    public static class LuceneDocuments
    {
        /// <summary>
        /// Create Lucene DISKCLONE-Document.
        /// </summary>
        /// <returns>Document</returns>
        public static Document DiskClone(DiskClone diskClone)
        {
            var diskCloneDocument = new Document();
            // Clones have no UNCHECKED field, unlike the other four kinds, and no numeric fields;
            // DISKNAME and its bytes are copied from the referenced disk.
            diskCloneDocument.Add(new Field("DOCUMENTTYPE", "DISKCLONE", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            diskCloneDocument.Add(new Field("DISKREFERENCE", diskClone.Disk.DiskHash, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            diskCloneDocument.Add(new Field("PATH", diskClone.DiskPath, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            diskCloneDocument.Add(new Field("DISKNAME", diskClone.Disk.DiskName, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            // StoredField keeps the raw name bytes for retrieval only; they are not indexed and
            // cannot be searched.
            diskCloneDocument.Add(new StoredField("DISKNAME-BYTEFORMAT", diskClone.Disk.DiskNameByteArray));
            return diskCloneDocument;
        }

        /// <summary>
        /// Create Lucene DISK-Document.
        /// </summary>
        /// <returns>Document</returns>
        public static Document Disk(Disk disk)
        {
            var diskDocument = new Document();
            diskDocument.Add(new Field("DOCUMENTTYPE", "DISK", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            diskDocument.Add(new Field("DISKHASH", disk.DiskHash, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            diskDocument.Add(new Field("DISKNAME", disk.DiskName, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            diskDocument.Add(new StoredField("DISKNAME-BYTEFORMAT", disk.DiskNameByteArray));
            // Int32Field indexes the number as well as storing it, so range queries on sizes and
            // sector counts work.
            diskDocument.Add(new Int32Field("DISKSIZE", disk.DiskSize, Field.Store.YES));
            diskDocument.Add(new Int32Field("SECTORSFREE", disk.SectorsFree, Field.Store.YES));
            diskDocument.Add(new Int32Field("SECTORSUSED", disk.SectorsUsed, Field.Store.YES));
            // The value's text is upper-cased, so exact-term queries on CORRECTVIB must use the
            // upper-case form.
            diskDocument.Add(new Field("CORRECTVIB", disk.CorrectVib.ToString().ToUpper(), Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            // Every new DISK document gets the fixed UNCHECKED value "1"; records, TI files and
            // binaries get the same marker.
            diskDocument.Add(new Field("UNCHECKED", "1", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            return diskDocument;
        }

        /// <summary>
        /// Index Disk File Record to Lucene Document.
        /// </summary>
        /// <returns>Document</returns>
        public static Document DiskFileRecord(FileDescriptorRecord record)
        {
            // Create DiskFileRecord document
            var diskFileRecordDoc = new Document();
            diskFileRecordDoc.Add(new Field("DOCUMENTTYPE", "DISKFILERECORD", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            diskFileRecordDoc.Add(new Field("DISKMEMBEROF", record.DiskHash, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            diskFileRecordDoc.Add(new Field("TIFILEREFERENCE", record.TiFile.TiFileHash, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            // FILEPROTECTION is the upper-cased text of the record's protection value, matched as
            // one exact term.
            diskFileRecordDoc.Add(new Field("FILEPROTECTION", record.FileProtection.ToString().ToUpper(), Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            diskFileRecordDoc.Add(new Field("DISKFILERECORDHASH", record.DiskFileRecordHash, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            diskFileRecordDoc.Add(new Field("UNCHECKED", "1", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            diskFileRecordDoc.Add(new Field("FILENAME", record.TiFile.FileName, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            diskFileRecordDoc.Add(new StoredField("FILENAME-BYTEFORMAT", record.TiFile.FileNameByteArray));
            // Here DISKNAME is NOT_ANALYZED, unlike on DISK and DISKCLONE documents, so on records
            // it matches only the whole name exactly as given.
            diskFileRecordDoc.Add(new Field("DISKNAME", record.DiskName, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            diskFileRecordDoc.Add(new StoredField("DISKNAME-BYTEFORMAT", record.DiskNameByteArray));
            // TIFILEBINARYREFERENCE lets a record reach the binary's hash directly, without going
            // through the TIFILE document.
            diskFileRecordDoc.Add(new Field("TIFILEBINARYREFERENCE", record.TiFile.TiFileBinary.TiFileBinaryHash, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));

            return diskFileRecordDoc;
        }

        /// <summary>
        /// Index TIFILE to Lucene Document.
        /// </summary>
        /// <returns>Document</returns>
        public static Document TiFile(TiFile tifile)
        {
            var tiFileDocument = new Document();
            tiFileDocument.Add(new Field("DOCUMENTTYPE", "TIFILE", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            tiFileDocument.Add(new Field("TIFILEBINARYREFERENCE", tifile.TiFileBinary.TiFileBinaryHash, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            tiFileDocument.Add(new Field("FILENAME", tifile.FileName, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            tiFileDocument.Add(new StoredField("FILENAME-BYTEFORMAT", tifile.FileNameByteArray));
            // SECTORS, TYPE and FILESIZE are read from the attached binary, not from the TI file
            // itself.
            tiFileDocument.Add(new Int32Field("SECTORS", tifile.TiFileBinary.Sectors, Field.Store.YES));
            tiFileDocument.Add(new Field("TYPE", tifile.TiFileBinary.Type, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            tiFileDocument.Add(new Field("TIFILEHASH", tifile.TiFileHash, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            tiFileDocument.Add(new Field("UNCHECKED", "1", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            tiFileDocument.Add(new Int32Field("FILESIZE", tifile.TiFileBinary.FileSize, Field.Store.YES));

            // SOURCE is added only when there is source text; for a null or empty value the field
            // is left out, so queries on SOURCE cannot match such files.
            if (!string.IsNullOrEmpty(tifile.TiFileBinary.SourceText))
            {
                tiFileDocument.Add(new Field("SOURCE", tifile.TiFileBinary.SourceText, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            }

            return tiFileDocument;
        }

        /// <summary>
        /// Index TiFile to Lucene Document.
        /// </summary>
        /// <returns>Document</returns>
        public static Document TiFileBinary(TiFile tifile)
        {
            // Create TIFILEBINARY document
            var tifileBinaryDocument = new Document();
            // Takes a TiFile but reads only its TiFileBinary; the document carries the content and
            // its logical-record counts, found again through TIFILEBINARYHASH.
            tifileBinaryDocument.Add(new Field("DOCUMENTTYPE", "TIFILEBINARY", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            // BINARY holds the raw content bytes, stored but not searchable.
            tifileBinaryDocument.Add(new StoredField("BINARY", tifile.TiFileBinary.Binary));
            tifileBinaryDocument.Add(new Int32Field("EOF", tifile.TiFileBinary.LogicalRecords.EndOfFileOffset, Field.Store.YES));
            tifileBinaryDocument.Add(new Int32Field("RECORDSPERSECTOR", tifile.TiFileBinary.LogicalRecords.NumberOfRecordsPerAu, Field.Store.YES));
            tifileBinaryDocument.Add(new Int32Field("LEVEL3RECORDS", tifile.TiFileBinary.LogicalRecords.NumberOfLevel3Records, Field.Store.YES));
            tifileBinaryDocument.Add(new Field("TIFILEBINARYHASH", tifile.TiFileBinary.TiFileBinaryHash, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            tifileBinaryDocument.Add(new Field("UNCHECKED", "1", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            return tifileBinaryDocument;
        }
    }
}
