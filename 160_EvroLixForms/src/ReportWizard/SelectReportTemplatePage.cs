/*
 * First report-wizard page in template mode, showing the catalogue in a report browser set to list
 * template paths and allow selecting templates. It preselects any template already chosen in the
 * shared page data. On leaving, it demands a selected template when going forward, shows an error
 * otherwise, and stores the chosen template back into the page data.
 */
using System.Linq;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms.ReportWizard
{
    /// <summary>
    /// The first page of the report wizard in template mode: the report catalog's templates, of
    /// which the chosen one becomes the new report's template.
    /// </summary>
    internal class SelectReportTemplatePage : UserControl, IWizardPage
    {
        /// <summary>
        /// Shared across wizard pages; Template is both read at construction and written on
        /// leaving.
        /// </summary>
        private readonly WizardPagesData _pageData;
        private readonly ReportBrowser _browser = new ReportBrowser { Dock = DockStyle.Fill };
        /// <summary>
        /// Empty means no error; set only by a failed forward Deactivate and cleared on the next
        /// successful one.
        /// </summary>
        private string _errorText = string.Empty;

        internal SelectReportTemplatePage(ref WizardPagesData pageData, IApplicationConnection connection)
        {
            _pageData = pageData;
            Controls.Add(_browser);
            // The connection and the two structure modes are set before Reload so the first load
            // already lists template paths.
            _browser.ApplicationConnection = connection;
            _browser.Document.StructureMode = ReportingStructureMode.TemplatePath;
            _browser.Document.SelectionStructureMode = ReportingStructureMode.Template;
            _browser.Reload();
            // Only after Reload can the earlier choice be found and selected in the browser.
            if (_pageData.Template != null)
                _browser.SelectItem(_pageData.Template);
        }

        public int PreviousPage { get { return -1; } }
        public int NextPage { get { return -1; } }
        public bool ShowHelpButton { get { return false; } }
        public bool ShowFinishButton { get { return false; } }
        public string Caption { get { return Resources.Strings.ReportWizard_Caption; } }
        public string Description { get { return string.Empty; } }
        public string ErrorText { get { return _errorText; } }
        /// <summary>
        /// Tells the wizard to show ErrorText in a box rather than inline.
        /// </summary>
        public bool ErrorInBox { get { return true; } }

        public void OnHelp()
        {
        }

        public void Activate(bool firstTime, object previousPageData)
        {
        }

        /// <summary>
        /// Going on needs a chosen template; going back keeps the choice as it is.
        /// </summary>
        public bool Deactivate(bool advancing, out object nextPageData)
        {
            nextPageData = null;
            // Only the first selected template counts; other selected items, and non-template
            // items, are ignored.
            IReportTemplate template = _browser.SelectedReports.OfType<IReportTemplate>().FirstOrDefault();
            // Blocks moving forward with nothing chosen, keeping the user on this page.
            if (advancing && template == null)
            {
                _errorText = Resources.Strings.ReportWizard_ObjectDoesNotExist;
                return false;
            }
            _errorText = string.Empty;
            // Going back with nothing selected leaves any earlier choice in the page data.
            if (template != null)
                _pageData.Template = template;
            return true;
        }

        public void ForEachAction(object parameter, bool isActive)
        {
        }
    }
}
