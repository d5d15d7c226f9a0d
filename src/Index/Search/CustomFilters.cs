using System;
using System.Windows.Forms;
using Lucene.Net.Index;
using Lucene.Net.Search;

namespace Web99.Index.Search {
	/// <summary>
	/// Helper methods for creating a boolean search query for the index.
	/// </summary>
	public static class CustomFilters {
		/// <summary>
		/// Appends a boolean clause to a query for a filename.
		/// </summary>
		/// <param name="input">The filename.</param>
		/// <param name="query">The boolean query parser.</param>
		/// <returns>A boolean query.</returns>
		public static BooleanQuery FileNameFilter(string input, BooleanQuery query) {
			// A trailing "*" with no other wildcard becomes a prefix query; any other "*" or "?"
			// makes a wildcard query.
			if (input.EndsWith("*") && input.TrimEnd('*').IndexOfAny(new[] { '*', '?' }) < 0) {
				query.Add(new BooleanClause(new PrefixQuery(new Term("FILENAME", input.TrimEnd('*').ToUpperInvariant())), Occur.MUST));
			} else if (input.Contains("*") | input.Contains("?")) {
				query.Add(new BooleanClause(new WildcardQuery(new Term("FILENAME", input.ToUpperInvariant())), Occur.MUST));
			} else {
				query.Add(new BooleanClause(new TermQuery(new Term("FILENAME", input.ToUpperInvariant())), Occur.MUST));
			}

			return query;
		}

		/// <summary>
		/// Appends a boolean clause to a query for a source text - BASIC/XBASIC.
		/// </summary>
		/// <param name="input">The source text.</param>
		/// <param name="query">The boolean query parser.</param>
		/// <returns>A boolean query.</returns>
		public static BooleanQuery FullTextFilter(string input, BooleanQuery query) {
			// Always a WildcardQuery, so the input without "*" matches only a whole single token,
			// not a phrase.
			query.Add(new BooleanClause(new WildcardQuery(new Term("SOURCE", input.ToUpperInvariant())), Occur.MUST));
			return query;
		}

		/// <summary>
		/// Appends a boolean clause to a query for a TiFile type.
		/// </summary>
		/// <param name="itemCollection">The check boxes enumerator.</param>
		/// <param name="query">The boolean query parser.</param>
		/// <returns>A boolean query.</returns>
		public static BooleanQuery TypeFilter(CheckedListBox.CheckedItemCollection itemCollection, BooleanQuery query) {
			var booleanQueryType = new BooleanQuery();
			// A single box must match; with several boxes any one of them may match, while the
			// group as a whole is still required.
			var option = Occur.MUST;

			if (itemCollection.Count == 1) {
				option = Occur.MUST;
			} else {
				option = Occur.SHOULD;
			}

			foreach (var item in itemCollection) {

				// These exact type names are matched as whole terms; the other types match by
				// prefix, so a variant suffix is covered.
				if (item.ToString() == "Program" | item.ToString() == "Basic" | item.ToString() == "TiBasic" | item.ToString() == "TiXBasic") {
					booleanQueryType.Add(new BooleanClause(new TermQuery(new Term("TYPE", item.ToString().ToUpperInvariant())), option));
				} else {
					booleanQueryType.Add(new BooleanClause(new PrefixQuery(new Term("TYPE", item.ToString().ToUpperInvariant())), option));
				}

			}

			// With no boxes checked the inner query is empty, and the search then matches nothing.
			query.Add(new BooleanClause(booleanQueryType, Occur.MUST));
			return query;
		}
	}
}
