using System;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Web99.UI;
using System.Linq;
using Lucene.Net.Documents;
using Field = Lucene.Net.Documents.Field;

// The index can contain duplicates Disk Images or TiFiles that are essentually the same bits but
// have different characteristics such as filenames. It is desirable to have a clear repository of
// the DISK, DISKFILERECORD, TIFILE, TIFILEBINARY documents. In each of the routines below, the
// unchecked documents of each type are rewritten by their unique hash, so that documents sharing
// that hash are replaced by a single one. At this point the 'Unchecked' field is removed from the
// document in question.

namespace Web99.Index.Creation.FindDuplicates {
	/// <summary>
	/// Removes duplicate DiskImage and TIFile documents from an index.
	/// </summary>
	public static class IndexFindDuplicates {

		/// <summary>
		/// Each pass replaces the searcher because a new reader is needed to see the previous
		/// pass's commits.
		/// </summary>
		internal static IndexSearcher EliminateDuplicates(LogWindow log, IndexWriter writer, IndexSearcher searcher) {
			// the order of these statements is also the order in which the values are displayed.
			searcher = EliminateDuplicateEntries(log, writer, searcher, "DISK", "DISKHASH");
			// The passes run one document type at a time, and each uses its own hash field as the
			// update key.
			searcher = EliminateDuplicateEntries(log, writer, searcher, "DISKFILERECORD", "DISKFILERECORDHASH");
			searcher = EliminateDuplicateEntries(log, writer, searcher, "TIFILE", "TIFILEHASH");
			searcher = EliminateDuplicateEntries(log, writer, searcher, "TIFILEBINARY", "TIFILEBINARYHASH");

			log.NoType("TI-99 content optimizing...");
			// ForceMerge merges segments and drops the deleted copies left by UpdateDocument before
			// the final commit.
			writer.ForceMerge(1);
			writer.Commit();
			// The old searcher no longer reflects the optimized index, so callers must use the
			// returned one.
			searcher = new IndexSearcher(writer.GetReader(true));
			log.NoType("TI-99 content optimizing finished.\r\nYou can close this window now.");
			return searcher;
		}

		private static IndexSearcher EliminateDuplicateEntries(LogWindow log, IndexWriter writer, IndexSearcher searcher, string documenttype, string uniquefieldname) {

			log.NoType("Starting to search for unchecked " + documenttype);
			var query = new BooleanQuery();
			query.Add(new TermQuery(new Term("DOCUMENTTYPE", documenttype)), Occur.MUST);
			query.Add(new TermQuery(new Term("UNCHECKED", "1")), Occur.MUST);
			// MaxDoc as the limit returns every unchecked document of this type in one batch.
			var result = searcher.Search(query, searcher.IndexReader.MaxDoc);
			log.NoType("The index consists of " + result.TotalHits + " unchecked " + documenttype + " Documents.");			

			foreach (var resultDoc in result.ScoreDocs) {
				// Stored documents come back with numeric fields as plain strings, so they are
				// rebuilt before being rewritten.
				var doc = searcher.Doc(resultDoc.Doc);

				// can't avoid this. The FIELD type doesn't convert well into
				// numeric field types to enable us to use the sort method.
				// This is a pain as the following line can't forgo the ChangeFieldToNumericField method and revert to a simple one line instead.
				doc = ChangeFieldToNumericField(doc, "DISKSIZE");
				doc = ChangeFieldToNumericField(doc, "SECTORSFREE");
				doc = ChangeFieldToNumericField(doc, "SECTORSUSED");
				doc = ChangeFieldToNumericField(doc, "FILESIZE");
				doc = ChangeFieldToNumericField(doc, "SECTORS");
				doc = ChangeFieldToNumericField(doc, "EOF");
				doc = ChangeFieldToNumericField(doc, "RECORDSPERSECTOR");
				doc = ChangeFieldToNumericField(doc, "LEVEL3RECORDS");
				// UpdateDocument deletes every document holding this hash and adds this one, which
				// collapses duplicates to one entry.
				var term = new Term(uniquefieldname, doc.Get(uniquefieldname));

				// With the UNCHECKED marker removed, the rewritten document is not picked up again
				// on a later run.
				doc.RemoveField("UNCHECKED");
				writer.UpdateDocument(term, doc);
			}

			// this ensures a commit does not happen if there are no new documents to be committed.
			if (result.TotalHits > 0) {
				writer.Commit();
				searcher = new IndexSearcher(writer.GetReader(true));
			}

			return searcher;
		}

		private static Document ChangeFieldToNumericField(Document doc, string fieldname) {
			var field = doc.GetField(fieldname);

			// no point doing this if the field doesn't exist. E.g when the document type is a TIFILE, 'SECTORSFREE' and 'SECTORSUSED' won't exist.
			if (field != null) {
				doc.RemoveField(fieldname);
				// int.Parse throws on a non-numeric stored value; the field is stored and indexed
				// as an int so that sorting and numeric ranges work.
				doc.Add(new Int32Field(fieldname, int.Parse(field.GetStringValue()), Field.Store.YES));
			}

			return doc;
		}
	}
}
