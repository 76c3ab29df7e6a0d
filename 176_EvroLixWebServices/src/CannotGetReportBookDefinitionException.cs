/*
 * Detail-free exception for a report book definition that could not be retrieved.
 */
using EvroLix.WebServices;
namespace EvroLix.WebServices
{
    public class CannotGetReportBookDefinitionException : WSException
    {
        #region Constructors

        public CannotGetReportBookDefinitionException()
            : base()
        {

        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                // A resource containing {0} would throw here, since no arguments are passed.
                return (string.Format(Resources.Strings.EX_CANNOT_GET_REPORT_BOOK_DEFINITION));
            }
        }

        #endregion
    }
}
