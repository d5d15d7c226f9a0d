namespace Web99.UI.Forms
{
    using System.Windows.Forms;

    partial class CommunicationForm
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
            this.ComboBox_Port = new System.Windows.Forms.ComboBox();
            this.Button_Connection = new System.Windows.Forms.Button();
            this.Log = new Web99.UI.LogWindow();
            this.SuspendLayout();
            // 
            // ComboBox_Port
            // 
            this.ComboBox_Port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBox_Port.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBox_Port.Location = new System.Drawing.Point(12, 12);
            this.ComboBox_Port.Name = "ComboBox_Port";
            this.ComboBox_Port.Size = new System.Drawing.Size(255, 32);
            this.ComboBox_Port.TabIndex = 0;
            this.ComboBox_Port.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Port_SelectedIndexChanged);
            // 
            // Button_Connection
            // 
            this.Button_Connection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Connection.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.Button_Connection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Connection.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Connection.Location = new System.Drawing.Point(317, 12);
            this.Button_Connection.Name = "Button_Connection";
            this.Button_Connection.Size = new System.Drawing.Size(155, 32);
            this.Button_Connection.TabIndex = 1;
            this.Button_Connection.UseVisualStyleBackColor = false;
            this.Button_Connection.Click += new System.EventHandler(this.Button_Connection_Click);
            // 
            // Log
            // 
            this.Log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Log.Location = new System.Drawing.Point(12, 56);
            this.Log.Name = "Log";
            this.Log.Size = new System.Drawing.Size(460, 293);
            this.Log.TabIndex = 2;
            this.Log.Text = "";
            // 
            // CommunicationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.Log);
            this.Controls.Add(this.Button_Connection);
            this.Controls.Add(this.ComboBox_Port);
            this.Name = "CommunicationForm";
            this.Text = "Web99 - Setup Communication";
            this.ResumeLayout(false);
        }
        private ComboBox ComboBox_Port;
        private Button Button_Connection;
        private LogWindow Log;
    }
}
