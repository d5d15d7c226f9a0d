namespace Web99.UI.Forms
{
    partial class SearchForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
            this.SearchFormTreeImageList = new System.Windows.Forms.ImageList(this.components);
            this.SearchFormTreeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SearchFormTreeContextMenuItemClassic99 = new System.Windows.Forms.ToolStripMenuItem();
            this.SearchFormSplitContainer = new System.Windows.Forms.SplitContainer();
            this.SearchButton = new System.Windows.Forms.Button();
            this.SearchFormTreeStatusText = new System.Windows.Forms.Label();
            this.SearchFormTree = new System.Windows.Forms.TreeView();
            this.SearchFormTabs = new System.Windows.Forms.TabControl();
            this.TabSearchFilter = new System.Windows.Forms.TabPage();
            this.SearchFilterTabLabelResultNumber = new System.Windows.Forms.Label();
            this.SearchFilterTabFilterResultNumber = new System.Windows.Forms.NumericUpDown();
            this.SearchFilterTabLabelFileSizeRange = new System.Windows.Forms.Label();
            this.SearchFilterTabLabelFullText = new System.Windows.Forms.Label();
            this.SearchFilterTabFilterFullText = new System.Windows.Forms.TextBox();
            this.SearchFilterTabFilterFileType = new System.Windows.Forms.CheckedListBox();
            this.SearchFilterTabLabelType = new System.Windows.Forms.Label();
            this.SearchFilterTabFilterFileSizeUpperBound = new System.Windows.Forms.NumericUpDown();
            this.SearchFilterTabFilterFileSizeLowerBound = new System.Windows.Forms.NumericUpDown();
            this.SearchFilterTabLabelFileSize = new System.Windows.Forms.Label();
            this.SearchFilterTabLabelFileName = new System.Windows.Forms.Label();
            this.SearchFilterTabFilterFileName = new System.Windows.Forms.TextBox();
            this.TabContent = new System.Windows.Forms.TabPage();
            this.ContentTabTextWindow = new ScintillaNET.Scintilla();
            this.TabBinary = new System.Windows.Forms.TabPage();
            this.GromDecodeTabTextWindow = new ScintillaNET.Scintilla();
            this.TabMetaData = new System.Windows.Forms.TabPage();
            this.MetaDataTabTextWindow = new Web99.UI.LogWindow();
            this.TabRelations = new System.Windows.Forms.TabPage();
            this.RelationsTabTreeView = new System.Windows.Forms.TreeView();
            this.SearchFormTreeContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SearchFormSplitContainer)).BeginInit();
            this.SearchFormSplitContainer.Panel1.SuspendLayout();
            this.SearchFormSplitContainer.Panel2.SuspendLayout();
            this.SearchFormSplitContainer.SuspendLayout();
            this.SearchFormTabs.SuspendLayout();
            this.TabSearchFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SearchFilterTabFilterResultNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchFilterTabFilterFileSizeUpperBound)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchFilterTabFilterFileSizeLowerBound)).BeginInit();
            this.TabContent.SuspendLayout();
            this.TabBinary.SuspendLayout();
            this.TabMetaData.SuspendLayout();
            this.TabRelations.SuspendLayout();
            this.SuspendLayout();
            // 
            // SearchFormTreeImageList
            // 
            this.SearchFormTreeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SearchFormTreeImageList.ImageStream")));
            this.SearchFormTreeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.SearchFormTreeImageList.Images.SetKeyName(0, "Disk-Red");
            this.SearchFormTreeImageList.Images.SetKeyName(1, "Disk-Blue");
            this.SearchFormTreeImageList.Images.SetKeyName(2, "Document-Red");
            this.SearchFormTreeImageList.Images.SetKeyName(3, "App-Blue");
            this.SearchFormTreeImageList.Images.SetKeyName(4, "App-Green");
            this.SearchFormTreeImageList.Images.SetKeyName(5, "Disk-Black");
            this.SearchFormTreeImageList.Images.SetKeyName(6, "TIBasic");
            this.SearchFormTreeImageList.Images.SetKeyName(7, "TiBasicDark");
            this.SearchFormTreeImageList.Images.SetKeyName(8, "Disk-Clone");
            // 
            // SearchFormTreeContextMenu
            // 
            this.SearchFormTreeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SearchFormTreeContextMenuItemClassic99});
            this.SearchFormTreeContextMenu.Name = "SearchFormTreeContextMenu";
            this.SearchFormTreeContextMenu.Size = new System.Drawing.Size(162, 26);
            // 
            // SearchFormTreeContextMenuItemClassic99
            // 
            this.SearchFormTreeContextMenuItemClassic99.Name = "SearchFormTreeContextMenuItemClassic99";
            this.SearchFormTreeContextMenuItemClassic99.Size = new System.Drawing.Size(161, 22);
            this.SearchFormTreeContextMenuItemClassic99.Text = "Copy To Classic99";
            this.SearchFormTreeContextMenuItemClassic99.Click += new System.EventHandler(this.SearchFormTreeContextMenuItemClassic99_Click);
            // 
            // SearchFormSplitContainer
            // 
            this.SearchFormSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchFormSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.SearchFormSplitContainer.Location = new System.Drawing.Point(12, 12);
            this.SearchFormSplitContainer.Name = "SearchFormSplitContainer";
            // 
            // SearchFormSplitContainer.Panel1
            // 
            this.SearchFormSplitContainer.Panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.SearchFormSplitContainer.Panel1.Controls.Add(this.SearchButton);
            this.SearchFormSplitContainer.Panel1.Controls.Add(this.SearchFormTreeStatusText);
            this.SearchFormSplitContainer.Panel1.Controls.Add(this.SearchFormTree);
            // 
            // SearchFormSplitContainer.Panel2
            // 
            this.SearchFormSplitContainer.Panel2.Controls.Add(this.SearchFormTabs);
            this.SearchFormSplitContainer.Size = new System.Drawing.Size(850, 529);
            this.SearchFormSplitContainer.SplitterDistance = 290;
            this.SearchFormSplitContainer.SplitterWidth = 3;
            this.SearchFormSplitContainer.TabIndex = 23;
            // 
            // SearchButton
            // 
            this.SearchButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.SearchButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SearchButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchButton.Location = new System.Drawing.Point(64, 3);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(165, 36);
            this.SearchButton.TabIndex = 15;
            this.SearchButton.Text = "Search";
            this.SearchButton.UseVisualStyleBackColor = false;
            this.SearchButton.Click += new System.EventHandler(this.SearchTiFilesButton_Click);
            // 
            // SearchFormTreeStatusText
            // 
            this.SearchFormTreeStatusText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SearchFormTreeStatusText.AutoSize = true;
            this.SearchFormTreeStatusText.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.SearchFormTreeStatusText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SearchFormTreeStatusText.Font = new System.Drawing.Font("Consolas", 11.25F);
            this.SearchFormTreeStatusText.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.SearchFormTreeStatusText.Location = new System.Drawing.Point(0, 509);
            this.SearchFormTreeStatusText.MinimumSize = new System.Drawing.Size(289, 0);
            this.SearchFormTreeStatusText.Name = "SearchFormTreeStatusText";
            this.SearchFormTreeStatusText.Size = new System.Drawing.Size(289, 20);
            this.SearchFormTreeStatusText.TabIndex = 4;
            // 
            // SearchFormTree
            // 
            this.SearchFormTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.SearchFormTree.ContextMenuStrip = this.SearchFormTreeContextMenu;
            this.SearchFormTree.Font = new System.Drawing.Font("Consolas", 11.25F);
            this.SearchFormTree.FullRowSelect = true;
            this.SearchFormTree.HideSelection = false;
            this.SearchFormTree.Indent = 19;
            this.SearchFormTree.Location = new System.Drawing.Point(0, 43);
            this.SearchFormTree.Name = "SearchFormTree";
            this.SearchFormTree.ShowPlusMinus = false;
            this.SearchFormTree.ShowRootLines = false;
            this.SearchFormTree.Size = new System.Drawing.Size(289, 463);
            this.SearchFormTree.TabIndex = 3;
            this.SearchFormTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SearchFormTree_AfterSelect);
            // 
            // SearchFormTabs
            // 
            this.SearchFormTabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchFormTabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.SearchFormTabs.Controls.Add(this.TabSearchFilter);
            this.SearchFormTabs.Controls.Add(this.TabContent);
            this.SearchFormTabs.Controls.Add(this.TabBinary);
            this.SearchFormTabs.Controls.Add(this.TabMetaData);
            this.SearchFormTabs.Controls.Add(this.TabRelations);
            this.SearchFormTabs.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchFormTabs.ItemSize = new System.Drawing.Size(60, 36);
            this.SearchFormTabs.Location = new System.Drawing.Point(3, 3);
            this.SearchFormTabs.Name = "SearchFormTabs";
            this.SearchFormTabs.SelectedIndex = 0;
            this.SearchFormTabs.Size = new System.Drawing.Size(565, 534);
            this.SearchFormTabs.TabIndex = 11;
            this.SearchFormTabs.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.SearchFormTabs_Selecting);
            // 
            // TabSearchFilter
            // 
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabLabelResultNumber);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabFilterResultNumber);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabLabelFileSizeRange);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabLabelFullText);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabFilterFullText);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabFilterFileType);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabLabelType);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabFilterFileSizeUpperBound);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabFilterFileSizeLowerBound);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabLabelFileSize);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabLabelFileName);
            this.TabSearchFilter.Controls.Add(this.SearchFilterTabFilterFileName);
            this.TabSearchFilter.Location = new System.Drawing.Point(4, 40);
            this.TabSearchFilter.Name = "TabSearchFilter";
            this.TabSearchFilter.Size = new System.Drawing.Size(557, 490);
            this.TabSearchFilter.TabIndex = 3;
            this.TabSearchFilter.Text = "Search Filter";
            this.TabSearchFilter.UseVisualStyleBackColor = true;
            // 
            // SearchFilterTabLabelResultNumber
            // 
            this.SearchFilterTabLabelResultNumber.AutoSize = true;
            this.SearchFilterTabLabelResultNumber.Location = new System.Drawing.Point(17, 236);
            this.SearchFilterTabLabelResultNumber.Name = "SearchFilterTabLabelResultNumber";
            this.SearchFilterTabLabelResultNumber.Size = new System.Drawing.Size(199, 24);
            this.SearchFilterTabLabelResultNumber.TabIndex = 23;
            this.SearchFilterTabLabelResultNumber.Text = "Limit Result Number to";
            // 
            // SearchFilterTabFilterResultNumber
            // 
            this.SearchFilterTabFilterResultNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchFilterTabFilterResultNumber.Location = new System.Drawing.Point(223, 234);
            this.SearchFilterTabFilterResultNumber.Margin = new System.Windows.Forms.Padding(10);
            this.SearchFilterTabFilterResultNumber.Maximum = new decimal(new int[] {
            9000000,
            0,
            0,
            0});
            this.SearchFilterTabFilterResultNumber.Name = "SearchFilterTabFilterResultNumber";
            this.SearchFilterTabFilterResultNumber.Size = new System.Drawing.Size(93, 29);
            this.SearchFilterTabFilterResultNumber.TabIndex = 22;
            this.SearchFilterTabFilterResultNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SearchFilterTabFilterResultNumber.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            // 
            // SearchFilterTabLabelFileSizeRange
            // 
            this.SearchFilterTabLabelFileSizeRange.AutoSize = true;
            this.SearchFilterTabLabelFileSizeRange.Location = new System.Drawing.Point(206, 53);
            this.SearchFilterTabLabelFileSizeRange.Name = "SearchFilterTabLabelFileSizeRange";
            this.SearchFilterTabLabelFileSizeRange.Size = new System.Drawing.Size(25, 24);
            this.SearchFilterTabLabelFileSizeRange.TabIndex = 14;
            this.SearchFilterTabLabelFileSizeRange.Text = "to";
            // 
            // SearchFilterTabLabelFullText
            // 
            this.SearchFilterTabLabelFullText.AutoSize = true;
            this.SearchFilterTabLabelFullText.Location = new System.Drawing.Point(17, 203);
            this.SearchFilterTabLabelFullText.Name = "SearchFilterTabLabelFullText";
            this.SearchFilterTabLabelFullText.Size = new System.Drawing.Size(83, 24);
            this.SearchFilterTabLabelFullText.TabIndex = 8;
            this.SearchFilterTabLabelFullText.Text = "Full Text";
            // 
            // SearchFilterTabFilterFullText
            // 
            this.SearchFilterTabFilterFullText.Location = new System.Drawing.Point(125, 200);
            this.SearchFilterTabFilterFullText.Name = "SearchFilterTabFilterFullText";
            this.SearchFilterTabFilterFullText.Size = new System.Drawing.Size(191, 29);
            this.SearchFilterTabFilterFullText.TabIndex = 7;
            // 
            // SearchFilterTabFilterFileType
            // 
            this.SearchFilterTabFilterFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchFilterTabFilterFileType.BackColor = System.Drawing.SystemColors.Control;
            this.SearchFilterTabFilterFileType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SearchFilterTabFilterFileType.CheckOnClick = true;
            this.SearchFilterTabFilterFileType.ColumnWidth = 130;
            this.SearchFilterTabFilterFileType.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchFilterTabFilterFileType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SearchFilterTabFilterFileType.Items.AddRange(new object[] {
            "Dis/Fix",
            "Dis/Var",
            "Int/Fix",
            "Int/Var",
            "Program",
            "TiBasic",
            "TiXBasic"});
            this.SearchFilterTabFilterFileType.Location = new System.Drawing.Point(125, 86);
            this.SearchFilterTabFilterFileType.MultiColumn = true;
            this.SearchFilterTabFilterFileType.Name = "SearchFilterTabFilterFileType";
            this.SearchFilterTabFilterFileType.Size = new System.Drawing.Size(376, 96);
            this.SearchFilterTabFilterFileType.TabIndex = 6;
            // 
            // SearchFilterTabLabelType
            // 
            this.SearchFilterTabLabelType.AutoSize = true;
            this.SearchFilterTabLabelType.Location = new System.Drawing.Point(17, 90);
            this.SearchFilterTabLabelType.Name = "SearchFilterTabLabelType";
            this.SearchFilterTabLabelType.Size = new System.Drawing.Size(53, 24);
            this.SearchFilterTabLabelType.TabIndex = 5;
            this.SearchFilterTabLabelType.Text = "Type";
            // 
            // SearchFilterTabFilterFileSizeUpperBound
            // 
            this.SearchFilterTabFilterFileSizeUpperBound.Location = new System.Drawing.Point(251, 51);
            this.SearchFilterTabFilterFileSizeUpperBound.Maximum = new decimal(new int[] {
            1600,
            0,
            0,
            0});
            this.SearchFilterTabFilterFileSizeUpperBound.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SearchFilterTabFilterFileSizeUpperBound.Name = "SearchFilterTabFilterFileSizeUpperBound";
            this.SearchFilterTabFilterFileSizeUpperBound.Size = new System.Drawing.Size(65, 29);
            this.SearchFilterTabFilterFileSizeUpperBound.TabIndex = 4;
            this.SearchFilterTabFilterFileSizeUpperBound.Value = new decimal(new int[] {
            1600,
            0,
            0,
            0});
            // 
            // SearchFilterTabFilterFileSizeLowerBound
            // 
            this.SearchFilterTabFilterFileSizeLowerBound.Location = new System.Drawing.Point(125, 51);
            this.SearchFilterTabFilterFileSizeLowerBound.Maximum = new decimal(new int[] {
            1600,
            0,
            0,
            0});
            this.SearchFilterTabFilterFileSizeLowerBound.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SearchFilterTabFilterFileSizeLowerBound.Name = "SearchFilterTabFilterFileSizeLowerBound";
            this.SearchFilterTabFilterFileSizeLowerBound.Size = new System.Drawing.Size(65, 29);
            this.SearchFilterTabFilterFileSizeLowerBound.TabIndex = 3;
            this.SearchFilterTabFilterFileSizeLowerBound.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // SearchFilterTabLabelFileSize
            // 
            this.SearchFilterTabLabelFileSize.AutoSize = true;
            this.SearchFilterTabLabelFileSize.Location = new System.Drawing.Point(17, 53);
            this.SearchFilterTabLabelFileSize.Name = "SearchFilterTabLabelFileSize";
            this.SearchFilterTabLabelFileSize.Size = new System.Drawing.Size(77, 24);
            this.SearchFilterTabLabelFileSize.TabIndex = 2;
            this.SearchFilterTabLabelFileSize.Text = "FileSize";
            // 
            // SearchFilterTabLabelFileName
            // 
            this.SearchFilterTabLabelFileName.AutoSize = true;
            this.SearchFilterTabLabelFileName.Location = new System.Drawing.Point(17, 19);
            this.SearchFilterTabLabelFileName.Name = "SearchFilterTabLabelFileName";
            this.SearchFilterTabLabelFileName.Size = new System.Drawing.Size(92, 24);
            this.SearchFilterTabLabelFileName.TabIndex = 1;
            this.SearchFilterTabLabelFileName.Text = "FileName";
            // 
            // SearchFilterTabFilterFileName
            // 
            this.SearchFilterTabFilterFileName.Location = new System.Drawing.Point(125, 16);
            this.SearchFilterTabFilterFileName.Name = "SearchFilterTabFilterFileName";
            this.SearchFilterTabFilterFileName.Size = new System.Drawing.Size(191, 29);
            this.SearchFilterTabFilterFileName.TabIndex = 0;
            // 
            // TabContent
            // 
            this.TabContent.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.TabContent.Controls.Add(this.ContentTabTextWindow);
            this.TabContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TabContent.Location = new System.Drawing.Point(4, 40);
            this.TabContent.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.TabContent.Name = "TabContent";
            this.TabContent.Padding = new System.Windows.Forms.Padding(3);
            this.TabContent.Size = new System.Drawing.Size(557, 490);
            this.TabContent.TabIndex = 0;
            this.TabContent.Text = "Content";
            // 
            // ContentTabTextWindow
            // 
            this.ContentTabTextWindow.AdditionalCaretForeColor = System.Drawing.Color.Black;
            this.ContentTabTextWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContentTabTextWindow.Lexer = ScintillaNET.Lexer.BlitzBasic;
            this.ContentTabTextWindow.Location = new System.Drawing.Point(0, 0);
            this.ContentTabTextWindow.Name = "ContentTabTextWindow";
            this.ContentTabTextWindow.ScrollWidth = 280;
            this.ContentTabTextWindow.Size = new System.Drawing.Size(550, 486);
            this.ContentTabTextWindow.TabIndex = 10;
            this.ContentTabTextWindow.UseTabs = false;
            // 
            // TabBinary
            // 
            this.TabBinary.Controls.Add(this.GromDecodeTabTextWindow);
            this.TabBinary.Location = new System.Drawing.Point(4, 40);
            this.TabBinary.Name = "TabBinary";
            this.TabBinary.Size = new System.Drawing.Size(557, 490);
            this.TabBinary.TabIndex = 4;
            this.TabBinary.Text = "GromDecode";
            this.TabBinary.UseVisualStyleBackColor = true;
            // 
            // GromDecodeTabTextWindow
            // 
            this.GromDecodeTabTextWindow.AdditionalCaretForeColor = System.Drawing.Color.Black;
            this.GromDecodeTabTextWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GromDecodeTabTextWindow.Lexer = ScintillaNET.Lexer.BlitzBasic;
            this.GromDecodeTabTextWindow.Location = new System.Drawing.Point(0, 0);
            this.GromDecodeTabTextWindow.Name = "GromDecodeTabTextWindow";
            this.GromDecodeTabTextWindow.ScrollWidth = 280;
            this.GromDecodeTabTextWindow.Size = new System.Drawing.Size(550, 486);
            this.GromDecodeTabTextWindow.TabIndex = 11;
            this.GromDecodeTabTextWindow.UseTabs = false;
            // 
            // TabMetaData
            // 
            this.TabMetaData.BackColor = System.Drawing.Color.White;
            this.TabMetaData.Controls.Add(this.MetaDataTabTextWindow);
            this.TabMetaData.Location = new System.Drawing.Point(4, 40);
            this.TabMetaData.Name = "TabMetaData";
            this.TabMetaData.Padding = new System.Windows.Forms.Padding(3);
            this.TabMetaData.Size = new System.Drawing.Size(557, 490);
            this.TabMetaData.TabIndex = 1;
            this.TabMetaData.Text = "Meta Data";
            // 
            // MetaDataTabTextWindow
            // 
            this.MetaDataTabTextWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MetaDataTabTextWindow.Font = new System.Drawing.Font("Consolas", 11.25F);
            this.MetaDataTabTextWindow.Location = new System.Drawing.Point(0, 0);
            this.MetaDataTabTextWindow.Name = "MetaDataTabTextWindow";
            this.MetaDataTabTextWindow.Size = new System.Drawing.Size(550, 486);
            this.MetaDataTabTextWindow.TabIndex = 0;
            this.MetaDataTabTextWindow.Text = "";
            // 
            // TabRelations
            // 
            this.TabRelations.BackColor = System.Drawing.SystemColors.Window;
            this.TabRelations.Controls.Add(this.RelationsTabTreeView);
            this.TabRelations.Location = new System.Drawing.Point(4, 40);
            this.TabRelations.Name = "TabRelations";
            this.TabRelations.Size = new System.Drawing.Size(557, 490);
            this.TabRelations.TabIndex = 2;
            this.TabRelations.Text = "Relations";
            // 
            // RelationsTabTreeView
            // 
            this.RelationsTabTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RelationsTabTreeView.Font = new System.Drawing.Font("Consolas", 11.25F);
            this.RelationsTabTreeView.FullRowSelect = true;
            this.RelationsTabTreeView.HideSelection = false;
            this.RelationsTabTreeView.ImageIndex = 0;
            this.RelationsTabTreeView.ImageList = this.SearchFormTreeImageList;
            this.RelationsTabTreeView.Indent = 19;
            this.RelationsTabTreeView.Location = new System.Drawing.Point(0, 0);
            this.RelationsTabTreeView.Name = "RelationsTabTreeView";
            this.RelationsTabTreeView.SelectedImageIndex = 1;
            this.RelationsTabTreeView.ShowPlusMinus = false;
            this.RelationsTabTreeView.ShowRootLines = false;
            this.RelationsTabTreeView.Size = new System.Drawing.Size(550, 486);
            this.RelationsTabTreeView.TabIndex = 4;
            // 
            // SearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(874, 553);
            this.Controls.Add(this.SearchFormSplitContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SearchForm";
            this.Text = "Web99 - Index and Search your TI-99 Files and Disks";
            this.SearchFormTreeContextMenu.ResumeLayout(false);
            this.SearchFormSplitContainer.Panel1.ResumeLayout(false);
            this.SearchFormSplitContainer.Panel1.PerformLayout();
            this.SearchFormSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SearchFormSplitContainer)).EndInit();
            this.SearchFormSplitContainer.ResumeLayout(false);
            this.SearchFormTabs.ResumeLayout(false);
            this.TabSearchFilter.ResumeLayout(false);
            this.TabSearchFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SearchFilterTabFilterResultNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchFilterTabFilterFileSizeUpperBound)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchFilterTabFilterFileSizeLowerBound)).EndInit();
            this.TabContent.ResumeLayout(false);
            this.TabBinary.ResumeLayout(false);
            this.TabMetaData.ResumeLayout(false);
            this.TabRelations.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView SearchFormTree;
        private System.Windows.Forms.ImageList SearchFormTreeImageList;
        private System.Windows.Forms.Button SearchButton;
        private System.Windows.Forms.NumericUpDown SearchFilterTabFilterResultNumber;
        private System.Windows.Forms.SplitContainer SearchFormSplitContainer;
        private ScintillaNET.Scintilla ContentTabTextWindow;
        private System.Windows.Forms.TabControl SearchFormTabs;
        private System.Windows.Forms.TabPage TabContent;
        private System.Windows.Forms.TabPage TabMetaData;
        private LogWindow MetaDataTabTextWindow;
        private System.Windows.Forms.TabPage TabRelations;
        private System.Windows.Forms.TreeView RelationsTabTreeView;
        private System.Windows.Forms.Label SearchFormTreeStatusText;
        private System.Windows.Forms.TabPage TabSearchFilter;
        private System.Windows.Forms.Label SearchFilterTabLabelFileName;
        private System.Windows.Forms.TextBox SearchFilterTabFilterFileName;
        private System.Windows.Forms.Label SearchFilterTabLabelFileSize;
        private System.Windows.Forms.NumericUpDown SearchFilterTabFilterFileSizeUpperBound;
        private System.Windows.Forms.NumericUpDown SearchFilterTabFilterFileSizeLowerBound;
        private System.Windows.Forms.Label SearchFilterTabLabelType;
        private System.Windows.Forms.CheckedListBox SearchFilterTabFilterFileType;
        private System.Windows.Forms.Label SearchFilterTabLabelFullText;
        private System.Windows.Forms.TextBox SearchFilterTabFilterFullText;
        private System.Windows.Forms.Label SearchFilterTabLabelFileSizeRange;
        private System.Windows.Forms.Label SearchFilterTabLabelResultNumber;
        private System.Windows.Forms.ContextMenuStrip SearchFormTreeContextMenu;
        private System.Windows.Forms.ToolStripMenuItem SearchFormTreeContextMenuItemClassic99;
        private System.Windows.Forms.TabPage TabBinary;
        private ScintillaNET.Scintilla GromDecodeTabTextWindow;
    }
}
