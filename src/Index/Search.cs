/*
 * Runs user queries against the Lucene index and shows the outcome in ScintillaNET text boxes and
 * WinForms tree views. PerformSearch is the shared core: it upper-cases the input, parses it with
 * NumericQueryParser and TiFileAnalyzer, and returns hits in a fixed sort order. The query methods
 * print a header for those hits, while the render methods load each hit's stored document with the
 * same searcher and build nodes whose Name holds a hash or disk key. ScoreDoc ids only mean
 * something for the searcher that produced them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Util;
using ScintillaNET;
using Web99.TI99.FileSystem.GetData;
using Version = Lucene.Net.Util.Version;

namespace Web99.Index
{
    /// <summary>
    /// Methods for searching the index
    /// </summary>
    public static class Search
    {
        #region Methods

        /// <summary>
        /// Works like GenerateQuery but hands the hits back for a tree view and warns when the list
        /// may be cut off: with count 50 and 50 hits the limit note is printed, with 49 it is not.
        /// </summary>
        public static ScoreDoc[] GenerateQuery1(string searchtext, IndexSearcher search, int count, Scintilla textbox)
        {
            ScoreDoc[] result = PerformSearch(searchtext, search, count);

            textbox.ClearAll();
            textbox.AppendText(String.Format("Searching for: {0}\r\n", searchtext));
            textbox.AppendText(String.Format("Results Found: {0}\r\n\r\n", result.Length));

            // A result list exactly at the limit cannot tell apart exactly count hits from a
            // truncated list. A count of 0 means no limit.
            if (count != 0 && result.Length == count)
            {
                textbox.AppendText(
                    String.Format(
                        "\r\nYou have reached the set limit of '{0}' results. You can increase the number of results" +
                        "\r\nby changing the control on the top-right from '{0}' to a higher value.", count));
            }

            return result;
        }


        /// <summary>
        /// Search in document metadata
        /// </summary>
        public static void GenerateQuery(string searchtext, IndexSearcher search, int count, Scintilla textbox)
        {
            // The hits are only counted here; the list is dropped after the header is printed.
            ScoreDoc[] result = PerformSearch(searchtext, search, count);

            textbox.ClearAll();
            textbox.AppendText(String.Format("Searching for: {0}\r\n", searchtext));
            textbox.AppendText(String.Format("Results Found: {0}\r\n\r\n", result.Length));
        }

        /// <summary>
        /// Search in document's body content
        /// </summary>
        public static void SearchInSource(string searchtext, IndexSearcher search, int count, Scintilla textbox)
        {
            ScoreDoc[] result = PerformSearch(searchtext, search, count);

            textbox.ClearAll();
            textbox.AppendText(String.Format("Searching for: {0}\r\n", searchtext));
            textbox.AppendText(String.Format("Results Found: {0}\r\n\r\n", result.Length));
            // The builder starts from the header just written and the whole text is set once at
            // the end, so the header stays on top.
            var sb = new StringBuilder(textbox.Text);

            // Each hit prints a row with the name left-aligned in 10 characters, size
            // right-aligned in 4, type in 11 and binary reference in 20, then its stored SOURCE
            // text; a field the document lacks prints as empty.
            foreach (ScoreDoc scoreDoc in result)
            {
                // Load the document
                Document doc = search.Doc(scoreDoc.Doc);

                // And write the output
                sb.AppendFormat("{0,-10}\t{1,4}\t{2,-11}\t{3,-20}\r\nSource:\r\n{4}\r\n",
                    Helper.FilterTiNameCharacters(doc.Get("FILENAME")),
                    doc.Get("FILESIZE"),
                    doc.Get("TYPE"),
                    doc.Get("TIFILEBINARYREFERENCE"),
                    doc.Get("SOURCE")
                    );
            }
            textbox.Text = sb.ToString();
        }

        /// <summary>
        /// Output the document's source content
        /// </summary>
        public static void OutputSource(Document document, Scintilla textbox)
        {
            // Print the data the way it was delivered.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}\r\n", document.Get("SOURCE"));
            // Assigning Text replaces whatever the box held, so no ClearAll is needed.
            textbox.Text = sb.ToString();
        }

        /// <summary>
        /// Write example page with binary output:
        /// Encoding.GetEncoding(850), CodePage 850, PC: Multilingual Latin 1
        /// http://ascii-table.com/codepage.php?850
        /// </summary>
        public static void OutputBinary(Document document, Scintilla textbox)
        {
            var encoding = Encoding.GetEncoding(850);
            textbox.ClearAll();
            var binary = document.GetBinaryValue("BINARY");
            // Code page 850 is a single-byte encoding, so each stored byte becomes one character,
            // and each carriage return gets a line feed so the box breaks lines.
            var boxtext = encoding.GetString(binary).Replace("\r", "\r\n");
            textbox.AppendText(boxtext);
        }
        
        /// <summary>
        ///     Perform the actual search
        /// </summary>
        public static ScoreDoc[] PerformSearch(string input, IndexSearcher search, int count)
        {
            // Upper-casing matches the upper-case field names and tokens in the index, and makes a
            // typed and, or or not act as the parser's operators.
            input = input.ToUpper();

            // NumericQueryParser turns ranges on size fields into int ranges: FILESIZE:[100 TO
            // 2000] matches 512, which a text range would drop because "512" sorts after "2000".
            var parser = new NumericQueryParser(Version.LUCENE_30, "", new TiFileAnalyzer());
            // Without this the parser would lower wildcard and prefix terms, and they could no
            // longer match the upper-case tokens.
            parser.LowercaseExpandedTerms = false;
            // Lets a query such as FILENAME:*GAME begin with a wildcard.
            parser.AllowLeadingWildcard = true;
            Query query = parser.Parse(input);

            // Hits are ordered by disk name, disk membership, file name and type ascending as
            // text, then by sectors and file size descending as ints; each later key only breaks
            // ties of the earlier ones.
            var sort = new Sort(
                new SortField("DISKNAME", SortField.STRING, false),
                new SortField("DISKMEMBEROF", SortField.STRING, false),
                new SortField("FILENAME", SortField.STRING, false),
                new SortField("TYPE", SortField.STRING, false),
                new SortField("SECTORS", SortField.INT, true),
                new SortField("FILESIZE", SortField.INT, true)
                );

            if (count == 0)
            {
                // MaxDoc is an upper bound on the documents in the index, so a count of 0 returns
                // every hit.
                count = search.MaxDoc;
            }

            TopDocs hits = search.Search(query, null, count, sort);
            return hits.ScoreDocs;
        }

        public static Document GetDocumentByTermMatch(IndexSearcher search, string term, string termvalue)
        {
            // The term is not analyzed, so the value must match the indexed form exactly, and at
            // least one document must match or ScoreDocs[0] throws.
            TopDocs hits = search.Search(new TermQuery(new Term(term, termvalue)), 1);
            return search.Doc(hits.ScoreDocs[0].Doc);
        }

        /// <summary>
        ///     Do the actual output
        /// </summary>
        public static void RenderTreeView(TreeView treeView, ScoreDoc[] searchresult, IndexSearcher search,
            ImageList imageList)
        {
            // BeginUpdate holds off redrawing until EndUpdate, so the tree is drawn once after all
            // nodes are in.
            treeView.BeginUpdate();
            treeView.Nodes.Clear();

            treeView.ImageList = imageList;

            foreach (ScoreDoc scoreDoc in searchresult)
            {
                // Load the document
                Document doc = search.Doc(scoreDoc.Doc);

                TreeNode childnode = new TreeNode();
                TreeNode diskpnode = new TreeNode();

                // This fresh node is only used when the disk has no root yet; otherwise it is
                // replaced by the existing one.
                DiskSetTreeNodeImage(diskpnode, doc);
                
                // And write the output
                childnode.Name = doc.Get("DISKFILERECORDHASH");
                childnode.Text = string.Format("{0,-10} {1,4} {2,-11} {3,-20}",
                    Helper.FilterTiNameCharacters(doc.Get("FILENAME")),
                    doc.Get("SECTORS"),
                    doc.Get("TYPE"),
                    doc.Get("TIFILEBINARYREFERENCE")
                    );

                TiFileSetTreeNodeImage(childnode, doc);

                // Do we already have this Parent Node
                TreeNode parentnode = treeView.Nodes[doc.Get("DISKMEMBEROF").ToLowerInvariant()];
                // TreeNodeCollection looks keys up without regard to case, so the lower-cased key
                // finds the root named with the stored DISKMEMBEROF, and files of one disk gather
                // under one root whatever order they arrive in.
                if (parentnode == null)
                {
                    // Add a root node
                    diskpnode.Name = doc.Get("DISKMEMBEROF");
                    diskpnode.Text = string.Format(@"{0,-10} {1,-20}",
                        doc.Get("DISKNAME"),
                        doc.Get("DISKMEMBEROF")
                        );
                    treeView.Nodes.Add(diskpnode);
                }
                else
                    diskpnode = parentnode;

                diskpnode.Nodes.Add(childnode);
            }

            treeView.ExpandAll();
            treeView.EndUpdate();
        }

        /// <summary>
        /// Rendering Disks in a TreeView based on the search results
        /// </summary>
        public static void RenderTreeViewDisks(TreeView treeView,
            ScoreDoc[] searchresult,
            IndexSearcher search,
            ImageList imageList)
        {
            treeView.BeginUpdate();
            treeView.Nodes.Clear();

            treeView.ImageList = imageList;

            // Every hit gets its own root with no merging, and the text shows DISKHASH where the
            // file tree shows DISKMEMBEROF.
            foreach (ScoreDoc scoreDoc in searchresult)
            {
                // Load the document
                Document doc = search.Doc(scoreDoc.Doc);

                TreeNode diskpnode = new TreeNode();

                DiskSetTreeNodeImage(diskpnode, doc);

                // And write the output
                diskpnode.Name = doc.Get("DISKMEMBEROF");
                diskpnode.Text = string.Format(@"{0,-10} {1,-20}",
                    doc.Get("DISKNAME"),
                    doc.Get("DISKHASH")
                    );

                treeView.Nodes.Add(diskpnode);
            }

            treeView.ExpandAll();
            treeView.EndUpdate();
        }

        /// <summary>
        ///     Do the actual output
        /// </summary>
        public static void RenderTreeViewTiFiles(TreeView treeView, ScoreDoc[] searchresult, IndexSearcher search,
            ImageList imageList)
        {
            // All file hits hang under this single root, which is added to the tree only after the
            // loop has filled it.
            TreeNode treeNode = new TreeNode();

            treeView.BeginUpdate();
            treeView.Nodes.Clear();

            treeView.ImageList = imageList;

            treeNode.Text = "TiFiles";
            treeNode.ExpandAll();

            foreach (ScoreDoc scoreDoc in searchresult)
            {
                // Load the document
                Document doc = search.Doc(scoreDoc.Doc);

                TreeNode childnode = new TreeNode();

                // And write the output
                childnode.Name = doc.Get("TIFILEHASH");
                // The node Name holds the TI file hash rather than the record hash used in the
                // disk tree.
                childnode.Text = string.Format("{0,-10} {1,4} {2,-11} {3,-20}",
                    Helper.FilterTiNameCharacters(doc.Get("FILENAME")),
                    doc.Get("SECTORS"),
                    doc.Get("TYPE"),
                    doc.Get("TIFILEBINARYREFERENCE")
                    );
                TiFileSetTreeNodeImage(childnode, doc);
                treeNode.Nodes.Add(childnode);
            }
            treeView.Nodes.Add(treeNode);
            treeNode.ExpandAll();
            treeView.EndUpdate();
        }

        private static void DiskSetTreeNodeImage(TreeNode node, Document doc)
        {
            // Every disk node gets the same black color and icon; the document is not consulted.
            node.ForeColor = System.Drawing.Color.Black;
            node.ImageKey = "Disk-Black";
            node.SelectedImageKey = "Disk-Black";
        }

        private static void TiFileSetTreeNodeImage(TreeNode node, Document doc)
        {
            // Matching is exact and case-sensitive: TYPE "BASIC" shows the cyan TIBasic icon,
            // "PROGRAM" the blue one, and any other value, such as "DIS/VAR 80", the red document
            // icon.
            if (doc.Get("TYPE") == "BASIC")
            {
                node.ForeColor = System.Drawing.Color.FromArgb(39, 198, 198);
                node.ImageKey = "TIBasic";
                node.SelectedImageKey = "TIBasic";
            } else if (doc.Get("TYPE") == "PROGRAM")
            {
                node.ForeColor = System.Drawing.Color.Blue;
                node.ImageKey = "App-Blue";
                node.SelectedImageKey = "App-Blue";
            } else
            {
                node.ForeColor = System.Drawing.Color.Red;
                node.ImageKey = "Document-Red";
                node.SelectedImageKey = "Document-Red";
            }
        }
        #endregion
    }
}
