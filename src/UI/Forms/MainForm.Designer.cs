namespace Web99.UI.Forms
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.SetupIndexButton = new System.Windows.Forms.Button();
            this.SetupCommunicationButton = new System.Windows.Forms.Button();
            this.SearchButton = new System.Windows.Forms.Button();
            this.CopyrightLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.SettingsButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SetupIndexButton
            // 
            this.SetupIndexButton.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.SetupIndexButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SetupIndexButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SetupIndexButton.Location = new System.Drawing.Point(26, 307);
            this.SetupIndexButton.Name = "SetupIndexButton";
            this.SetupIndexButton.Size = new System.Drawing.Size(294, 69);
            this.SetupIndexButton.TabIndex = 0;
            this.SetupIndexButton.Text = "Setup Index";
            this.SetupIndexButton.UseVisualStyleBackColor = false;
            this.SetupIndexButton.Click += new System.EventHandler(this.SetupIndexButton_Click);
            // 
            // SetupCommunicationButton
            // 
            this.SetupCommunicationButton.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.SetupCommunicationButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SetupCommunicationButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SetupCommunicationButton.Location = new System.Drawing.Point(26, 117);
            this.SetupCommunicationButton.Name = "SetupCommunicationButton";
            this.SetupCommunicationButton.Size = new System.Drawing.Size(294, 69);
            this.SetupCommunicationButton.TabIndex = 1;
            this.SetupCommunicationButton.Text = "Setup Communication";
            this.SetupCommunicationButton.UseVisualStyleBackColor = false;
            this.SetupCommunicationButton.Click += new System.EventHandler(this.SetupCommunicationButton_Click);
            // 
            // SearchButton
            // 
            this.SearchButton.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.SearchButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SearchButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchButton.Location = new System.Drawing.Point(26, 22);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(294, 69);
            this.SearchButton.TabIndex = 3;
            this.SearchButton.Text = "Search";
            this.SearchButton.UseVisualStyleBackColor = false;
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // CopyrightLabel
            // 
            this.CopyrightLabel.AutoSize = true;
            this.CopyrightLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CopyrightLabel.ForeColor = System.Drawing.Color.Black;
            this.CopyrightLabel.Location = new System.Drawing.Point(169, 395);
            this.CopyrightLabel.Name = "CopyrightLabel";
            this.CopyrightLabel.Size = new System.Drawing.Size(151, 16);
            this.CopyrightLabel.TabIndex = 4;
            this.CopyrightLabel.Text = "© 2015 Robin Example";
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VersionLabel.Location = new System.Drawing.Point(23, 395);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(115, 16);
            this.VersionLabel.TabIndex = 5;
            this.VersionLabel.Text = "Version 0.5 Beta 4";
            // 
            // SettingsButton
            // 
            this.SettingsButton.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.SettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SettingsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SettingsButton.Location = new System.Drawing.Point(26, 212);
            this.SettingsButton.Name = "SettingsButton";
            this.SettingsButton.Size = new System.Drawing.Size(294, 69);
            this.SettingsButton.TabIndex = 6;
            this.SettingsButton.Text = "Settings";
            this.SettingsButton.UseVisualStyleBackColor = false;
            this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.ClientSize = new System.Drawing.Size(344, 420);
            this.Controls.Add(this.SettingsButton);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.CopyrightLabel);
            this.Controls.Add(this.SearchButton);
            this.Controls.Add(this.SetupCommunicationButton);
            this.Controls.Add(this.SetupIndexButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "Web99";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button SetupIndexButton;
        private System.Windows.Forms.Button SetupCommunicationButton;
        private System.Windows.Forms.Button SearchButton;
        private System.Windows.Forms.Label CopyrightLabel;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Button SettingsButton;
    }
}
