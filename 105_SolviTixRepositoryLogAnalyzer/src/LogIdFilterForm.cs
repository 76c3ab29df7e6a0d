/*
 * Modal dialog that edits a log ID filter. The constructor copies the current filter's state into
 * the controls: an on/off box with a checked list for the predefined ranges, and an on/off box
 * with a text field for custom IDs and ranges. OK writes the controls into a fresh LogIdFilter
 * held by the form, never into the one passed in. The dialog closes only if ApplyFilter accepts
 * that filter, after which the caller reads LogIdFilter. Cancel closes at once without touching
 * the filter passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// Edits a log ID filter: the predefined ID ranges to show and a custom list of IDs and ranges.
    /// OK applies the edited copy (LogIdFilter); a custom filter that does not parse keeps the dialog open.
    /// </summary>
    internal class LogIdFilterForm : Form
    {
        /// <summary>
        /// A separate filter, so edits never reach the caller's filter; the caller takes this one
        /// after OK.
        /// </summary>
        private readonly LogIdFilter _filter = new LogIdFilter();
        private readonly CheckBox _predefinedEnabled = new CheckBox();
        private readonly CheckedListBox _predefined = new CheckedListBox();
        private readonly CheckBox _customEnabled = new CheckBox();
        private readonly TextBox _custom = new TextBox();

        public LogIdFilterForm(LogIdFilter currentFilter)
        {
            Text = "Log ID Filter";
            ClientSize = new Size(320, 250);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            _predefinedEnabled.Text = "Predefined ranges";
            _predefinedEnabled.SetBounds(10, 10, 300, 20);
            _predefinedEnabled.Checked = currentFilter.PredefinedRangesEnabled;
            _predefined.SetBounds(10, 35, 300, 100);
            _predefined.CheckOnClick = true;
            string[] captions = currentFilter.GetPredefinedCaptions();
            // Each caption's index is the range index given to IsRangeChecked here and to
            // SetRangeCheck in OnOk, so the list must keep the order GetPredefinedCaptions
            // returns.
            for (int i = 0; i < captions.Length; i++)
                _predefined.Items.Add(captions[i], currentFilter.IsRangeChecked(i));

            _customEnabled.Text = "Custom IDs and ranges (e.g. 100, 200-299)";
            _customEnabled.SetBounds(10, 145, 300, 20);
            _customEnabled.Checked = currentFilter.CustomFilterEnabled;
            _custom.SetBounds(10, 170, 300, 20);
            _custom.Text = currentFilter.CustomFilter;

            Button ok = new Button();
            ok.Text = "OK";
            ok.SetBounds(150, 210, 75, 25);
            // OK has no DialogResult of its own. OnOk sets one only when the filter applies, so a
            // click or Enter on a filter that does not apply keeps the dialog open.
            ok.Click += OnOk;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.SetBounds(235, 210, 75, 25);
            cancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { _predefinedEnabled, _predefined, _customEnabled, _custom, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The filter as edited, applied when the dialog ended with OK.</summary>
        public LogIdFilter LogIdFilter
        {
            get { return _filter; }
        }

        /// <summary>
        /// Copies every control's state into _filter, then lets ApplyFilter judge the result. After
        /// a rejected attempt _filter keeps the values just written, and the next OK overwrites all
        /// of them again.
        /// </summary>
        private void OnOk(object sender, EventArgs e)
        {
            _filter.PredefinedRangesEnabled = _predefinedEnabled.Checked;
            for (int i = 0; i < _predefined.Items.Count; i++)
                _filter.SetRangeCheck(i, _predefined.GetItemChecked(i));
            _filter.CustomFilterEnabled = _customEnabled.Checked;
            _filter.CustomFilter = _custom.Text;
            // False means the custom text was not accepted. The warning returns without setting
            // DialogResult, so the user can correct the text and press OK again.
            if (!_filter.ApplyFilter())
            {
                MessageBox.Show(this, "The custom filter is not a list of IDs and ranges.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
