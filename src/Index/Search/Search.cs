using System;
using System.Drawing;
using System.Text;

using System.Windows.Forms;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using ScintillaNET;
using Web99.Index.QueryParser;
using Web99.TI99.FileSystem.GetData;
using Lucene.Net.Util;
using Web99.Index.Analyzer;

namespace Web99.Index.Search {

	public static class Search {

		/// <summary>
		/// Perform a search on an index and render output.
		/// </summary>
		public static ScoreDoc[] GenerateQuery(string searchtext, IndexSearcher search, int count, Scintilla textbox) {

			// Query
			var result = PerformSearch(searchtext, search, count);

			// Display count of results.
			textbox.ClearAll();
			textbox.AppendText("Searching for: " + searchtext + "\r\n");
			textbox.AppendText("Results Found: " + result.Length + "\r\n\r\n");

			// Output result if set amount reached; a count of 0 means no limit.
			if (count != 0 && result.Length == count) {
				textbox.AppendText("\r\nYou have reached the set limit of '" + count + "' results. You can increase the number of results" + "\r\n" + "by changing the control on the top-right from '" + count + "' to a higher value.");
			}

			return result;
		}

		/// <summary>
		/// Display html source outout of a TiFile result.
		/// </summary>
		/// <param name="document">A document containing a tifile</param>
		/// <param name="textbox">The TextBox for rendering the result.</param>
		public static void OutputSource(Document document, Scintilla textbox) {

			// Write out a  formatted view of the File.
			var builder = new StringBuilder();
			builder.AppendFormat("{0}\r\n", document.Get("SOURCE"));

			textbox.Text = builder.ToString();
		}

		public static void OutputBinary(Document document, Scintilla textbox) {
			textbox.ClearAll();

			// BINARY must be stored as a binary field, or GetBinaryValue returns null.
			var binaryFile = document.GetBinaryValue("BINARY").Bytes;
			var basic = BasicDecode.ParseBasic(binaryFile);
			// ParseBasic returns null for a binary whose header it cannot read; the tab stays empty.
			if (basic != null) {
				textbox.AppendText(basic);
			}
		}

		/// <summary>
		/// Perform a search on an index and display count of results.
		/// </summary>
		public static ScoreDoc[] PerformSearch(string input, IndexSearcher search, int count) {
			// Upper-cases the whole query, since the indexed terms are upper case and the parser's
			// lowercasing is turned off below.
			input = input.ToUpper();
			var analyzer = new TiFileAnalyzer();

			// Parse Query
			var numericQueryParser = new NumericQueryParser(LuceneVersion.LUCENE_30, "", analyzer);
			numericQueryParser.LowercaseExpandedTerms = false;
			numericQueryParser.AllowLeadingWildcard = true;
			var parsedQuery = numericQueryParser.Parse(input);

			// Sort	Results
			var sort = new Sort(new SortField("DISKNAME", SortFieldType.STRING), new SortField("DISKMEMBEROF", SortFieldType.STRING), new SortField("FILENAME", SortFieldType.STRING), new SortField("TYPE", SortFieldType.STRING), new SortField("SECTORS", SortFieldType.INT32, true), new SortField("FILESIZE", SortFieldType.INT32, true));

			// Search with a settable limit on results.
			if (count == 0) { count = search.IndexReader.MaxDoc; }
			// Sorting by field replaces relevance order, so the results are grouped by disk, then
			// file name, then type.
			var searchresults = search.Search(parsedQuery, null, count, sort);

			// Return
			return searchresults.ScoreDocs;
		}

		/// <summary>
		/// Perform a boolean query search on an index and display count of results.
		/// </summary>
		public static ScoreDoc[] PerformQuery(IndexSearcher search, Query query, int count) {
			// Sort Results
			var sort = new Sort(new SortField("DISKNAME", SortFieldType.STRING), new SortField("DISKMEMBEROF", SortFieldType.STRING), new SortField("FILENAME", SortFieldType.STRING), new SortField("TYPE", SortFieldType.STRING), new SortField("SECTORS", SortFieldType.INT32, true), new SortField("FILESIZE", SortFieldType.INT32, true));

			// Search with a settable limit on results
			if (count == 0) { count = search.IndexReader.MaxDoc; }
			// The same sort order as PerformSearch, so both kinds of search list results the same
			// way.
			var searchresults = search.Search(query, null, count, sort);

			// Return
			return searchresults.ScoreDocs;
		}

