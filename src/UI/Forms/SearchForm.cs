/*
 * Lets the user search a Lucene index of TI file documents and browse the results. The constructor
 * takes the session's IndexSearcher and builds three fixed two-clause queries. Unless the index
 * holds no documents, it then styles the content editor, writes a count per document type into it,
 * and runs an initial search. A search combines the filter tab's fields into a BooleanQuery, a
 * sector range filter, a result limit and a sort, and hands the hits to
 * Search.RenderTreeViewTiFiles to fill the left tree. Selecting a tree node and switching tabs
 * both route to TabControlVisualization.UpdateActiveTab with the same searcher and queries.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Web99.Index.Search;
using Web99.RS232;
using Web99.Index;
using Web99.UI.SearchForm;

namespace Web99.UI.Forms
{
    public partial class SearchForm : Form
    {
        /// <summary>
        /// Queries used to expand tree nodes.
        /// </summary>
        private BooleanQuery _queryTiFile;
        /// <summary>
        /// Like _queryTiFile, these are built once in the constructor and never replaced here; all
        /// three are passed unchanged to UpdateActiveTab on every tree selection and tab change.
        /// </summary>
        private BooleanQuery _queryDiskFileRecord;
        private BooleanQuery _queryDiskClone;

        /// <summary>
        /// Shared by the constructor's counts, every search and every handler; it comes from the
        /// session, so the form reads whatever index that searcher was opened on.
        /// </summary>
        private readonly IndexSearcher _search;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchForm"/> class.
        /// </summary>
        /// <param name="session">The session.</param>
        public SearchForm(Web99Session session)
        {
            // Must run first, since every control used below is created inside
            // InitializeComponent.
            InitializeComponent();

            _search = session.Search;

            //filtering treeview expansion, 3 types of queries, based on node type
            _queryTiFile = new BooleanQuery();
            // Each of the three queries pairs a MUST on DOCUMENTTYPE with a MUST on a reference
            // field, so a document matches only if it satisfies both clauses.
            _queryTiFile.Add(new BooleanClause(new TermQuery(new Term("DOCUMENTTYPE", "TIFILE")), Occur.MUST));
            _queryTiFile.Add(new BooleanClause(new TermQuery(new Term("TIFILEBINARYREFERENCE")), Occur.MUST));

            _queryDiskFileRecord = new BooleanQuery();
            _queryDiskFileRecord.Add(new BooleanClause(new TermQuery(new Term("DOCUMENTTYPE", "DISKFILERECORD")), Occur.MUST));
            _queryDiskFileRecord.Add(new BooleanClause(new TermQuery(new Term("TIFILEREFERENCE")), Occur.MUST));

            _queryDiskClone = new BooleanQuery();
            _queryDiskClone.Add(new BooleanClause(new TermQuery(new Term("DOCUMENTTYPE", "DISKCLONE")), Occur.MUST));
            _queryDiskClone.Add(new BooleanClause(new TermQuery(new Term("DISKREFERENCE")), Occur.MUST));

            //is there content in the index to search?
            if (_search.IndexReader.MaxDoc == 0)
            {
                // With MaxDoc at 0 the constructor stops here, so no styling, counts or initial
                // search happen and the tree stays empty.
                ContentTabTextWindow.AppendText(
                    "The index is empty. Please choose 'Setup Index' from Main Menu.\r\n");
                ContentTabTextWindow.AppendText("Search Buttons disabled.");
                return;
            }

            //text window content type
            ContentTabTextWindow.Lexer = ScintillaNET.Lexer.BlitzBasic;

            //text window formatting
            ContentTabTextWindow.StyleResetDefault();
            // StyleClearAll copies the default style to every style, so the font and size must be
            // set before it and the per-style colors below must come after it, or they would be
            // overwritten.
            ContentTabTextWindow.Styles[ScintillaNET.Style.Default].Font = "Consolas";
            ContentTabTextWindow.Styles[ScintillaNET.Style.Default].Size = 10;
            ContentTabTextWindow.StyleClearAll();
            // The numbers index styles of the BlitzBasic lexer chosen above; only colors change
            // here, and the font still comes from the default.
            ContentTabTextWindow.Styles[19].ForeColor = Color.DarkRed;
            ContentTabTextWindow.Styles[3].ForeColor = Color.Chocolate;
            ContentTabTextWindow.Styles[10].ForeColor = Color.Chocolate;
            ContentTabTextWindow.Styles[11].ForeColor = Color.Chocolate;
            ContentTabTextWindow.Styles[12].ForeColor = Color.Chocolate;
            ContentTabTextWindow.Styles[13].ForeColor = Color.Chocolate;
            ContentTabTextWindow.Styles[14].ForeColor = Color.Chocolate;
            ContentTabTextWindow.Styles[15].ForeColor = Color.Chocolate;
            ContentTabTextWindow.Styles[0].ForeColor = Color.DarkGray;
            ContentTabTextWindow.Styles[1].ForeColor = Color.FromArgb(0x00, 0x80, 0x00);
            ContentTabTextWindow.Styles[2].ForeColor = Color.Olive;
            ContentTabTextWindow.Styles[4].ForeColor = Color.LightSeaGreen;
            ContentTabTextWindow.Styles[9].BackColor = Color.Pink;
            ContentTabTextWindow.Styles[8].BackColor = Color.Pink;
            ContentTabTextWindow.Styles[6].ForeColor = Color.DarkViolet;
            ContentTabTextWindow.Styles[5].ForeColor = Color.Maroon;

            //text window syntax highlighting
            ContentTabTextWindow.SetKeywords(2,
                                                 "internal display output input relative fixed variable step validate rec erase all beep size using image tab");
            ContentTabTextWindow.SetKeywords(1,
                                                 "let randomize input linput accept read data restore print display at open close save merge delete run goto go to if then else for to next gosub sub subend subexit return on error warning end stop break unbreak trace untrace");
            ContentTabTextWindow.SetKeywords(3, "abs atn cos exp int log rnd sgn sin sqr tan max min pi");
            ContentTabTextWindow.SetKeywords(4,
                                                 "asc chr$ len pos seg$ str$ rpt$ val def dim option base eof and or not xor");
            // Keyword sets 0 through 4 each get a space-separated word list, and the lexer colors
            // the words of each set with that set's own style.
            ContentTabTextWindow.SetKeywords(0,
                                                 "sound key joyst spget say init load link err version peek call clear color screen char hchar vchar gchar charset position sprite motion delsprite coinc pattern magnify charpat distance locate");

            ///////////////////////////////////
            /// INFORMATION ON THE CONTENTS ///
            //////////////////////////////////

            //retrieve DISKCLONE docs
            var queryDiskClone = new TermQuery(new Term("DOCUMENTTYPE", "DISKCLONE"));
            // Passing MaxDoc as the hit count lets the search collect every document; only
            // TotalHits, the full match count, is printed.
            TopDocs topDocs = _search.Search(queryDiskClone, _search.IndexReader.MaxDoc);
            ContentTabTextWindow.AppendText(String.Format("Index consists of {0} Ti Disks Clones.\r\n", topDocs.TotalHits));

            //retrieve DISK docs
            var queryDisk = new TermQuery(new Term("DOCUMENTTYPE", "DISK"));
            topDocs = _search.Search(queryDisk, _search.IndexReader.MaxDoc);
            ContentTabTextWindow.AppendText(String.Format("Index consists of {0} Ti Disks.\r\n", topDocs.TotalHits));

            //retrieve DISKFILERECORD docs
            var queryDiskFileRecord = new TermQuery(new Term("DOCUMENTTYPE", "DISKFILERECORD"));
            topDocs = _search.Search(queryDiskFileRecord, _search.IndexReader.MaxDoc);
            ContentTabTextWindow.AppendText(String.Format("Index consists of {0} Ti File Records on Ti Disks.\r\n", topDocs.TotalHits));

            //retrieve TIFILE docs
            var queryTiFile = new TermQuery(new Term("DOCUMENTTYPE", "TIFILE"));
            topDocs = _search.Search(queryTiFile, _search.IndexReader.MaxDoc);
            ContentTabTextWindow.AppendText(String.Format("Index consists of {0} Ti Files based on Ti File Binaries.\r\n", topDocs.TotalHits));

            //retrieve TIFILEBINARY docs
            var queryTiFileBinary = new TermQuery(new Term("DOCUMENTTYPE", "TIFILEBINARY"));
            topDocs = _search.Search(queryTiFileBinary, _search.IndexReader.MaxDoc);
            // After the last count, the constructor calls the search handler with null EventArgs,
            // which it never reads, so the tree opens filled with the default filters' results.
            ContentTabTextWindow.AppendText(String.Format("Index consists of {0} Ti File Binaries.\r\n", topDocs.TotalHits));

            //OK, start up with the search results visible
            SearchTiFilesButton_Click(this, null);
        }

        /// <summary>
        /// Rebuilds the tree from the current filter tab values; it runs from the Search button and
        /// once from the constructor.
        /// </summary>
        private void SearchTiFilesButton_Click(object sender, EventArgs e)
        {
            // Starts with a MUST on DOCUMENTTYPE TIFILE so only that type can match; CustomFilters
            // then adds clauses for each nonblank text filter and for the checked file types.
            var bQuery = new BooleanQuery();
            bQuery.Add(new BooleanClause(new TermQuery(new Term("DOCUMENTTYPE", "TIFILE")), Occur.MUST));

            //handle filename filter
            if (!String.IsNullOrWhiteSpace(SearchFilterTabFilterFileName.Text))
                CustomFilters.FileNameFilter(SearchFilterTabFilterFileName.Text, bQuery);

            //handle fulltext filter
            if (!String.IsNullOrWhiteSpace(SearchFilterTabFilterFullText.Text))
                CustomFilters.FullTextFilter(SearchFilterTabFilterFullText.Text, bQuery);

            //handle filetype filter
            if (SearchFilterTabFilterFileType.CheckedItems.Count > 0 && SearchFilterTabFilterFileType.CheckedItems.Count < 6)
                CustomFilters.TypeFilter(SearchFilterTabFilterFileType.CheckedItems, bQuery);

            //work the numbers of the FileSize Filter, Result Number
            var rangeFileSizeFilter = NumericRangeFilter.NewInt32Range("SECTORS",
                                                                     int.Parse(SearchFilterTabFilterFileSizeLowerBound.Value.ToString(CultureInfo.InvariantCulture)),
                                                                     int.Parse(SearchFilterTabFilterFileSizeUpperBound.Value.ToString(CultureInfo.InvariantCulture)),
                                                                     true, true);
            // Hits are ordered by DISKNAME, then DISKMEMBEROF, FILENAME and TYPE, ascending as
            // strings, with ties broken by SECTORS and then FILESIZE descending, since reverse is
            // true for those two.
            var sort = new Sort(
                    new SortField("DISKNAME", SortFieldType.STRING, false),
                    new SortField("DISKMEMBEROF", SortFieldType.STRING, false),
                    new SortField("FILENAME", SortFieldType.STRING, false),
                    new SortField("TYPE", SortFieldType.STRING, false),
                    new SortField("SECTORS", SortFieldType.INT32, true),
                    new SortField("FILESIZE", SortFieldType.INT32, true));

            // The decimal Value is formatted with the invariant culture and parsed back as an int,
            // so the default 5000 gives 5000; 0 or a cleared box falls back to MaxDoc so no hit is
            // cut off.
            var filterLimitNumber = int.Parse(SearchFilterTabFilterResultNumber.Value.ToString(CultureInfo.InvariantCulture));
            //reset back to size of index if 0 or empty
            if (filterLimitNumber == 0 | SearchFilterTabFilterResultNumber.Text == String.Empty)
                filterLimitNumber = _search.IndexReader.MaxDoc;

            //search with native BooleanQuery, filters if they where constructed above
            var boTopDocs = _search.Search(bQuery, rangeFileSizeFilter, filterLimitNumber, sort);
            // ScoreDocs holds at most filterLimitNumber hits, each inside the inclusive SECTORS
            // range from the two size boxes (1 to 1600 by default), while TotalHits still counts
            // all matches.
            var boMatches = boTopDocs.ScoreDocs;

            //status text window top left
            SearchFormTreeStatusText.Text = String.Format("Matching {0}.", boTopDocs.TotalHits);
            //in case search result got clipped, inform user of actual content visible
            filterLimitNumber = int.Parse(SearchFilterTabFilterResultNumber.Value.ToString(CultureInfo.InvariantCulture));
            // The limit is read again because the variable may have been set to MaxDoc; with 12000
            // matches and a limit of 5000 the label reads "Matching 12000. Limited to 5000.",
            // while 300 matches read "Matching 300. All Visible."
            if (filterLimitNumber == 0 | SearchFilterTabFilterResultNumber.Text==String.Empty | filterLimitNumber >= boTopDocs.TotalHits)
                SearchFormTreeStatusText.Text += " All Visible.";
            else
                SearchFormTreeStatusText.Text += String.Format(" Limited to {0}.", filterLimitNumber);
            
            //put search results in treeview, templatized, highest node at sender
            Search.RenderTreeViewTiFiles(SearchFormTree, boMatches, _search, SearchFormTreeImageList);

        }

        #region Event Handlers

        private void SearchFormTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Refreshes whichever tab is already shown for the newly selected node.
            TabControlVisualization.UpdateActiveTab(
                SearchFormTree.SelectedNode, SearchFormTabs.SelectedTab, _search, GromDecodeTabTextWindow,
                ContentTabTextWindow, MetaDataTabTextWindow, RelationsTabTreeView, _queryTiFile,
                   _queryDiskFileRecord, _queryDiskClone);
        }

        /// <summary>
        /// During Selecting, SelectedTab still names the old page, so the page being opened is
        /// taken from e.TabPage and filled before it appears.
        /// </summary>
        private void SearchFormTabs_Selecting(object sender, TabControlCancelEventArgs e)
        {
            TabControlVisualization.UpdateActiveTab(
                SearchFormTree.SelectedNode, e.TabPage, _search, GromDecodeTabTextWindow,
                ContentTabTextWindow, MetaDataTabTextWindow, RelationsTabTreeView,
                _queryTiFile, _queryDiskFileRecord, _queryDiskClone);
        }

        private void SearchFormTreeContextMenuItemClassic99_Click(object sender, EventArgs e)
        {
            // Without a selected node there is nothing to copy, so the menu click does nothing.
            if (SearchFormTree.SelectedNode == null)
                return;
            // The node's Name, not its displayed Text, is what is passed to CopyFileToPath along
            // with the searcher.
            ContextMenuCommands.CopyFileToPath(SearchFormTree.SelectedNode.Name, _search);
        }

        #endregion

    }
}
