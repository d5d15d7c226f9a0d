using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Index;
using System.IO;
using Lucene.Net.Documents;
using System;
using Lucene.Net.Search;
using Web99.Index.Analyzer;
using Web99.Index.Creation;
using Web99.Index.Tokenizer;
using Web99.TI99.FileSystem.Entities;
using Web99.TI99.FileSystem.GetData;

namespace Web99.Index.Documents.Add {
	/// <summary>
	/// Methods related to adding documents to an index.
	/// </summary>
	public static class AddDocument {

		/// <summary>
		/// Adds Disk to the index. Everything linked to the disk will also be added, such as all the ti files.
		/// </summary>
		/// <param name="disk">The disk to add to the Document.</param>
		/// <param name="writer">The Index Writer object.</param>
		/// <param name="searcher">The Index Searcher object.</param>
		public static void AddDisk(Disk disk, IndexWriter writer, IndexSearcher searcher) {
			// The disk document is added before its files; the files are filtered per item by hash
			// in IndexTiFiles.Process.
			writer.AddDocument(LuceneDocuments.Disk(disk), new TiFileAnalyzer());
			IndexTiFiles.Process(disk, writer, searcher);
		}

		/// <summary>
		/// Adds a DiskClone to the index.
		/// </summary>
		/// <param name="diskClone">The TI99 DiskClone object.</param>
		/// <param name="writer">The Index Writer object.</param>
		public static void AddDiskClone(DiskClone diskClone, IndexWriter writer) {
			// Adds unconditionally; callers must check for an existing PATH first.
			writer.AddDocument(LuceneDocuments.DiskClone(diskClone), new TiFileAnalyzer());
		}

		/// <summary>
		/// Adds a Disk File Record to the Index.
		/// </summary>
		/// <param name="fileDescriptorRecord">A TI99 File Descriptor Record</param>
		/// <param name="writer">The Index Writer object.</param>
		public static void AddDiskFileRecord(FileDescriptorRecord fileDescriptorRecord, IndexWriter writer) {
			writer.AddDocument(LuceneDocuments.DiskFileRecord(fileDescriptorRecord), new TiFileAnalyzer());
		}

		/// <summary>
		/// Adds a TI File to the Index.
		/// </summary>
		/// <param name="tiFile">A TI99 File.</param>
		/// <param name="writer">The Index Writer object.</param>
		public static void AddTiFile(TiFile tiFile, IndexWriter writer) {
			writer.AddDocument(LuceneDocuments.TiFile(tiFile), new TiFileAnalyzer());
		}

		/// <summary>
		/// Adds a TI File Binary to the Index
		/// </summary>
		/// <param name="tiFile">The TI File containing the TI File Binary.</param>
		/// <param name="writer">The Index Writer object.</param>
		public static void AddTiFileBinary(TiFile tiFile, IndexWriter writer) {
			writer.AddDocument(LuceneDocuments.TiFileBinary(tiFile), new TiFileAnalyzer());
		}
	}
}
