namespace Web99.UI.Forms
{
    using System.Windows.Forms;

    partial class SettingsForm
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
            this.SelectDiskRootFolderButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SelectDiskRootFolderButton
            // 
            this.SelectDiskRootFolderButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.SelectDiskRootFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectDiskRootFolderButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SelectDiskRootFolderButton.Location = new System.Drawing.Point(12, 12);
            this.SelectDiskRootFolderButton.Name = "SelectDiskRootFolderButton";
            this.SelectDiskRootFolderButton.Size = new System.Drawing.Size(255, 42);
            this.SelectDiskRootFolderButton.TabIndex = 10;
            this.SelectDiskRootFolderButton.Text = "Set Classic99 Folder";
            this.SelectDiskRootFolderButton.UseVisualStyleBackColor = false;
            this.SelectDiskRootFolderButton.Click += new System.EventHandler(this.SelectDiskRootFolderButton_Click);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(279, 273);
            this.Controls.Add(this.SelectDiskRootFolderButton);
            this.Name = "SettingsForm";
            this.Text = "Settings";
            this.ResumeLayout(false);
        }
        private Button SelectDiskRootFolderButton;
    }
}
