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
            this.SetClassic99FolderButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SetClassic99FolderButton
            // 
            this.SetClassic99FolderButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.SetClassic99FolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SetClassic99FolderButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SetClassic99FolderButton.Location = new System.Drawing.Point(12, 12);
            this.SetClassic99FolderButton.Name = "SetClassic99FolderButton";
            this.SetClassic99FolderButton.Size = new System.Drawing.Size(255, 42);
            this.SetClassic99FolderButton.TabIndex = 10;
            this.SetClassic99FolderButton.Text = "Set Classic99 Folder";
            this.SetClassic99FolderButton.UseVisualStyleBackColor = false;
            this.SetClassic99FolderButton.Click += new System.EventHandler(this.SetClassic99FolderButton_Click);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(279, 273);
            this.Controls.Add(this.SetClassic99FolderButton);
            this.Name = "SettingsForm";
            this.Text = "Settings";
            this.ResumeLayout(false);
        }
        private Button SetClassic99FolderButton;
    }
}
