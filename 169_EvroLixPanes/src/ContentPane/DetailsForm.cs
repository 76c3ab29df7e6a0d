using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// Shows the full text of a task log cell (a message, the recipients or the reports, one a line),
    /// read-only; the caller gives the title.
    /// </summary>
    internal class DetailsForm : Form
    {
        public DetailsForm(string text)
        {
            TextBox box = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = text ?? string.Empty };
            Button close = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(box);
            Controls.Add(close);
            AcceptButton = close;
            CancelButton = close;
            ClientSize = new Size(400, 240);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
        }

        public DetailsForm(IEnumerable<string> lines)
            : this(string.Join(Environment.NewLine, lines))
        {
        }
    }
}
