using Lucene.Net.Analysis;
using Lucene.Net.Search;
using Lucene.Net.Util;

namespace Web99.Index.QueryParser {
	/// <summary>
	/// Turns range syntax on the listed numeric fields into numeric range queries; other fields
	/// keep text ranges.
	/// </summary>
	public class NumericQueryParser : Lucene.Net.QueryParsers.Classic.QueryParser {
		public NumericQueryParser(LuceneVersion matchVersion, string field, Lucene.Net.Analysis.Analyzer analyzer)
			: base(matchVersion, field, analyzer) {
		}

		protected override Query GetRangeQuery(string field, string part1, string part2, bool startInclusive, bool endInclusive) {
			TermRangeQuery query = TermRangeQuery.NewStringRange(field, part1, part2, startInclusive, endInclusive);

			// Names are compared in upper case, so lower-case field names in the query are matched
			// too.
			if (field.ToUpper() == "FILESIZE" || field.ToUpper() == "BYTES" || field.ToUpper()=="DISKSIZE" || field.ToUpper()=="SECTORSFREE" || field.ToUpper()=="SECTORSUSED") {
				// The bounds must parse as ints. An open bound ("*") comes as null and leaves that end
				// of the range open; a text bound is a parse error.
				try {
					return NumericRangeQuery.NewInt32Range(field, part1 == null ? (int?)null : int.Parse(part1), part2 == null ? (int?)null : int.Parse(part2), query.IncludesLower, query.IncludesUpper);
				} catch (System.FormatException) {
					throw new Lucene.Net.QueryParsers.Classic.ParseException("The range of " + field + " takes numbers: [" + part1 + " TO " + part2 + "]");
				}
			}
			else
				return query;
		}
	}
}
