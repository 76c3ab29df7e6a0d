/*
 * Declares the book-print wizard steps, with Invalid at -1 and None at 0, and the two font
 * contexts.
 */
namespace EvroLix.WebServices
{
    public enum BookPrintWizardStep
    {
        Invalid = -1,
        None = 0,
        SelectReportBook = 1,
        SelectReports = 2,
        DefinePageSettings = 3,
        DefineLayout = 4,
        PrintProgress = 5,
        FinishWizard = 6
    };

    public enum FontContext { CoverPage = 0, IndexPage = 1 };


}
