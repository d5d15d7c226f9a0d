/*
 * Lets the user pick the folder kept in the user-scoped Classic99Path setting.
 */
namespace Web99.UI.Forms
{
    using System.Windows.Forms;

    /// <summary>
    /// Form to set the paths for data storage.
    /// </summary>
    public partial class SettingsForm : Form
    {
        public SettingsForm()
        {
            this.InitializeComponent();
        }
        private void SetClassic99FolderButton_Click(object sender, System.EventArgs e)
        {
            using (FolderBrowserDialog browser = new FolderBrowserDialog())
            {
                browser.ShowNewFolderButton = true;
                // The dialog opens at the currently stored folder.
                browser.SelectedPath = Web99.Properties.Settings.Default.Classic99Path;
                // Cancelling or an empty path leaves the setting untouched.
                if (browser.ShowDialog() == DialogResult.OK && browser.SelectedPath.Length > 0)
                {
                    Web99.Properties.Settings.Default.Classic99Path = browser.SelectedPath;
                    // Save persists the new path beyond this run.
                    Web99.Properties.Settings.Default.Save();
                }
            }
        }
    }
}
