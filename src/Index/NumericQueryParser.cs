using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Util;

namespace Web99.Index
{
    public class NumericQueryParser : Lucene.Net.QueryParsers.QueryParser
    {
        public NumericQueryParser(Version matchVersion, string field, Lucene.Net.Analysis.Analyzer analyzer)
            : base(matchVersion, field, analyzer)
        {
        }

        /// <summary>
        /// Range queries on the numeric fields are turned into int ranges so they compare by value
        /// and not as text; both bounds must parse as ints, and "*" leaves a bound open.
        /// </summary>
        protected override Query GetRangeQuery(string field, string part1, string part2, bool inclusive)
        {
            var trq = new TermRangeQuery(field, part1, part2, inclusive, inclusive);
            // The field name is compared in upper case, but the range query keeps the name as it
            // was typed. A bound that is no number is a parse error.
            try
            {
                return field.ToUpper() == "FILESIZE" || field.ToUpper() == "BYTES" || field.ToUpper() == "DISKSIZE" ||
                       field.ToUpper() == "SECTORSFREE" || field.ToUpper() == "SECTORSUSED"
                           ? NumericRangeQuery.NewIntRange(field, trq.LowerTerm == "*" ? (int?)null : int.Parse(trq.LowerTerm),
                               trq.UpperTerm == "*" ? (int?)null : int.Parse(trq.UpperTerm), trq.IncludesLower, trq.IncludesUpper)
                           : (Query) trq;
            }
            catch (System.FormatException)
            {
                throw new ParseException("The range of " + field + " takes numbers: [" + part1 + " TO " + part2 + "]");
            }
        }
    }
}
