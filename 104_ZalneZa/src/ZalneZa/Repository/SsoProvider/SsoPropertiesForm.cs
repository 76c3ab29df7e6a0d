/*
 * Builds a fixed-size, read-only dialog for one directory account. It has three label and text box
 * rows for name, description and ID, a list of member names below them, and one Close button. All
 * controls are created and placed in the constructor, and nothing is read back afterwards, so the
 * caller only has to show it.
 */
namespace ZalneZa.Repository.SsoProvider
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Shows a directory account: its name, description and ID, and the groups of a user or the users
    /// of a group.
    /// </summary>
    internal class SsoPropertiesForm : Form
    {
        public SsoPropertiesForm(SsoProviderUi ui, bool isUser, string name, string description, string identity, IEnumerable<string> members)
        {
            // The two arrays are matched by index, so a row's label and its value must stay at the
            // same position in both.
            string[] labels = { Strings.Properties_Label_Name, Strings.Properties_Label_Description, Strings.Properties_Label_ID };
            string[] values = { name, description, identity };
            for (int i = 0; i < labels.Length; i++)
            {
                var label = new Label { Text = labels[i] };
                var value = new TextBox { Text = values[i], ReadOnly = true };
                // Rows are 28 pixels apart, and each label sits 3 pixels lower than its text box
                // to line up with the text. For example, the ID row (i = 2) puts the label at y 64
                // and the box at y 61.
                label.SetBounds(5, 8 + i * 28, 90, 20);
                value.SetBounds(100, 5 + i * 28, 290, 20);
                Controls.Add(label);
                Controls.Add(value);
            }

            var labelMembers = new Label { Text = isUser ? Strings.Properties_Label_UserGroups : Strings.Properties_Label_GroupUsers };
            labelMembers.SetBounds(5, 95, 200, 20);
            var listMembers = new ListBox();
            listMembers.SetBounds(5, 118, 385, 150);
            // A null members sequence leaves the list empty instead of failing.
            if (members != null)
            {
                listMembers.Items.AddRange(members.Cast<object>().ToArray());
            }
            var buttonClose = new Button { Text = Strings.Properties_Button_Close, DialogResult = DialogResult.OK };
            buttonClose.SetBounds(305, 275, 85, 25);
            Controls.AddRange(new Control[] { labelMembers, listMembers, buttonClose });
            // Close is both the accept and the cancel button, so Enter and Esc close the dialog
            // with OK.
            AcceptButton = CancelButton = buttonClose;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(395, 305);
            Text = Strings.Properties_Caption;
        }
    }
}
