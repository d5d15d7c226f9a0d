/*
 * Turns a rich text box into an append-only log: each call adds one line ending in CRLF, labelled
 * with its level unless it comes through NoType, and then scrolls to the end.
 */
namespace Web99.UI
{
    using System.Text;
    using System.Windows.Forms;
    using Web99.Properties;

    public class LogWindow : RichTextBox
    {
        public void SaveLog()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = "*.rtf";
            dialog.Filter = Resources.LogWindow_SaveLog_RTF_Files___rtf;
            dialog.ShowDialog();
        }

        public void Error(string str)
        {
            this.Log(str, "Error");
        }

        public void Warn(string str)
        {
            this.Log(str, "Warn");
        }

        public void NoType(string str)
        {
            var text = new StringBuilder(this.Text);
            text.AppendFormat("{0}\r\n", str);
            this.Text = text.ToString();
            this.SelectionStart = this.Text.Length;
            this.ScrollToCaret();
        }

        public void Info(string str)
        {
            this.Log(str, "Info");
        }

        /// <summary>
        /// When set, Debug lines are dropped; every other level still logs.
        /// </summary>
        public bool DoNotLogDebugMessages = false;
        public void Debug(string str)
        {
            if (DoNotLogDebugMessages)
            {
                return;
            }

            this.Log(str, "Debug");
        }

        public void Sent(string str)
        {
            this.Log(str, "Sent");
        }

        public void Received(string str)
        {
            this.Log(str, "Received");
        }

        private void Log(string str, string type)
        {
            // The whole existing text is copied and reassigned on every call, so each append costs
            // time in proportion to the log's length; e.g. Info("Done") adds the line "Info:
            // Done".
            var text = new StringBuilder(this.Text);
            text.AppendFormat("{0}: {1}\r\n", type, str);
            this.Text = text.ToString();
            // Moving the caret past the last character before scrolling keeps the newest line in
            // view.
            this.SelectionStart = this.Text.Length;
            this.ScrollToCaret();
        }
    }
}
