/*
 * Read-only dialog that shows one log message in a scrollable text box filling the window. A Close
 * button runs along the bottom, and Enter and Esc also trigger it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// Shows the full text of a log message, read-only, with a button to close it.
    /// </summary>
    internal class MessageForm : Form
    {
        public MessageForm(string message)
        {
            Text = "Message";
            Size = new Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;

            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Both;
            // With wrapping off, long lines stay whole and the horizontal scroll bar reaches them.
            text.WordWrap = false;
            text.Dock = DockStyle.Fill;
            text.Text = message;

            Button close = new Button();
            close.Text = "Close";
            close.DialogResult = DialogResult.OK;
            close.Dock = DockStyle.Bottom;

            // The filling text box is added before the bottom-docked button, so docking places the
            // button first and the text box takes the rest of the client area.
            Controls.Add(text);
            Controls.Add(close);
            AcceptButton = close;
            CancelButton = close;
        }
    }
}
