/*
 * Lets the user pick an OLAP list and a direction, and writes both into the HyperBlockSettings
 * passed in only when OK succeeds; Cancel leaves the settings untouched. The list box is filled
 * from the connection's OLAP subsystem. If the connection or the subsystem is missing, the box
 * stays empty and OK can never succeed.
 */
using System;
using System.Windows.Forms;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EvroLix.SpreadsheetDialogs.Resources;
using OlapList = Torvodex.Olap.ObjectModel.IList;

namespace EvroLix.SpreadsheetDialogs.HyperBlockWizard
{
    /// <summary>
    /// The hyperblock creation dialog HyperBlockWizard runs: the expansion direction and the global list
    /// the hyperblock shows, written to the settings on OK.
    /// </summary>
    public class CreateHyperblockDialog : Form
    {
        private readonly HyperBlockSettings _settings;
        private readonly RadioButton _horizontal = new RadioButton { Text = "Horizontal", Left = 12, Top = 12, Width = 120 };
        private readonly RadioButton _vertical = new RadioButton { Text = "Vertical", Left = 140, Top = 12, Width = 120 };
        /// <summary>
        /// DisplayMember shows each list's Name property, while the items themselves remain the
        /// list objects, which ok_Click recovers with a cast.
        /// </summary>
        private readonly ListBox _lists = new ListBox { Left = 12, Top = 40, Width = 260, Height = 160, DisplayMember = "Name" };

        public CreateHyperblockDialog(IApplicationConnection appConnection, HyperBlockSettings settings)
        {
            _settings = settings;
            Text = Strings.HYPERBLOCKGENERAL_TABNAME;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(284, 244);
            _horizontal.Checked = settings.IsHorizontal;
            // If the settings report neither direction, no radio button is checked and OK stores
            // Horizontal.
            _vertical.Checked = settings.IsVertical;
            if (appConnection != null && appConnection.OlapSubSystem != null)
                foreach (OlapList list in appConnection.OlapSubSystem.Lists)
                    _lists.Items.Add(list);
            Button ok = new Button { Text = "OK", Left = 116, Top = 210, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 197, Top = 210, DialogResult = DialogResult.Cancel };
            ok.Click += ok_Click;
            Controls.AddRange(new Control[] { _horizontal, _vertical, _lists, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            OlapList list = _lists.SelectedItem as OlapList;
            if (list == null)
            {
                MessageBox.Show(this, Strings.HYPERBLOCK_ERRORNOLISTSELECTED, Text);
                // The OK button carries DialogResult.OK, so the result is reset to None here to
                // keep the dialog open until a list is chosen.
                DialogResult = DialogResult.None;
                return;
            }
            _settings.ExpansionDirection = _vertical.Checked ? Orientation.Vertical : Orientation.Horizontal;
            _settings.List = list;
            // Every list offered comes from the subsystem's Lists, and this flag is always set to
            // true alongside it.
            _settings.IsGlobalList = true;
        }
    }
}
