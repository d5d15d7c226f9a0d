/*
 * Drives the search form and the search helpers over the shared test index. The form is built on a
 * session holding the index searcher. Its private controls are read and its search handler invoked
 * through reflection, so these tests depend on the controls' field names. Each filter is set,
 * searched and cleared again, because the form keeps its state and later counts assume all eight
 * files.
 */
using System.Linq;
using System.Windows.Forms;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Web99.Index.Analyzer;
using Web99.Index.QueryParser;
using Web99.Index.Search;
using Web99.RS232;
using Web99.UI;
using Web99.UI.Forms;
using Web99.UI.SearchForm;
using Xunit;
using Version = Lucene.Net.Util.LuceneVersion;

namespace Web99.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// The file node texts under the single root node, with trailing padding removed.
        /// </summary>
        private static string[] Tree(Web99.UI.Forms.SearchForm form)
        {
            return Private.Get<TreeView>(form, "SearchFormTree").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text.TrimEnd()).ToArray();
        }

        private static string Search(Web99.UI.Forms.SearchForm form)
        {
            // Calls the click handler as the button would, then returns the status text it leaves
            // behind.
            Private.Call(form, "SearchTiFilesButton_Click", form, null);
            return Private.Get<Label>(form, "SearchFormTreeStatusText").Text;
        }

        [Fact]
        public void SearchForm_ShowsTheSortedFilesAndTheFiltersNarrowThem()
        {
            using (var workspace = new Workspace())
            using (var form = new Web99.UI.Forms.SearchForm(new Web99Session { Search = Index.Built(workspace).Searcher }))
            {
                Assert.Equal(ScintillaNET.Lexer.BlitzBasic, Private.Get<ScintillaNET.Scintilla>(form, "ContentTabTextWindow").Lexer);
                var counts = Private.Get<ScintillaNET.Scintilla>(form, "ContentTabTextWindow").Text;
                Assert.Contains("Index consists of 3 Ti Disks Clones.", counts);
                Assert.Contains("Index consists of 2 Ti Disks.", counts);
                Assert.Contains("Index consists of 8 Ti Files based on Ti File Binaries.", counts);
                // All eight files show when no filter is set and the result limit is not reached.
                Assert.Equal("Matching 8. All Visible.", Private.Get<Label>(form, "SearchFormTreeStatusText").Text);
                // Sorted by name, each file appears twice, once from disk A and once from disk B.
                // The text pads the name, then gives the sector count and the type.
                Assert.Equal(new[] { "HELLO         1 TIBASIC", "HELLO         1 TIBASIC", "NOTES         1 DIS/VAR 80", "NOTES         1 DIS/VAR 80",
                                     "SPRITES       1 TIXBASIC", "SPRITES       1 TIXBASIC", "TABLE         1 DIS/FIX 80", "TABLE         1 DIS/FIX 80" }, Tree(form));

                var fileName = Private.Get<TextBox>(form, "SearchFilterTabFilterFileName");
                // Lower-case input still matches, as file names are compared upper-cased.
                fileName.Text = "hello";
                Assert.Equal("Matching 2. All Visible.", Search(form));
                fileName.Text = "";

                var fullText = Private.Get<TextBox>(form, "SearchFilterTabFilterFullText");
                // A full-text pattern over the source; only the Extended BASIC program prints
                // SPRITES.
                fullText.Text = "*print \"sprites*";
                Search(form);
                Assert.Equal(new[] { "SPRITES       1 TIXBASIC", "SPRITES       1 TIXBASIC" }, Tree(form));
                fullText.Text = "";

                var types = Private.Get<CheckedListBox>(form, "SearchFilterTabFilterFileType");
                // Checked types combine as alternatives: two NOTES plus two HELLO make 4.
                types.SetItemChecked(types.Items.IndexOf("Dis/Var"), true);
                types.SetItemChecked(types.Items.IndexOf("TiBasic"), true);
                Assert.Equal("Matching 4. All Visible.", Search(form));
                Assert.DoesNotContain(Tree(form), t => t.StartsWith("TABLE") || t.StartsWith("SPRITES"));
                types.SetItemChecked(types.Items.IndexOf("Dis/Var"), false);
                types.SetItemChecked(types.Items.IndexOf("TiBasic"), false);

                // Every file here takes one sector, so a lower bound of 2 leaves none and 1 keeps
                // them all.
                Private.Get<NumericUpDown>(form, "SearchFilterTabFilterFileSizeLowerBound").Value = 2;
                Assert.Equal("Matching 0. All Visible.", Search(form));
                Private.Get<NumericUpDown>(form, "SearchFilterTabFilterFileSizeLowerBound").Value = 1;

                // The limit caps the shown nodes, while the status still reports all 8 matches.
                Private.Get<NumericUpDown>(form, "SearchFilterTabFilterResultNumber").Value = 3;
                Assert.Equal("Matching 8. Limited to 3.", Search(form));
                Assert.Equal(3, Tree(form).Length);
            }
        }

        [Fact]
        public void SearchForm_OnAnEmptyIndex_SaysSo()
        {
            using (var form = new Web99.UI.Forms.SearchForm(new Web99Session { Search = Index.Open().Searcher }))
            {
                Assert.StartsWith("The index is empty.", Private.Get<ScintillaNET.Scintilla>(form, "ContentTabTextWindow").Text);
                // There is no root node at all, not an empty one.
                Assert.Empty(Private.Get<TreeView>(form, "SearchFormTree").Nodes);
            }
        }

        [Fact]
        public void Tabs_ShowContentMetaDataAndRelationsOfTheSelectedFile()
        {
            using (var workspace = new Workspace())
            using (var form = new Web99.UI.Forms.SearchForm(new Web99Session { Search = Index.Built(workspace).Searcher }))
            {
                var search = Private.Get<IndexSearcher>(form, "_search");
                var files = Private.Get<TreeView>(form, "SearchFormTree").Nodes[0].Nodes;
                var content = Private.Get<ScintillaNET.Scintilla>(form, "ContentTabTextWindow");
                var gromDecode = Private.Get<ScintillaNET.Scintilla>(form, "GromDecodeTabTextWindow");
                var metaData = Private.Get<LogWindow>(form, "MetaDataTabTextWindow");
                var relations = Private.Get<TreeView>(form, "RelationsTabTreeView");
                // Runs the tab update directly with the form's own searcher, controls and base
                // queries, for the tab named.
                void Show(TreeNode node, string tab) => TabControlVisualization.UpdateActiveTab(node, Private.Get<TabPage>(form, tab), search, gromDecode, content, metaData, relations,
                    Private.Get<BooleanQuery>(form, "_queryTiFile"), Private.Get<BooleanQuery>(form, "_queryDiskFileRecord"), Private.Get<BooleanQuery>(form, "_queryDiskClone"));

                // Node names hold the file hash; the HELLO whose source says HELLO 1 is disk A's.
                var hello = files.Cast<TreeNode>().First(n => n.Text.StartsWith("HELLO") && search.Doc(search.Search(new TermQuery(new Term("TIFILEHASH", n.Name)), 1).ScoreDocs[0].Doc).Get("SOURCE").Contains("HELLO 1"));
                Show(hello, "TabContent");
                // Turns every line ending into CRLF, whatever the editor stored: a CRLF becomes CR
                // CR LF, then CR LF again.
                Assert.Equal("10 PRINT \"HELLO 1\"\r\n20 GOTO 10\r\n", content.Text.Replace("\n", "\r\n").Replace("\r\r", "\r"));

                Show(hello, "TabMetaData");
                // The name HELLO shown as hex bytes.
                Assert.Contains("48 45 4c 4c 4f", metaData.Text);
                Assert.Contains("TIBASIC", metaData.Text);

                Show(hello, "TabRelations");
                var root = relations.Nodes[0];
                // The root gives the type and sector count; below it sits a single node, then disk
                // A, then the paths of both images holding the file.
                Assert.Equal("TIBASIC, 1 Sectors", root.Text);
                var disk = root.Nodes.Cast<TreeNode>().Single().Nodes.Cast<TreeNode>().Single();
                Assert.Equal("DISKA", disk.Text.TrimEnd());
                // The ordinal sort keeps the assertion independent of the order in which the
                // images were found.
                Assert.Equal(new[] { "a-copy.dsk", "a.dsk" }, disk.Nodes.Cast<TreeNode>().Select(n => System.IO.Path.GetFileName(n.Text)).OrderBy(n => n, System.StringComparer.Ordinal));

                Show(files.Cast<TreeNode>().First(n => n.Text.StartsWith("TABLE")), "TabBinary");
                // A fixed data file gives no GromDecode text.
                Assert.Equal("", gromDecode.Text);
            }
        }

        [Fact]
        public void GromDecode_ListsEveryLineOfTheTableEachEndingAtItsZero()
        {
            // The GromDecode layout: table end and start words at offsets 19 and 21, addresses
            // offset by >6000, the table from offset 32 with the highest line number first.
            var lines = new[] { (201, new byte[] { 0x9C, 0xC7, 1, (byte)'C' }), (30, new byte[] { 0x86, 0xC9, 0, 0xC9 }), (20, new byte[] { 0x9C, 0xC7, 1, (byte)'B' }), (10, new byte[] { 0x9C, 0xC7, 1, (byte)'A' }) };
            // The first 48 bytes hold the header area and a 16-byte table at 32 with four entries
            // of 4 bytes; the lines are appended after it.
            var image = new byte[48].ToList();
            // The memory address of image offset 48, where the first line starts.
            int address = 0x6000 + 48;
            for (int i = 0; i < lines.Length; i++)
            {
                // Entry byte 0 stays zero as the line number's high byte, and 201 still fits the
                // low byte. Bytes 2 and 3 hold the line's address, big-endian.
                image[32 + 4 * i + 1] = (byte)lines[i].Item1;
                image[32 + 4 * i + 2] = (byte)(address >> 8);
                image[32 + 4 * i + 3] = (byte)address;
                // Unlike a saved program, no length byte: the tokens, then a closing zero.
                image.AddRange(lines[i].Item2.Concat(new byte[] { 0 }));
                address += lines[i].Item2.Length + 1;
            }
            // 0x6020 and 0x602F map to offsets 32 and 47, the first and last bytes of the table.
            image[19] = 0x60;
            image[20] = 32;
            image[21] = 0x60;
            image[22] = 47;

            Assert.Equal("10 PRINT \"A\"\r\n20 PRINT \"B\"\r\n30 GOTO 201\r\n201 PRINT \"C\"", Web99.TI99.FileSystem.GetData.BasicDecode.ParseBasic(image.ToArray()));
        }

        [Fact]
        public void NumericQueryParser_MakesNumericRangesForNumberFieldsOnly()
        {
            var parser = new NumericQueryParser(Version.LUCENE_30, "", new TiFileAnalyzer());
            // Numeric fields give numeric ranges whatever the field's case and whether the ends
            // are inclusive.
            Assert.IsType<NumericRangeQuery<int>>(parser.Parse("FILESIZE:[10 TO 300]"));
            Assert.IsType<NumericRangeQuery<int>>(parser.Parse("disksize:{10 TO 300}"));
            // A text field keeps the usual term range.
            Assert.IsType<TermRangeQuery>(parser.Parse("FILENAME:[A TO M]"));

            using (var workspace = new Workspace())
            {
                var searcher = Index.Built(workspace).Searcher;
                // Lower-case field names and values still match, and only the two TABLE files have
                // 256 bytes.
                var hits = Web99.Index.Search.Search.PerformSearch("+documenttype:tifile +filesize:[256 TO 256]", searcher, 0);
                Assert.Equal(new[] { "TABLE", "TABLE" }, hits.Select(h => searcher.Doc(h.Doc).Get("FILENAME")));
            }
        }

        [Fact]
        public void FileNameFilter_ChoosesPrefixWildcardOrExactQuery()
        {
            // Takes the first clause the filter adds to an empty query.
            Query Clause(string input) => CustomFilters.FileNameFilter(input, new BooleanQuery()).Clauses[0].Query;

            // A single trailing star becomes a prefix query; all patterns are upper-cased.
            Assert.Equal("HEL", ((PrefixQuery)Clause("hel*")).Prefix.Text());
            // A question mark needs a wildcard query.
            Assert.Equal("HEL?", ((WildcardQuery)Clause("hel?")).Term.Text());
            // A question mark still makes it a wildcard, even with the star at the end.
            Assert.Equal("H?L*", ((WildcardQuery)Clause("h?l*")).Term.Text());
            Assert.Equal("H?L*O", ((WildcardQuery)Clause("h?l*o")).Term.Text());
            // Text with no pattern characters becomes an exact term.
            Assert.Equal("HELLO", ((TermQuery)Clause("hello")).Term.Text());
        }
    }
}
