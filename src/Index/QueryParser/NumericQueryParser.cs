using Lucene.Net.Analysis;
using Lucene.Net.Search;
using Version = Lucene.Net.Util.Version;

namespace Web99.Index.QueryParser {
	/// <summary>
	/// Turns range syntax on the listed numeric fields into numeric range queries; other fields
	/// keep text ranges.
	/// </summary>
	public class NumericQueryParser : Lucene.Net.QueryParsers.QueryParser {
		public NumericQueryParser(Version matchVersion, string field, Analyzer analyzer)
			: base(matchVersion, field, analyzer) {
		}

		protected override Query GetRangeQuery(string field, string part1, string part2, bool inclusive) {
			TermRangeQuery query = new TermRangeQuery(field, part1, part2, inclusive, inclusive);

			// Names are compared in upper case, so lower-case field names in the query are matched
			// too.
			if (field.ToUpper() == "FILESIZE" || field.ToUpper() == "BYTES" || field.ToUpper()=="DISKSIZE" || field.ToUpper()=="SECTORSFREE" || field.ToUpper()=="SECTORSUSED") {
				// The bounds must parse as ints; a wildcard or text bound such as "*" throws
				// FormatException.
				return NumericRangeQuery.NewIntRange(field, int.Parse(query.LowerTerm), int.Parse(query.UpperTerm), query.IncludesLower, query.IncludesUpper);
			}
			else
				return query;
		}
	}
}
