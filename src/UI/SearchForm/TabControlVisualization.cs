/*
 * Refreshes whichever detail tab is showing for the selected tree node, whose Name holds the
 * file's TIFILEHASH. UpdateActiveTab picks the view by the tab's Name; the content and binary tabs
 * share one method that decides by the editor's Name, the metadata tab prints the file's stored
 * fields, and the relations tab rebuilds a tree of linked records. Every view ignores a missing
 * selection and top-level nodes. The relations view reuses three queries supplied by the caller,
 * rewriting their second clause for each lookup.
 */
namespace Web99.UI.SearchForm
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Index.Search;
    using Lucene.Net.Documents;
    using Lucene.Net.Index;
    using Lucene.Net.Search;
    using ScintillaNET;
    using TI99.FileSystem.GetData;

    public static class TabControlVisualization
    {
        public static void UpdateActiveTab(TreeNode selectedNode,
                                           TabPage activeTab,
                                           IndexSearcher search,
                                           Scintilla binaryTextBox,
                                           Scintilla fileTextBox,
                                           LogWindow metaDataTextBox,
                                           TreeView relationsTreeView,
                                           BooleanQuery queryTiFile,
                                           BooleanQuery queryDiskFileRecord,
                                           BooleanQuery queryDiskClone)
        {
            // Matching is on the tab's Name, so a tab with any other name leaves all views
            // unchanged.
            if (activeTab.Name == "TabContent")
            {
                UpdateTabPageFile(selectedNode, search, fileTextBox);
            }
            else if (activeTab.Name == "TabBinary")
            {
                UpdateTabPageFile(selectedNode, search, binaryTextBox);
            }
            else if (activeTab.Name == "TabMetaData")
            {
                UpdateTabPageMetaData(selectedNode, search, metaDataTextBox);
            }
            else if (activeTab.Name == "TabRelations")
            {
                UpdateTabPageRelations(selectedNode, search, relationsTreeView, queryTiFile, queryDiskFileRecord, queryDiskClone);
            }
        }

        private static void UpdateTabPageFile(TreeNode selectedNode, IndexSearcher search, Scintilla fileTextBox)
        {
            if ((selectedNode == null) || (selectedNode.Level == 0))
            {
                return;
            }

            // The editor's Name decides the output: source text from the file document,
            // OutputBinary applied to the linked content document, or an emptied editor for any
            // other name.
            if (fileTextBox.Name == "ContentTabTextWindow")
            {
                Document tifile = Search.GetDocumentByTermMatch(search, "TIFILEHASH", selectedNode.Name);
                Search.OutputSource(tifile, fileTextBox);
            }
            else if (fileTextBox.Name == "GromDecodeTabTextWindow")
            {
                Document image = Search.GetDocumentByTermMatch(search, "TIFILEHASH", selectedNode.Name);
                // The content is not on the file document itself; it is reached by looking up
                // TIFILEBINARYREFERENCE as a TIFILEBINARYHASH.
                Document tiBinaryDocument = Search.GetDocumentByTermMatch(search, "TIFILEBINARYHASH", image.Get("TIFILEBINARYREFERENCE"));
                Search.OutputBinary(tiBinaryDocument, fileTextBox);
            }
            else
            {
                fileTextBox.ClearAll();
            }
        }

        private static void UpdateTabPageMetaData(TreeNode selectedNode, IndexSearcher search, LogWindow metaDataTextBox)
        {
            if ((selectedNode == null) || (selectedNode.Level == 0))
            {
                return;
            }

            Document document = Search.GetDocumentByTermMatch(search, "TIFILEHASH", selectedNode.Name);
            metaDataTextBox.Clear();
            // Clear has just emptied the box, so the builder starts empty and the assignment below
            // replaces the whole pane.
            StringBuilder text = new StringBuilder(metaDataTextBox.Text);
            // Argument 6, printed on the second line, is the raw name bytes as lowercase hex
            // separated by spaces, e.g. bytes 0x4A 0xFF give "4a ff "; the negative widths
            // left-align and pad each value.
            text.AppendFormat("FileName:\t\t{0,-10}\r\nFileName:\t\t{6,-10}\r\nSectors:\t\t{1,-4}\r\nType:\t\t\t{2,-11}\r\nFileSize:\t\t{3,-10}\r\nTiFileId:\t\t{4,-20}\r\nTiFileBinaryId:\t{5,-20}\r\n\r\n",
                              Helper.FilterTiNameCharacters(document.Get("FILENAME")),
                              document.Get("SECTORS"),
                              document.Get("TYPE"),
                              document.Get("FILESIZE"),
                              document.Get("TIFILEHASH").ToLowerInvariant(),
                              document.Get("TIFILEBINARYREFERENCE").ToLowerInvariant(),
                              string.Format("{0} ", BitConverter.ToString(document.GetBinaryValue("FILENAME-BYTEFORMAT").Bytes)).Replace("-", " ").ToLowerInvariant()
                              );
            metaDataTextBox.Text = text.ToString();
        }

        private static void UpdateTabPageRelations(TreeNode selectedNode,
                                                   IndexSearcher search,
                                                   TreeView relationsTreeView,
                                                   BooleanQuery queryTiFile,
                                                   BooleanQuery queryDiskFileRecord,
                                                   BooleanQuery queryDiskClone)
        {
            if ((selectedNode == null) || (selectedNode.Level == 0))
            {
                return;
            }

            Document document = Search.GetDocumentByTermMatch(search, "TIFILEHASH", selectedNode.Name);
            // Each query must already hold at least two clauses; only the second is replaced, so
            // the first stays in force for every lookup and the caller's query object keeps the
            // last term set here. This first level finds files sharing the selected file's content
            // reference.
            queryTiFile.Clauses[1] = new BooleanClause(new TermQuery(new Term("TIFILEBINARYREFERENCE", document.Get("TIFILEBINARYREFERENCE"))), Occur.MUST);
            // Using MaxDoc as the hit limit keeps any match from being cut off.
            ScoreDoc[] hitsTiFiles = Search.PerformQuery(search, queryTiFile, search.IndexReader.MaxDoc);
            // BeginUpdate and EndUpdate bracket the rebuild so the tree does not repaint for every
            // node added.
            relationsTreeView.BeginUpdate();
            relationsTreeView.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            Search.TiFileSetTreeNodeImage(rootNode, document);
            rootNode.Text = document.Get("TIFILEBINARYREFERENCE").ToLowerInvariant();
            // The root label shows type then sectors, e.g. TYPE PROGRAM and SECTORS 33 give
            // "PROGRAM, 33 Sectors".
            rootNode.Text = string.Format("{1}, {0} Sectors", document.Get("SECTORS"), document.Get("TYPE"));

            foreach (ScoreDoc hit in hitsTiFiles)
            {
                Document docTiBinary = search.Doc(hit.Doc);
                TreeNode tiBinaryNode = new TreeNode();
                tiBinaryNode.Name = docTiBinary.Get("TIFILEHASH");
                tiBinaryNode.Text = string.Format("{0,-10}", Helper.FilterTiNameCharacters(docTiBinary.Get("FILENAME")));
                Search.TiFileSetTreeNodeImage(tiBinaryNode, docTiBinary);

                // Second level: disk file records whose TIFILEREFERENCE is this file's hash.
                queryDiskFileRecord.Clauses[1] = new BooleanClause(new TermQuery(new Term("TIFILEREFERENCE", docTiBinary.Get("TIFILEHASH"))), Occur.MUST);
                ScoreDoc[] hitsDiskFileRecords = Search.PerformQuery(search, queryDiskFileRecord, search.IndexReader.MaxDoc);

                foreach (ScoreDoc hitDiskFileRecords in hitsDiskFileRecords)
                {
                    Document docDiskFileRecord = search.Doc(hitDiskFileRecords.Doc);
                    TreeNode diskFileRecordNode = new TreeNode();
                    Search.DiskSetTreeNodeImage(diskFileRecordNode, docDiskFileRecord);
                    // The record's DISKMEMBEROF value serves both as the node name and as the term
                    // for the disk lookup below.
                    diskFileRecordNode.Name = docDiskFileRecord.Get("DISKMEMBEROF");
                    diskFileRecordNode.Text = string.Format("{0,-10}", Helper.FilterTiNameCharacters(docDiskFileRecord.Get("DISKNAME")));

                    // Third level: disks whose DISKREFERENCE matches, each shown as a grey node
                    // named and labelled with its PATH.
                    queryDiskClone.Clauses[1] = new BooleanClause(new TermQuery(new Term("DISKREFERENCE", docDiskFileRecord.Get("DISKMEMBEROF"))), Occur.MUST);
                    ScoreDoc[] hitsDisks = Search.PerformQuery(search, queryDiskClone, search.IndexReader.MaxDoc);

                    foreach (ScoreDoc hitDisks in hitsDisks)
                    {
                        Document docDisk = search.Doc(hitDisks.Doc);
                        TreeNode diskNode = new TreeNode();
                        diskNode.ImageKey = "Disk-Clone";
                        diskNode.SelectedImageKey = "Disk-Clone";
                        diskNode.Name = docDisk.Get("PATH");
                        diskNode.Text = docDisk.Get("PATH");
                        diskNode.ForeColor = Color.Gray;

                        diskFileRecordNode.Nodes.Add(diskNode);
                    }

                    tiBinaryNode.Nodes.Add(diskFileRecordNode);
                }

                rootNode.Nodes.Add(tiBinaryNode);
            }

            relationsTreeView.Nodes.Add(rootNode);
            // The finished tree is added in one step and fully expanded so all three levels show
            // at once.
            relationsTreeView.ExpandAll();
            relationsTreeView.EndUpdate();
        }
    }
}
