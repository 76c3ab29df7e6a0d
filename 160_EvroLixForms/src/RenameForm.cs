/*
 * Dialog for renaming an object: a unique name, shown with a read-only id, plus localized names
 * and descriptions edited in a texts editor. Callers fill it through Id, UniqueName and the
 * SetLocalized methods, then read UniqueName and call the Update methods to copy edited texts back
 * into IString objects. Edits to the unique name or texts, and the UniqueNameDisabled switch,
 * rerun UpdateControls to decide whether OK is enabled.
 */
#region Usings

using System;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;

#endregion

namespace EvroLix.Forms
{
    public partial class RenameForm : Form
    {
        private readonly IApplicationConnection _applicationConnection;
        private bool _uniqueNameDisabled;

        #region Initialization

        /// <summary>
        /// UpdateControls runs once for the initial OK state before the texts editor is wired to
        /// this connection and put into full mode.
        /// </summary>
        public RenameForm(IApplicationConnection applicationConnection)
        {
            _applicationConnection = applicationConnection;
            InitializeComponent();
            UpdateControls();

            textsEditor.TextModified += TextsEditorTextChanged;
            textsEditor.CommonSubSystem = applicationConnection.CommonSubSystem;
            textsEditor.ApplicationContext = applicationConnection.Parent;

            textsEditor.FullModeOnly = true;

            new FormsManager(this, _applicationConnection.Parent.ApplicationInfo.RegistryRoot + _applicationConnection.Parent.ApplicationInfo.ShortVersion);
        }

        #endregion

        #region Properties

        public string Id
        {
            set
            {
                tbId.Text = value;
            }
        }

        /// <summary>
        /// Returns the trimmed text after UniqueNameValidator.MakeValid as a report object name, so
        /// callers and the OK check get the corrected form; the change count is discarded. Setting
        /// it rechecks OK.
        /// </summary>
        public string UniqueName
        {
            get
            {
                int changecount;
                return UniqueNameValidator.MakeValid(tbUniqueName.Text.Trim(), UniqueNameType.ReportObjectName, out changecount);
            }
            set
            {
                tbUniqueName.Text = value;
                UpdateControls();
            }
        }

        #endregion

        #region Public methods

        public void SetLocalizedName(IString value)
        {
            textsEditor.InitializeName(value);
        }

        public void SetLocalizedDescription(IString value)
        {
            textsEditor.InitializeDescription(value);
        }
        
        public void SetLocalizedNameAndDescription(IString name, IString description)
        {
            textsEditor.Initialize(name, description);
        }

        /// <summary>
        /// Writes edited names into the given IString only when the editor reports at least one
        /// modified name, and returns whether it wrote. UpdateLocalizedDescription applies the same
        /// rule to descriptions.
        /// </summary>
        public bool UpdateLocalizedName(IString name)
        {
            if (textsEditor.ModifiedNames.Count() > 0)
            {
                textsEditor.SaveName(name);
                return true;
            }
            return false;
        }

        public bool UpdateLocalizedDescription(IString description)
        {
            if (textsEditor.ModifiedDescriptions.Count() > 0)
            {
                textsEditor.SaveDescription(description);
                return true;
            }
            return false;
        }

        #endregion

        #region Private methods

        private void TextsEditorTextChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void OnUniqueNameChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// OK stays disabled while any edited name is empty, or while the unique name is in use and
        /// validates to an empty string; unedited names are not checked.
        /// </summary>
        private void UpdateControls()
        {
            var enabled = true;
            foreach (var textDesc in textsEditor.Texts.Where(textDesc => textDesc.ModifiedName))
            {
                if (string.IsNullOrEmpty(textDesc.Name))
                {
                    enabled = false;
                    break;
                }
            }

            if (!UniqueNameDisabled && string.IsNullOrEmpty(UniqueName))
                enabled = false;
            bOK.Enabled = enabled;
        }

        /// <summary>
        /// Setting true greys out the unique-name label and box and lifts the non-empty unique name
        /// rule in UpdateControls.
        /// </summary>
        public bool UniqueNameDisabled
        {
            get { return _uniqueNameDisabled; }
            set
            {
                _uniqueNameDisabled = value;
                txUniqueName.Enabled = !_uniqueNameDisabled;
                tbUniqueName.Enabled = !_uniqueNameDisabled;

                UpdateControls();
            }
        }

        #endregion
    }
}
