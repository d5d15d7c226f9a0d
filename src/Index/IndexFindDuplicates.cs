using System;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Web99.UI;

namespace Web99.Index
{
    /// <summary>
    ///     Methods for finding deleting duplicates from Lucene
    /// </summary>
    public static class IndexFindDuplicates
    {
        #region Methods

        /// <summary>
        /// Runs the per-type pass for disks, file records, TI files and binaries in turn, passing
        /// each pass's searcher on to the next so each one sees the writes already committed.
        /// </summary>
        internal static IndexSearcher EliminateDuplicates(LogWindow log, IndexWriter writer, IndexSearcher searcher)
        {
            searcher = EliminateDuplicateEntries(log, writer, searcher, "DISK", "DISKHASH");
            searcher = EliminateDuplicateEntries(log, writer, searcher, "DISKFILERECORD", "DISKFILERECORDHASH");
            searcher = EliminateDuplicateEntries(log, writer, searcher, "TIFILE", "TIFILEHASH");
            // The returned searcher is dropped because a fresh one is built after the optimize
            // below.
            EliminateDuplicateEntries(log, writer, searcher, "TIFILEBINARY", "TIFILEBINARYHASH");

            log.NoType("TI-99 content optimizing...");
            // Optimize merges segments, which can renumber documents, so any searcher opened
            // before this point holds stale document ids.
            writer.Optimize();
            writer.Commit();

            // Optimizing might have changed the identifiers of the documents
            // Therefore, we will create a new IndexSearcher to get the latest
            // View on the documents and make sure we have accurate identifiers.
            searcher = new IndexSearcher(writer.GetReader());

            log.NoType("TI-99 content optimizing finished.\r\nYou can close this window now.");

            return searcher;
        }

        /// <summary>
        /// Finds every document of the given type still flagged UNCHECKED and rewrites it with
        /// numeric fields and without the flag, keyed on the hash field.
        /// </summary>
        private static IndexSearcher EliminateDuplicateEntries(LogWindow log, IndexWriter writer,
            IndexSearcher searcher, string documenttype, string uniquefieldname)
        {
            log.NoType(string.Format("Starting to search for unchecked {0}", documenttype));

            var booleanquery = new BooleanQuery();
            booleanquery.Add(new TermQuery(new Term("DOCUMENTTYPE", documenttype)), Occur.MUST);
            booleanquery.Add(new TermQuery(new Term("UNCHECKED", "1")), Occur.MUST);
            // MaxDoc as the limit makes one search return every unchecked document of this type.
            TopDocs hits = searcher.Search(booleanquery, searcher.MaxDoc);

            log.NoType(string.Format("The index consists of {0} unchecked {1} Documents.", hits.TotalHits,
                documenttype));

            // Updates go to the writer only; the searcher keeps its old view until the commit and
            // reopen below.
            foreach (ScoreDoc match in hits.ScoreDocs)
            {
                Document doc = searcher.Doc(match.Doc);

                // We need to add the new checked values to the indexed document as NumericField
                // NumericFields will sort in a numerically correct way, strings won't
                doc = ChangeFieldToNumericField(doc, "DISKSIZE");
                // Fields that the document lacks are left alone, so the same list is safe for
                // every document type.
                doc = ChangeFieldToNumericField(doc, "SECTORSFREE");
                doc = ChangeFieldToNumericField(doc, "SECTORSUSED");
                doc = ChangeFieldToNumericField(doc, "FILESIZE");
                doc = ChangeFieldToNumericField(doc, "SECTORS");
                doc = ChangeFieldToNumericField(doc, "BYTES");

                // UpdateDocument deletes every document holding this hash term and adds one back,
                // so duplicates sharing a hash collapse to a single document.
                var searchterm = new Term(uniquefieldname, doc.Get(uniquefieldname));

                // Now that we got a 'real' document, let's remove the 'unchecked' flag
                doc.RemoveField("UNCHECKED");

                // And update the document!
                writer.UpdateDocument(searchterm, doc);
            }

            // With no hits nothing was written, so the existing searcher is still current and no
            // commit is needed.
            if (hits.TotalHits > 0)
            {
                // Now that the new values have been successfully commited to the persisted index
                // Let's create a new IndexSearcher to get the latest view of indexed documents.
                writer.Commit();
                searcher = new IndexSearcher(writer.GetReader());
            }

            return searcher;
        }

        /// <summary>
        ///     Since we need to fix Duplicates, we need to convert string to numeric fields
        /// </summary>
        private static Document ChangeFieldToNumericField(Document doc, string fieldname)
        {
            // The stored value must parse as an int, otherwise int.Parse throws and the whole pass
            // stops.
            var field = doc.GetField(fieldname);
            if (field != null)
            {
                doc.RemoveField(fieldname);
                // A precision step of int.MaxValue indexes one term per value, which is enough for
                // sorting and for exact-range queries.
                doc.Add(new NumericField(fieldname, int.MaxValue, Field.Store.YES, true).SetIntValue(int.Parse(field.StringValue)));
            }
            return doc;
        }
        #endregion
    }
}
