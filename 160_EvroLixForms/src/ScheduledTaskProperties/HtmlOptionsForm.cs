/*
 * A modal dialog shows four HTML export flags from a shared TaskExportOptions as checkboxes and
 * copies the ticked states back into that same object only when it closes with OK, so any other
 * close leaves the options as they were.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EvroLix.Forms.ScheduledTaskProperties
{
    /// <summary>
    /// The HTML export options: one file with embedded graphics (.mht) or HTML with its graphics
    /// beside it, and which parts of the report are exported. OK writes them to the options.
    /// </summary>
    internal class HtmlOptionsForm : Form
    {
        /// <summary>
        /// The caller's object is edited in place; the form keeps no copy to return.
        /// </summary>
        private readonly TaskExportOptions _options;
        private readonly CheckBox _embedded = new CheckBox { Text = "Single file with embedded graphics (MHTML)", AutoSize = true };
        private readonly CheckBox _background = new CheckBox { Text = "Export background", AutoSize = true };
        private readonly CheckBox _graphics = new CheckBox { Text = "Export graphics", AutoSize = true };
        private readonly CheckBox _charts = new CheckBox { Text = "Export charts", AutoSize = true };

        public HtmlOptionsForm(TaskExportOptions options, bool singleReport)
        {
            _options = options;
            Text = "HTML options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(340, 170);

            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { _embedded, _background, _graphics, _charts });
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(164, 136), Size = new Size(80, 24) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(252, 136), Size = new Size(80, 24) };
            Controls.Add(ok);
            Controls.Add(cancel);
            // Added after the buttons, the fill-docked panel sits below them in z-order, so the
            // absolutely placed buttons stay visible over it.
            Controls.Add(panel);
            // Enter triggers OK and Esc triggers Cancel; because both buttons carry a
            // DialogResult, a click sets the form's result and closes it, which OnFormClosing then
            // reads.
            AcceptButton = ok;
            CancelButton = cancel;

            _embedded.Checked = options.EmbeddedHtml;
            _background.Checked = options.ExportBackground;
            _graphics.Checked = options.ExportGraphics;
            _charts.Checked = options.ExportCharts;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only an OK result commits the checkbox states; cancelling keeps the earlier values.
            if (DialogResult == DialogResult.OK)
            {
                _options.EmbeddedHtml = _embedded.Checked;
                _options.ExportBackground = _background.Checked;
                _options.ExportGraphics = _graphics.Checked;
                _options.ExportCharts = _charts.Checked;
            }
            // Called last so FormClosing handlers still run and can cancel the close.
            base.OnFormClosing(e);
        }
    }
}
