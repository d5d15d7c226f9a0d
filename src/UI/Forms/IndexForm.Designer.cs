using Web99.UI;

namespace Web99.UI.Forms
{
    using System.Windows.Forms;

    partial class IndexForm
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexForm));
            this.Log = new Web99.UI.LogWindow();
            this.StartIndexingButton = new System.Windows.Forms.Button();
            this.SelectDiskRootFolderButton = new System.Windows.Forms.Button();
            this.FindDuplicatesButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Log
            // 
            this.Log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Log.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Log.Location = new System.Drawing.Point(25, 72);
            this.Log.Name = "Log";
            this.Log.Size = new System.Drawing.Size(633, 422);
            this.Log.TabIndex = 8;
            this.Log.Text = "";
            // 
            // StartIndexingButton
            // 
            this.StartIndexingButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.StartIndexingButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.StartIndexingButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StartIndexingButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartIndexingButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.StartIndexingButton.Location = new System.Drawing.Point(286, 16);
            this.StartIndexingButton.Name = "StartIndexingButton";
            this.StartIndexingButton.Size = new System.Drawing.Size(170, 42);
            this.StartIndexingButton.TabIndex = 6;
            this.StartIndexingButton.Text = "Add To Index";
            this.StartIndexingButton.UseVisualStyleBackColor = false;
            this.StartIndexingButton.Click += new System.EventHandler(this.StartIndexingButton_Click);
            // 
            // SelectDiskRootFolderButton
            // 
            this.SelectDiskRootFolderButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.SelectDiskRootFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectDiskRootFolderButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SelectDiskRootFolderButton.Location = new System.Drawing.Point(25, 16);
            this.SelectDiskRootFolderButton.Name = "SelectDiskRootFolderButton";
            this.SelectDiskRootFolderButton.Size = new System.Drawing.Size(255, 42);
            this.SelectDiskRootFolderButton.TabIndex = 9;
            this.SelectDiskRootFolderButton.Text = "Select Disk Root Folder";
            this.SelectDiskRootFolderButton.UseVisualStyleBackColor = false;
            this.SelectDiskRootFolderButton.Click += new System.EventHandler(this.SelectDiskRootFolderButton_Click);
            // 
            // FindDuplicatesButton
            // 
            this.FindDuplicatesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.FindDuplicatesButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.FindDuplicatesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FindDuplicatesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FindDuplicatesButton.Location = new System.Drawing.Point(462, 16);
            this.FindDuplicatesButton.Name = "FindDuplicatesButton";
            this.FindDuplicatesButton.Size = new System.Drawing.Size(196, 42);
            this.FindDuplicatesButton.TabIndex = 10;
            this.FindDuplicatesButton.Text = "Find Duplicates";
            this.FindDuplicatesButton.UseVisualStyleBackColor = false;
            this.FindDuplicatesButton.Click += new System.EventHandler(this.FindDuplicatesButton_Click);
            // 
            // IndexForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(686, 520);
            this.Controls.Add(this.FindDuplicatesButton);
            this.Controls.Add(this.SelectDiskRootFolderButton);
            this.Controls.Add(this.Log);
            this.Controls.Add(this.StartIndexingButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "IndexForm";
            this.Text = "Web99 - Index and Search your TI-99 Files and Disks";
            this.ResumeLayout(false);
        }
        private LogWindow Log;
        private Button StartIndexingButton;
        private Button SelectDiskRootFolderButton;
        private Button FindDuplicatesButton;
    }
}
