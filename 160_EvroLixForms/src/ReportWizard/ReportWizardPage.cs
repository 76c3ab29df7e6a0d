/*
 * Lists three report wizard pages, with template selection first.
 */
namespace EvroLix.Forms.ReportWizard {
    internal enum ReportWizardPage {
        SelectReportTemplatePage,
        ReportSettingsPage,
        ParameterSettingsPage
    }
}
