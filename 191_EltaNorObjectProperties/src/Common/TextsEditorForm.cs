/*
 * Hosts the client's texts editor in a dialog with OK and Cancel. The caller creates the form and
 * loads the texts through Initialize, InitializeName or InitializeDescription before showing it.
 * After the dialog returns, the caller checks NameModified or DescriptionModified and writes the
 * edits into an IString with SaveName or SaveDescription. The form itself never writes anything
 * back.
 */
using System.Linq;
using System.Windows.Forms;
using QuateTo.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectProperties.Common
{
    /// <summary>
    /// Dialog around the client's texts editor: the name or the description of an object in every
    /// language of the repository.
    /// </summary>
    public class TextsEditorForm : Form
    {
        private readonly EltaNor.Controls.TextsEditor _editor;

        public TextsEditorForm(IApplicationConnection connection, EditedStringProperty editedProperty)
        {
            _editor = new EltaNor.Controls.TextsEditor
            {
                Dock = DockStyle.Fill,
                ApplicationContext = connection.Parent,
                CommonSubSystem = connection.CommonSubSystem
            };
            // Both buttons carry a DialogResult, so either one closes the form at once, with no
            // validation.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_editor);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            // The dialog title is the EditedStringProperty name, for example Name or Description.
            Text = editedProperty.ToString();
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            Width = 480;
            Height = 320;
        }

        public void Initialize(IString name, IString description)
        {
            // The name is loaded before the description; each half can also be loaded alone
            // through its own method.
            InitializeName(name);
            InitializeDescription(description);
        }

        public void InitializeName(IString name)
        {
            _editor.InitializeName(name);
        }

        public void InitializeDescription(IString description)
        {
            _editor.InitializeDescription(description);
        }

        public bool NameModified
        {
            // True when the editor lists at least one modified name in any language.
            get { return _editor.ModifiedNames.Any(); }
        }

        public bool DescriptionModified
        {
            get { return _editor.ModifiedDescriptions.Any(); }
        }

        public void SaveName(IString name)
        {
            // Writes the editor's name texts into the given IString; calling it is what makes the
            // edits take effect.
            _editor.SaveName(name);
        }

        public void SaveDescription(IString description)
        {
            _editor.SaveDescription(description);
        }
    }
}
