using System;
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Web99.Index.Analyzer;
using Web99.Index.Documents;
using Web99.Index.Documents.Add;
using Web99.TI99.FileSystem.Entities;
using Field = Lucene.Net.Documents.Field;
using Web99.TI99.FileSystem.GetData;

namespace Web99.Index.Creation {
	/// <summary>
	/// Extracts information from Ti Files.
	/// </summary>
	public static class IndexTiFiles {

		/// <summary>
		/// Extracts information from the TI Files of a specified Ti Disk.
		/// </summary>
		/// <param name="disk">The Ti Disk containing the Ti Files to be processesed.</param>
		/// <param name="writer">The Index Writer used to write the index.</param>
		/// <param name="searcher">The Index Searcher used to search existing documents.</param>
		public static void Process(Disk disk, IndexWriter writer, IndexSearcher searcher) {
			try {
				foreach (FileDescriptorRecord fdr in disk.Files) {

					// The file-record hash is the outermost check: if the record is already
					// indexed, its binary and file documents are not checked either.
					var result = searcher.Search(new TermQuery(new Term("DISKFILERECORDHASH", fdr.DiskFileRecordHash)), 1);
					if (result.TotalHits < 1) {

						// DiskFileRecord
						writer.AddDocument(LuceneDocuments.DiskFileRecord(fdr), new TiFileAnalyzer());

						// TiFileBinary
						result = searcher.Search(new TermQuery(new Term("TIFILEBINARYHASH", fdr.TiFile.TiFileBinary.TiFileBinaryHash)), 1);
						// The searcher does not see documents added in this run, so duplicates
						// within one run can still be added; they are merged later by hash.
						if (result.TotalHits < 1) {
							writer.AddDocument(LuceneDocuments.TiFileBinary(fdr.TiFile), new TiFileAnalyzer());
						}

						// Ti File
						result = searcher.Search(new TermQuery(new Term("TIFILEHASH", fdr.TiFile.TiFileHash)), 1);
						if (result.TotalHits < 1) {
							writer.AddDocument(LuceneDocuments.TiFile(fdr.TiFile), new TiFileAnalyzer());
						}

					}
				}
			}
			catch (FileNotFoundException) {
			}
			catch (UnauthorizedAccessException) {
			}
			catch (IOException) {
			}
		}
	}
}
