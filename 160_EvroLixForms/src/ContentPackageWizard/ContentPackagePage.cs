/*
 * Collects the package's unique name, display name, version, dependency version, description and
 * output file on one wizard page, and copies them into the shared WizardPagesData when the page is
 * left. ErrorText does all of the validation and also has side effects: it rewrites tbOutputPath
 * to a normalized full path, may ask whether to overwrite an existing file, and consumes the
 * one-shot _replaceExistingFile flag. Deactivate will not leave the page while ErrorText is
 * non-empty, so the path it stores is always the normalized one. Editing the unique name rebuilds
 * the file name inside the chosen folder through SetTheFileName, and Browse opens a save dialog
 * seeded from the current path.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

using EltaNor.Common;
using ZalneZa.Common.Content;
using EltaNor.Controls;
using EltaNor.Forms;

namespace EvroLix.Forms.ContentPackageWizard
{
    internal partial class ContentPackagePage : UserControl, IWizardPage
    {
        private WizardPagesData _pageData;
        private IApplicationConnection _connection;

        /// <summary>
        /// Static, so every instance of this page shares the destination shown on first activation.
        /// It is set to the user's Personal folder plus a trailing backslash whenever it is still
        /// empty.
        /// </summary>
        private static string _lastUsedDestination = null;

        /// <summary>
        /// One-shot flag. VerifyFilePath clears it when the user declines to overwrite an existing
        /// file. The next ErrorText read then reports the output path error once and sets the flag
        /// back to true.
        /// </summary>
        private bool _replaceExistingFile = true;

        internal ContentPackagePage(ref WizardPagesData pageData, IApplicationConnection sourceConnection)
        {
            InitializeComponent();

            _pageData = pageData;
            _connection = sourceConnection;

            // Only Browse is wired here; the unique-name TextChanged handler is wired in
            // InitializeComponent.
            this.buttonBrowse.Click += new EventHandler(ButtonBrowseClick);
        }

        public void Activate(bool firstTime, object previousPageData)
        {
            // Fields are reset only on the first activation, so coming back to this page keeps
            // what was typed.
            if (firstTime)
            {
                if (string.IsNullOrEmpty(_lastUsedDestination))
                {
                    _lastUsedDestination = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\";
                }

                // Clearing tbUN may raise TextChanged and run SetTheFileName, which rewrites
                // tbOutputPath. Setting tbOutputPath after it overrides that result with the
                // shared destination.
                this.tbName.Text = string.Empty;
                this.tbVersion.Text = string.Empty;
                this.tbUN.Text = string.Empty;
                this.tbDepVersion.Text = string.Empty;
                this.tbOutputPath.Text = _lastUsedDestination;
                this.textboxLongDescription.Text = string.Empty;
            }
        }

        public string Caption
        {
            get
            {
                return Resources.Strings.ContentPackageWizard_Caption;
            }
        }

        public bool Deactivate(bool advancing, out object nextPageData)
        {
            nextPageData = null;
            // ErrorText is checked whether or not the user is advancing, so an invalid field also
            // blocks leaving backwards. Reading it may rewrite tbOutputPath, and the lines below
            // copy that rewritten value.
            if (this.ErrorText != string.Empty)
            {
                return false;
            }

            this._pageData.Name = this.tbName.Text;
            this._pageData.OutputPath = this.tbOutputPath.Text;
            this._pageData.Description = this.textboxLongDescription.Text;
            this._pageData.UniqueName = this.tbUN.Text;
            this._pageData.Version = this.tbVersion.Text;
            this._pageData.DependVersion = this.tbDepVersion.Text;
            return true;
        }

        public string Description
        {
            get
            {
                return Resources.Strings.ContentPackageWizard_ContentPackage_Desc;
            }
        }

        public bool ErrorInBox
        {
            get
            {
                return false;
            }
        }

        public string ErrorText
        {
            get
            {
                // Checks run in a fixed order and only the first failure is returned. The unique
                // name must be present, at most 50 characters and accepted by UniqueNameValidator.
                // The display name must be present, not only whitespace and at most 255
                // characters. Then come description length, version, dependency version and output
                // path.
                if (this.tbUN.Text.Length == 0)
                {
                    return Resources.Strings.ContentPackageWizard_NoUniqueName;
                }

                if (this.tbUN.Text.Length > 50)
                {
                    return Resources.Strings.ContentPackageWizard_UniqueNameToLong;
                }

                if (!UniqueNameValidator.IsValid(this.tbUN.Text))
                {
                    return Resources.Strings.ContentPackageWizard_UnIsNotValid;
                }

                if (this.tbName.Text.Length == 0)
                {
                    return Resources.Strings.ContentPackageWizard_NoContentPackageName;
                }

                string trimName = this.tbName.Text.Trim();
                if (trimName.Length == 0)
                {
                    return Resources.Strings.ContentPackageWizard_NotAllowedWhiteSpaceContentPackageName;
                }

                // Length is measured on the untrimmed text, so leading and trailing spaces count
                // toward the 255 limit.
                if (this.tbName.Text.Length > 255)
                {
                    return string.Format(Resources.Strings.Error_TooLongContentPackageName, 255);
                }

                if (this.textboxLongDescription.Text.Length > 200)
                {
                    return string.Format(Resources.Strings.Error_TooLongContentPackageDescription, 200);
                }

                if (!CheckTheVersion(this.tbVersion.Text))
                {
                    return Resources.Strings.Error_ContentPackageVersion;
                }

                // The dependency version is optional. When given, it must parse as a VersionRange
                // and must also be consistent with the package version.
                if (this.tbDepVersion.Text != string.Empty)
                {
                    if (!CheckTheDependVersion(this.tbDepVersion.Text))
                    {
                        return Resources.Strings.Error_ContentPackageDepVersion;
                    }

                    if (!CheckTheDependVersion(this.tbVersion.Text, this.tbDepVersion.Text))
                    {
                        return Resources.Strings.Error_Export_ReportPackage_InconsistentVersion;
                    }
                }

                // Reached on the read after the user declined to overwrite. The error is returned
                // once and the flag is reset, so the following read runs VerifyFilePath again and
                // asks anew.
                if (!_replaceExistingFile)
                {
                    _replaceExistingFile = true;
                    return Resources.Strings.ExportSettings_Error_OutputPath;
                }

                string newFileName = this.tbOutputPath.Text;
                string errorStr = string.Empty;
                // The trimmed path is verified. On success the text box receives the full path,
                // with .content added when the name had no extension.
                if (VerifyFilePath(this.tbOutputPath.Text.Trim(), out newFileName, out errorStr))
                {
                    this.tbOutputPath.Text = newFileName;
                }
                else
                {
                    return errorStr;
                }

                return string.Empty;
            }
        }

        public void ForEachAction(object parameter, bool isActive)
        {

        }

        public int NextPage
        {
            get
            {
                return -1;
            }
        }

        public void OnHelp()
        {
            _connection.Parent.ApplicationHelp.Open(HelpIDs.ID_DALB_Import_AXD_Wizard_3);
        }

        public int PreviousPage
        {
            get
            {
                return -1;
            }
        }

        public bool ShowFinishButton
        {
            get
            {
                return false;
            }
        }

        public bool ShowHelpButton
        {
            get
            {
                return true;
            }
        }

        #region Event handling

        private void ButtonBrowseClick(Object sender, EventArgs e)
        {
            // The dialog works on a copy of the path; the text box changes only when the user
            // confirms with OK.
            string name = this.tbOutputPath.Text;
            if (this.ShowFileNameDialog(ref name))
            {
                this.tbOutputPath.Text = name;
            }
        }

        #endregion

        #region Private methods

        private bool CheckTheVersion(string version)
        {
            Version resVersion = null;
            // TryParse leaves resVersion null on failure, so the null test decides success.
            Version.TryParse(version, out resVersion);
            return resVersion == null ? false : true;
        }

        private bool CheckTheDependVersion(string version)
        {
            return VersionRange.TryParse(version) == null ? false : true;
        }

        private bool CheckTheDependVersion(string version, string dependVersion)
        {
            VersionRange versionRange = VersionRange.TryParse(version);
            VersionRange dependVersionRange = VersionRange.TryParse(dependVersion);
            if (dependVersionRange != null)
            {
                // Uses VersionRange's comparison operators. An explicit dependency requires the
                // package version to be strictly greater, while a non-explicit one only requires
                // it not to be lower. An unparsable dependency passes here because the
                // single-argument overload has already rejected it in ErrorText.
                if ((dependVersionRange.IsExplicit && versionRange <= dependVersionRange) ||
                    (!dependVersionRange.IsExplicit && versionRange < dependVersionRange))
                {
                    return false;
                }
            }

            return true;
        }

        private bool ShowFileNameDialog(ref string outputName)
        {
            // SaveFileDialog.FilterIndex is one-based: 1 selects the all-files entry and 2 the
            // .content entry built below.
            int filterIndex = 2; //default filter is content package files
            bool directoryName = false;

            // A path ending in a separator has no file name and is treated as a folder; otherwise
            // the extension picks the filter. For example C:\Out\a.content keeps 2, C:\Out\a.txt
            // selects 1, and a name without an extension keeps 2.
            if (outputName.Length > 0)
            {
                try
                {
                    // Check for type of name: file or directory
                    string name = Path.GetFileName(outputName);
                    if (!string.IsNullOrEmpty(name))
                    {
                        string ext = Path.GetExtension(name);
                        if (!string.IsNullOrEmpty(ext))
                        {
                            if (ext.Equals(".content", StringComparison.OrdinalIgnoreCase))
                            {
                                filterIndex = 2;
                            }
                            else
                            {
                                filterIndex = 1;
                            }
                        }
                    }
                    else
                    {
                        directoryName = true;
                    }

                    // Only the root of the path is checked for existence. If that root is missing,
                    // or any step throws, outputName becomes null and the dialog opens with no
                    // initial folder or file.
                    outputName = Path.GetFullPath(outputName);
                    if (directoryName)
                    {
                        System.IO.DirectoryInfo dir = new DirectoryInfo(outputName);
                        if (dir.Root != null)
                            dir = dir.Root;
                        if (!dir.Exists)
                            outputName = null;
                    }
                    else
                    {
                        System.IO.FileInfo file = new FileInfo(outputName);
                        System.IO.DirectoryInfo dir = file.Directory;
                        if (dir != null && dir.Root != null)
                            dir = dir.Root;
                        if (dir == null || !dir.Exists)
                            outputName = null;
                    }
                }
                catch
                {
                    outputName = null;
                }
            }

            StringBuilder filter = new StringBuilder(128);
            filter.Append(Resources.Strings.FileFilter_AllFiles);
            filter.Append(" (*.*)|*.*");         //0
            filter.Append('|');
            filter.Append(Resources.Strings.FileFilter_PrinterFiles);
            filter.Append(" (*.content)|*.content"); //1
            System.Windows.Forms.SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = filter.ToString();
            fileDialog.FilterIndex = filterIndex;

            // A folder seeds InitialDirectory and a file path seeds FileName.
            if (!string.IsNullOrEmpty(outputName))
            {
                if (directoryName)
                {
                    fileDialog.InitialDirectory = outputName;
                }
                else
                {
                    fileDialog.FileName = outputName;
                }
            }

            fileDialog.AddExtension = true;
            fileDialog.RestoreDirectory = true;
            fileDialog.CheckPathExists = true;
            // The dialog confirms replacing an existing file itself. VerifyFilePath asks
            // separately when the page is validated.
            fileDialog.OverwritePrompt = true;
            fileDialog.ShowHelp = false;
            // Returns true with the chosen name only on OK. On cancel, outputName keeps the value
            // normalized above, and the caller ignores it.
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                outputName = fileDialog.FileName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs on every change of the unique name and rebuilds tbOutputPath as folder plus unique
        /// name plus .content, keeping the folder of the current text. An empty path box is left
        /// alone, and an exception leaves the box unchanged.
        /// </summary>
        private void SetTheFileName()
        {
            bool directoryName = false;
            string name = tbOutputPath.Text;
            if (name.Length > 0)
            {
                try
                {
                    // Check for type of name: file or directory
                    string fileName = Path.GetFileName(name);
                    if (string.IsNullOrEmpty(fileName))
                    {
                        directoryName = true;
                    }

                    name = Path.GetFullPath(name);
                    // A folder-style entry ends with a separator, so the new name is appended
                    // directly: C:\Docs\ with unique name pkg gives C:\Docs\pkg.content.
                    if (directoryName)
                    {
                        System.IO.DirectoryInfo dir = new DirectoryInfo(name);
                        name = dir.FullName + this.tbUN.Text + ".content";
                        string valid = System.IO.Path.GetFileName(name);
                        if (!dir.Exists)
                            name = null;
                    }
                    else
                    {
                        System.IO.FileInfo file = new FileInfo(name);
                        System.IO.DirectoryInfo dir = file.Directory;
                        if (dir == null || !dir.Exists)
                        {
                            name = null;
                        }
                        else
                        {
                            // The directory's FullName has no trailing separator, so one is
                            // inserted: C:\Docs\old.content with unique name pkg becomes
                            // C:\Docs\pkg.content.
                            name = dir.FullName + "\\" + this.tbUN.Text + ".content";
                            string valid = System.IO.Path.GetFileName(name);
                        }
                    }
                }
                catch
                {
                    return;
                }

                if (name != null)
                {
                    tbOutputPath.Text = name;
                    return;
                }
                else
                {
                    // When the folder does not exist, the Personal folder is used instead. A
                    // folder-style entry gets the new file name there; a file-style entry gets
                    // only the folder.
                    string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\";
                    if (directoryName)
                    {
                        tbOutputPath.Text = personal + this.tbUN.Text + ".content";
                    }
                    else
                    {
                        tbOutputPath.Text = personal;
                    }
                }
            }
        }

        /// <summary>
        /// Called by ErrorText. It turns filePath into a full path, adds .content when the name has
        /// no extension, and confirms overwriting an existing file. On any failure it returns false
        /// with a localized message in error.
        /// </summary>
        private bool VerifyFilePath(string filePath, out string fullFilePath, out string error)
        {
            error = string.Empty;
            fullFilePath = string.Empty;
            if (string.IsNullOrEmpty(filePath))
            {
                error = Resources.Strings.ExportSettings_Error_OutputPath;
                return false;
            }

            bool isValid = true;
            try
            {
                fullFilePath = Path.GetFullPath(filePath);
                System.IO.FileInfo fileInfo = new FileInfo(fullFilePath);
                if (string.IsNullOrEmpty(fileInfo.Name) || !fileInfo.Directory.Exists)
                {
                    error = Resources.Strings.ExportSettings_Error_OutputPath;
                    return false;
                }

                // For example C:\Docs\pkg becomes C:\Docs\pkg.content, while C:\Docs\pkg.txt keeps
                // its extension.
                if (!string.IsNullOrEmpty(fileInfo.Name) && string.IsNullOrEmpty(fileInfo.Extension))
                {
                    fullFilePath = Path.ChangeExtension(fullFilePath, ".content");
                }

                if (File.Exists(fullFilePath))
                {
                    // No question is asked when the file equals the path already stored by
                    // Deactivate, so re-validating an accepted path does not prompt again.
                    if (_pageData.OutputPath != fullFilePath)
                    {
                        if (_connection.Parent.Messages.Question(Resources.Strings.Question_ContentPackageReplaceExistingFile, fullFilePath) == QuateTo.Controls.QuestionResult.No)
                        {
                            error = Resources.Strings.ExportSettings_Error_OutputPath;
                            // Clearing the flag makes the next ErrorText read return the path
                            // error once before verifying again.
                            _replaceExistingFile = false;
                            return _replaceExistingFile;
                        }
                    }

                    _replaceExistingFile = true;
                }
            }
            catch (UnauthorizedAccessException)
            {
                error = Resources.Strings.PrinterSettings_Error_AccessDenied;
                isValid = false;
            }
            catch (System.Security.SecurityException)
            {
                error = Resources.Strings.PrinterSettings_Error_AccessDenied;
                isValid = false;
            }
            catch
            {
                // Any other exception, such as one caused by invalid path characters, is reported
                // as an invalid file name.
                error = Resources.Strings.PrinterSettings_Error_InvalidPrintFileName;
                isValid = false;
            }

            return isValid;
        }

        #endregion

        private void TbUnTextChanged(object sender, EventArgs e)
        {
            // Every edit of the unique name rewrites the output path, so a file name typed by hand
            // is replaced.
            SetTheFileName();
        }
    }
}
