/*
 * Collects the settings for either exporting or importing shared strings, with the mode fixed by
 * the ImportExportTabPages value given to the constructor. The constructor fills the export-type
 * combo box and a checked language list, then hides the panel that is not used and resizes the
 * form around the one that is. btnOK_Click checks only the active mode's input. A failed check is
 * thrown as an exception with a localized message and shown in a critical box; a passing check
 * sets DialogResult.OK and closes the form. The caller then reads ExportPath, ImportFile,
 * SharedStringExportType and ExportLanguages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using System.IO;
using System.Linq;

namespace AlnoLix.Controls
{
    public partial class frmExportSharedStrings : Form
    {
        /// <summary>
        /// Languages offered for export; never null after construction, because a null argument is
        /// replaced with an empty list.
        /// </summary>
        private List<DWCoreCultureInfo> _languages;
        /// <summary>
        /// Decides which panel is shown and which validation btnOK_Click runs.
        /// </summary>
        private ImportExportTabPages m_TabPages;

        public frmExportSharedStrings(List<DWCoreCultureInfo> languages, ImportExportTabPages eTabPages)
        {
            // Must run first, since Localize and InitializeControls set properties on the controls
            // it creates.
            InitializeComponent();
            m_TabPages = eTabPages;

            _languages = languages ?? new List<DWCoreCultureInfo>();

            Localize();
            InitializeControls();

            this.InitializeTabPages(eTabPages);
        }

        /// <summary>
        /// Any value other than Export or Import leaves both panels visible and the form size
        /// unchanged.
        /// </summary>
        private void InitializeTabPages(ImportExportTabPages eTabPages)
        {
            if (eTabPages == ImportExportTabPages.Export)
            {
                this.Text = StringResource.Singleton.GetString("Dialog_ExportSharedStrings_Export");

                // The export panel moves up into the import panel's place and takes over its
                // height, while the form shrinks by that same height; for example, a 60-pixel
                // import panel makes the export panel 60 taller and the form 60 shorter.
                this.plnExport.Location = this.plnImport.Location;
                this.plnImport.Visible = false;

                this.plnExport.Height += this.plnImport.Height;
                this.Height -= this.plnImport.Height;

                // Height is locked and the width may range from the current width up to 800, so
                // only horizontal resizing is possible.
                this.MinimumSize = new Size(this.Width, this.Height);
                this.MaximumSize = new Size(800, this.Height);
            }
            else if (eTabPages == ImportExportTabPages.Import)
            {
                this.Text = StringResource.Singleton.GetString("Dialog_ExportSharedStrings_Import");

                this.plnExport.Visible = false;

                // The form ends 70 pixels below the bottom of the import panel.
                this.Height = this.plnImport.Bottom + 70;

                this.MinimumSize = new Size(this.Width, this.Height);
                this.MaximumSize = new Size(800, this.Height);
            }
        }

        public string ExportPath
        {
            get { return txtLocation.Text; }
        }

        public string ImportFile
        {
            get { return txtImportLocation.Text; }
        }

        public SharedStringExportType SharedStringExportType
        {
            // Casts back the item added in InitializeControls; it is the CSV entry unless the user
            // picks another.
            get { return (SharedStringExportType)cbxExportType.SelectedItem;}
        }

        public IEnumerable<string> ExportLanguages
        {
            // Evaluated again on every read, so it reflects the check boxes at that moment.
            get { return GetExportLanguages(); }
        }

        /// <summary>
        /// Localize the UI
        /// </summary>
        private void Localize()
        {
            btnOK.Text = StringResource.Singleton.GetString("Cap_OK");
            btnCancel.Text = StringResource.Singleton.GetString("Cap_Cancel");
            btnHelp.Text = StringResource.Singleton.GetString("Cap_Help");

            btnBrowse.Image = ImageManager.Singleton.GetImage(Images.ElementDirectoryOrArray);
            btnImport.Image = ImageManager.Singleton.GetImage(Images.ElementDirectoryOrArray);
        }
        /// <summary>
        /// Initialize dialog
        /// </summary>
        private void InitializeControls()
        {
            // The order of these Add calls sets the display order, and index 0 (CSV) becomes the
            // default below.
            cbxExportType.Items.Add(new SharedStringExportType(ExportType.Csv,
                StringResource.Singleton.GetString("Dialog_ExportSharedStrings_ExportType_CSV")));
            cbxExportType.Items.Add(new SharedStringExportType(ExportType.TABsv,
                StringResource.Singleton.GetString("Dialog_ExportSharedStrings_ExportType_TABSV")));
            cbxExportType.Items.Add(new SharedStringExportType(ExportType.ExcelXml,
                StringResource.Singleton.GetString("Dialog_ExportSharedStrings_ExportType_ExcelXml")));
            cbxExportType.Items.Add(new SharedStringExportType(ExportType.Resource,
                Strings_Controls_StringsControl.ExportFormat_Resx));

            // The combo box shows each item's Description property.
            cbxExportType.DisplayMember = "Description";
            cbxExportType.SelectedIndex = 0;

            var LanguageListImages = DWCoreCultureInfos.ImageList;
            lvLanguages.SmallImageList = LanguageListImages;
            lvLanguages.LargeImageList = LanguageListImages;

            lvLanguages.View = View.Details;
            lvLanguages.HeaderStyle = ColumnHeaderStyle.None;

            // A single header-less column, 10 pixels narrower than the list view.
            lvLanguages.Columns.Add(String.Empty, lvLanguages.Width - 10);

            lvLanguages.CheckBoxes = true;
            lvLanguages.BeginUpdate();

            foreach (var oCultureInfo in _languages)
            {
                ListViewItem item = new ListViewItem();
                item.Text = oCultureInfo.CultureInfo.DisplayName;
                // The image index is this culture's position in the list returned by
                // GetDWCoreCultureInfos.
                item.ImageIndex = DWCoreCultureInfos.GetDWCoreCultureInfos().IndexOf(oCultureInfo);
                item.Tag = oCultureInfo;
                // Every language starts checked, so by default all of them are exported.
                item.Checked = true;
                lvLanguages.Items.Add(item);
            }

            lvLanguages.EndUpdate();
        }

        /// <summary>
        /// Returns string list with culture codes of languages selected for export
        /// </summary>
        private IEnumerable<string> GetExportLanguages()
        {
            // A deferred query that reads the Tag set in InitializeControls and yields culture
            // names such as "de-DE" for checked items only.
            return (from ListViewItem oItem in lvLanguages.Items
                    where oItem.Checked 
                    select (oItem.Tag as DWCoreCultureInfo).CultureInfo.Name);
        }

        /// <summary>
        /// Validate the input
        /// </summary>
        private bool ValidateExport()
        {
            // Either returns true or throws; false is never returned, because the catch rethrows
            // to btnOK_Click.
            bool bRet = true;

            try
            {
                // An empty text box fails here just as a missing directory does.
                if (!Directory.Exists(txtLocation.Text))
                {
                    throw new Exception(StringResource.Singleton.GetString("Dialog_ExportSharedStrings_ExportDirectoryNotSet"));
                }

                if (this.GetExportLanguages().Count() == 0)
                {
                    throw new Exception(StringResource.Singleton.GetString("Dialog_ExportSharedStrings_ExportLanguageNotSet"));
                }
            }
            catch (Exception e)
            {
                bRet = false;
                throw e;
            }

            return bRet;
        }

        /// <summary>
        /// Validate the input
        /// </summary>
        private bool ValidateImport()
        {
            bool bRet = true;

            try
            {
                if (!File.Exists(txtImportLocation.Text))
                {
                    throw new Exception(StringResource.Singleton.GetString("Dialog_ExportSharedStrings_ImportFileNotSet"));
                }

                // check that it is a supported file type
                FileInfo oFInfo = new FileInfo(txtImportLocation.Text);
                // The comparison is case-sensitive, so a file named "strings.CSV" has the
                // extension ".CSV" and is rejected by the default case.
                switch (oFInfo.Extension)
                {
                    case ".csv":
                    case ".xml":
                    case ".resx":
                        // all supported
                        break;
                    default:
                        throw new DWCoreManageLanguagesInvalidImportFileException();
                }
            }
            catch (Exception e)
            {
                bRet = false;
                throw e;
            }

            return bRet;
        }

        /// <summary>
        /// Call select export path dialog
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The browser opens at the process's current directory, and a chosen folder becomes
            // the new current directory for the whole process, so the next browse starts there.
            fbrwsdlg.SelectedPath = Directory.GetCurrentDirectory();
            if (fbrwsdlg.ShowDialog() == DialogResult.OK)
            {
                txtLocation.Text = fbrwsdlg.SelectedPath;
                Directory.SetCurrentDirectory(txtLocation.Text);
            }
        }

        /// <summary>
        /// Call select import path dialog
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {

            fileopendlg.Multiselect = false;
            // Each filter entry is "description (*.ext)|*.ext", joined by "|", with no trailing
            // separator after the last; XML is listed first, so it is the initial filter.
            fileopendlg.Filter =
                StringResource.Singleton.GetString("Dialog_ExportSharedStrings_ExportType_ExcelXml") + string.Format(" (*{0})|*{0}|", ".xml") +
                StringResource.Singleton.GetString("Dialog_ExportSharedStrings_ExportType_CSV") + string.Format(" (*{0})|*{0}|", ".csv") +
                Strings_Controls_StringsControl.ExportFormat_Resx + string.Format(" (*{0})|*{0}", ".resx");

            if (fileopendlg.ShowDialog() == DialogResult.OK)
            {
                txtImportLocation.Text = fileopendlg.FileName;
            }
        }

        /// <summary>
        /// Validate and proceed with the export or import if data seems valid
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the check for the active mode runs; the other panel's text box is ignored.
                if (m_TabPages == ImportExportTabPages.Export)
                {
                    if (ValidateExport())
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
                else if (m_TabPages == ImportExportTabPages.Import)
                {
                    if (ValidateImport())
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the exception message with the dialog's caption as the title; the form
                // stays open so the user can correct the input.
                CommonBox.ShowCritical(this.Text, ex.Message, null);
            }
        }

        /// <summary>
        /// Close the dialog
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer gives btnCancel DialogResult.Cancel, so a modal caller receives Cancel.
            Close();
        }
    }
}
