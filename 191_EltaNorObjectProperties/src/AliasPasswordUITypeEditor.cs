/*
 * Grid editor that sets the current user's password on a database alias through a modal dialog
 * built in code. The password is typed twice, and the OK button only takes effect when both
 * entries match. When they match, the password is written to the alias's CurrentUserSettings, and
 * Update is called only if the editor was created with allowUpdate. The edited value is always
 * returned unchanged, so the write to the user settings is the editor's only effect.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Asks for a new password of the current user's settings of a database alias (entered twice)
    /// and stores it; the settings are saved when updates are allowed.
    /// </summary>
    internal sealed class AliasPasswordUITypeEditor : UITypeEditor
    {
        private readonly DatabaseAliasType aliasType;
        private readonly bool allowUpdate;

        public AliasPasswordUITypeEditor(DatabaseAliasType aliasType, bool allowUpdate)
        {
            this.aliasType = aliasType;
            this.allowUpdate = allowUpdate;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The editor needs the grid's selected object to be an alias group; for any other
            // instance, or with no context at all, it returns at once without showing the dialog.
            DatabaseAliasDataSourceGroupBase group = context == null ? null : context.Instance as DatabaseAliasDataSourceGroupBase;
            if (group == null)
                return value;
            using (Form form = new Form())
            {
                TextBox password = new TextBox { UseSystemPasswordChar = true, Left = 10, Top = 10, Width = 260 };
                TextBox confirm = new TextBox { UseSystemPasswordChar = true, Left = 10, Top = 40, Width = 260 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 110, Top = 72 };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 195, Top = 72 };
                // The dialog title is the alias type's ToString text.
                form.Text = aliasType.ToString();
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.ClientSize = new Size(280, 105);
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = false;
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Controls.AddRange(new Control[] { password, confirm, ok, cancel });
                // When the two entries differ, the loop shows the same dialog again with the typed
                // text still in the boxes. Cancel or closing the dialog ends the loop without
                // touching the settings, and two empty matching entries are accepted as the
                // password.
                while (form.ShowDialog() == DialogResult.OK)
                {
                    if (password.Text != confirm.Text)
                        continue;
                    IDatabaseAliasUserSettings userSettings = group.IDatabaseAlias.CurrentUserSettings;
                    userSettings.Password = password.Text;
                    // Without allowUpdate, the password is only set on the settings object and is
                    // not saved.
                    if (allowUpdate)
                        userSettings.Update();
                    break;
                }
            }
            return value;
        }
    }
}
