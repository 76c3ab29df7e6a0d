/*
 * Thrown by the finish wizard control when the current report book has a null or empty report
 * list.
 */
namespace EvroLix.WebServices
{
    public class ReportBookHasNoReportsException : WSException
    {
        #region Constructors

        public ReportBookHasNoReportsException()
            : base()
        {

        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                // Reuses a label resource instead of an Ex_ resource.
                return (string.Format(Resources.Strings.LABEL_BOOK_PRINT_WIZARD_NO_REPORTS_DEFINED));
            }
        }

        #endregion
    }
}
