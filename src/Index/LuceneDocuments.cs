/*
 * Turns the disk-image model objects into Lucene documents, with one builder per record kind: a
 * disk clone, a disk, a file entry on a disk, a TI file and its raw binary. Every document carries
 * a DOCUMENTTYPE tag that tells the kinds apart in one shared index. Hash fields link the kinds
 * together: a clone's DISKREFERENCE and a file entry's DISKMEMBEROF hold a disk's hash,
 * TIFILEREFERENCE holds a TI file's hash, and TIFILEBINARYREFERENCE holds a binary's hash. The
 * builders only read their argument and keep no state.
 */
using System;
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Web99.TI99.FileSystem;
using Directory = System.IO.Directory;
using Field = Lucene.Net.Documents.Field;
using Version = Lucene.Net.Util.Version;

namespace Web99.Index {
    public static class LuceneDocuments {

        /// <summary>
        /// Builds the document for one place a disk image was found. It repeats the disk's name and
        /// sector counts but, unlike the other builders, adds no UNCHECKED flag.
        /// </summary>
        public static Document DiskClone(DiskClone diskClone) {
            var luceneDocuments = new Document();

            // NOT_ANALYZED keeps the tag as one exact term, so a term query on DOCUMENTTYPE
            // selects a single kind.
            luceneDocuments.Add(new Field("DOCUMENTTYPE", "DISKCLONE", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));

            // Links the clone to the disk document whose DISKHASH holds the same hash.
            luceneDocuments.Add(new Field("DISKREFERENCE", diskClone.Disk.DiskHash, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            luceneDocuments.Add(new Field("PATH", diskClone.DiskPath, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));

            luceneDocuments.Add(new Field("DISKNAME", diskClone.Disk.DiskName, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            // A precision step of Int32.MaxValue is larger than the 32 bits of an int, so Lucene
            // indexes each value as one full-precision term, with no extra lower-precision terms
            // for range queries.
            luceneDocuments.Add(new NumericField("DISKSIZE", Int32.MaxValue, Field.Store.YES, true).SetIntValue(diskClone.Disk.DiskSize));
            luceneDocuments.Add(new NumericField("SECTORSFREE", Int32.MaxValue, Field.Store.YES, true).SetIntValue(diskClone.Disk.SectorsFree));
            luceneDocuments.Add(new NumericField("SECTORSUSED", Int32.MaxValue, Field.Store.YES, true).SetIntValue(diskClone.Disk.SectorsUsed));
            
            return luceneDocuments;
        }

        /// <summary>
        /// Builds the document for one distinct disk image, keyed by its content hash in DISKHASH.
        /// </summary>
        public static Document Disk(TI99.FileSystem.Disk disk) {
            var luceneDocuments = new Document();

           luceneDocuments.Add(new Field("DOCUMENTTYPE", "DISK", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));

            luceneDocuments.Add(new Field("DISKHASH", disk.DiskHash, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            luceneDocuments.Add(new Field("DISKNAME", disk.DiskName, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            luceneDocuments.Add(new NumericField("DISKSIZE", Int32.MaxValue, Field.Store.YES, true).SetIntValue(disk.DiskSize));
            luceneDocuments.Add(new NumericField("SECTORSFREE", Int32.MaxValue, Field.Store.YES, true).SetIntValue(disk.SectorsFree));
            luceneDocuments.Add(new NumericField("SECTORSUSED", Int32.MaxValue, Field.Store.YES, true).SetIntValue(disk.SectorsUsed));
            // A bool prints as True or False, so this stores TRUE or FALSE as one exact term.
            luceneDocuments.Add(new Field("CORRECTVIB", disk.CorrectVib.ToString().ToUpper(), Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            // The file entry, TI file and binary builders set this flag too, always as the exact
            // term 1.
            luceneDocuments.Add(new Field("UNCHECKED", "1", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));

            return luceneDocuments;
        }

        /// <summary>
        /// Builds the document for one directory entry on a disk and joins it to the disk
        /// (DISKMEMBEROF), the TI file (TIFILEREFERENCE) and the binary (TIFILEBINARYREFERENCE). It
        /// also repeats the file's name, type, sector count and size, so these can be read straight
        /// from the entry's document.
        /// </summary>
        public static Document DiskFileRecord(FileDescriptorRecord record) {
            var luceneDocuments = new Document();

            luceneDocuments.Add(new Field("DOCUMENTTYPE", "DISKFILERECORD", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));

            luceneDocuments.Add(new Field("DISKMEMBEROF", record.DiskHash, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            luceneDocuments.Add(new Field("TIFILEREFERENCE", record.TiFile.TiFileHash, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));

            luceneDocuments.Add(new Field("FILEPROTECTION", record.FileProtection.ToString().ToUpper(), Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));

            luceneDocuments.Add(new Field("DISKFILERECORDHASH", record.DiskFileRecordHash, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));

            luceneDocuments.Add(new Field("UNCHECKED", "1", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));


            luceneDocuments.Add(new Field("FILENAME", record.TiFile.FileName, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            luceneDocuments.Add(new NumericField("SECTORS", Int32.MaxValue, Field.Store.YES, true).SetIntValue(record.TiFile.TiFileBinary.Sectors));
            luceneDocuments.Add(new Field("TYPE", record.TiFile.TiFileBinary.Type, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            // Here the disk name is kept as one exact term, whereas the disk and clone builders
            // analyze it.
            luceneDocuments.Add(new Field("DISKNAME", record.DiskName, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            luceneDocuments.Add(new Field("TIFILEBINARYREFERENCE", record.TiFile.TiFileBinary.TiFileBinaryHash, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            luceneDocuments.Add(new NumericField("FILESIZE", Int32.MaxValue, Field.Store.YES, true).SetIntValue(record.TiFile.TiFileBinary.FileSize));
            
            return luceneDocuments;
        }

        /// <summary>
        /// Builds the document for one TI file, identified by TIFILEHASH and linked to its content
        /// through TIFILEBINARYREFERENCE.
        /// </summary>
        public static Document TiFile(TI99.FileSystem.TiFile tifile) {
            var luceneDocuments = new Document();

            luceneDocuments.Add(new Field("DOCUMENTTYPE", "TIFILE", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));

            luceneDocuments.Add(new Field("TIFILEBINARYREFERENCE", tifile.TiFileBinary.TiFileBinaryHash, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));

            luceneDocuments.Add(new Field("FILENAME", tifile.FileName, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            luceneDocuments.Add(new NumericField("SECTORS", Int32.MaxValue, Field.Store.YES, true).SetIntValue(tifile.TiFileBinary.Sectors));
            luceneDocuments.Add(new Field("TYPE", tifile.TiFileBinary.Type, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            luceneDocuments.Add(new Field("TIFILEHASH", tifile.TiFileHash, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            luceneDocuments.Add(new Field("UNCHECKED", "1", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            luceneDocuments.Add(new NumericField("FILESIZE", Int32.MaxValue, Field.Store.YES, true).SetIntValue(tifile.TiFileBinary.FileSize));

            // SOURCE is added only when the binary has non-empty source text, so documents without
            // it have no SOURCE field at all.
            if (!String.IsNullOrEmpty(tifile.TiFileBinary.SourceText)) {
                luceneDocuments.Add(new Field("SOURCE", tifile.TiFileBinary.SourceText, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            }
            return luceneDocuments;
        }

        /// <summary>
        /// Takes the TI file but reads only its binary, building the document that holds the raw
        /// bytes.
        /// </summary>
        public static Document TiFileBinary(TI99.FileSystem.TiFile tifile) {
            var luceneDocuments = new Document();

            luceneDocuments.Add(new Field("DOCUMENTTYPE", "TIFILEBINARY", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            // The byte-array constructor stores the bytes without indexing them, so they can be
            // read back but not searched.
            luceneDocuments.Add(new Field("BINARY", tifile.TiFileBinary.Binary, Field.Store.YES));
            luceneDocuments.Add(new Field("TIFILEBINARYHASH", tifile.TiFileBinary.TiFileBinaryHash, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            luceneDocuments.Add(new Field("UNCHECKED", "1", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));

            return luceneDocuments;
        }
    }
}