		public static Document GetDocumentByTermMatch(IndexSearcher search, string term, string termvalue) {
			// Note: This method only works for values that are Keyword, UnIndexed or NotAnalyzedNoNorms.
			var scoreDocs = search.Search(new TermQuery(new Term(term, termvalue)), 1);
			// Throws IndexOutOfRangeException when no document matches; callers must pass a value
			// known to exist.
			return search.Doc(scoreDocs.ScoreDocs[0].Doc);
		}

		/// <summary>
		/// Populate and render a treeview component with the result of a search for tifiles.
		/// </summary>
		/// <param name="treeView">The Treeview UI Component.</param>
		/// <param name="searchresult">An array of score documents representing the result of a search.</param>
		/// <param name="search">An index searcher object.</param>
		/// <param name="imageList">An ImageList containing images that can be used in the treeview.</param>
		public static void RenderTreeViewTiFiles(TreeView treeView, ScoreDoc[] searchresult, IndexSearcher search, ImageList imageList) {
			// To gain Winforms Speed due to too much screen redrawing
			treeView.Enabled = false;
			treeView.HotTracking = false;
			treeView.UseWaitCursor = false;

			// Declare and Set Variables
			var rootNode = new TreeNode();
			rootNode.Text = "TiFiles";
			rootNode.ExpandAll();

			// Performance improvements
			treeView.SuspendLayout();
			treeView.BeginUpdate();

			// clear tree
			treeView.Nodes.Clear();

			// Set ImageList
			treeView.ImageList = imageList;

			// Populate List
			foreach (var scoreDoc in searchresult) {
				var doc = search.Doc(scoreDoc.Doc);
				var node = new TreeNode();
				// The node Name holds TIFILEHASH, which is the key for finding the document again
				// from a selected node.
				node.Name = doc.Get("TIFILEHASH");
				// Fixed-width columns (name 10, sectors 4, type 11) line up only in a monospaced
				// font.
				node.Text = string.Format("{0,-10} {1,4} {2,-11}", Helper.FilterTiNameCharacters(doc.Get("FILENAME")), doc.Get("SECTORS"), doc.Get("TYPE"));
				TiFileSetTreeNodeImage(node, doc);
				rootNode.Nodes.Add(node);
			}

			treeView.Nodes.Add(rootNode);
			// Expanding after the node is added to the tree shows all results; the earlier call
			// has no effect on a node that has no children yet.
			rootNode.ExpandAll();

			// Performance Improvement
			treeView.EndUpdate();
			treeView.ResumeLayout();

			// Resume ability to Interact with RTE
			treeView.Enabled = true;
		}

		/// <summary>
		/// Assign treenode properties for a Disk object.
		/// </summary>
		/// <param name="node">The Node object.</param>
		/// <param name="doc">The document containing the Disk.</param>
		public static void DiskSetTreeNodeImage(TreeNode node, Document doc) {
			node.ForeColor = Color.Black;
			node.ImageKey = "Disk-Black";
			node.SelectedImageKey = "Disk-Black";
		}

		/// <summary>
		/// Assign treenode properties for a Ti File object.
		/// </summary>
		/// <param name="node">The Node object.</param>
		/// <param name="doc">The document containing the Ti File.</param>
		public static void TiFileSetTreeNodeImage(TreeNode node, Document doc) {
			// Highlight types
			if (doc.Get("TYPE") == "TIBASIC") {
				node.ForeColor = Color.FromArgb(39, 198, 198);
				node.ImageKey = "TIBasic";
				node.SelectedImageKey = "TIBasic";
			} else if (doc.Get("TYPE") == "TIXBASIC") {
				node.ForeColor = Color.Blue;
				node.ImageKey = "TIBasic";
				node.SelectedImageKey = "TIBasic";
			} else if (doc.Get("TYPE") == "PROGRAM") {
				node.ForeColor = Color.Green;
				node.ImageKey = "App-Blue";
				node.SelectedImageKey = "App-Blue";
			} else {
				node.ForeColor = Color.Gray;
				node.ImageKey = "Document-Red";
				node.SelectedImageKey = "Document-Red";
			}
		}
	}
}
