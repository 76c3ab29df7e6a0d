/*
 * Detail-free exception for a requested report book that is not available.
 */
using EvroLix.WebServices;
namespace EvroLix.WebServices
{
    public class RequestedReportBookIsNotAvailableException : WSException
    {
        #region Constructors

        public RequestedReportBookIsNotAvailableException()
            : base()
        {

        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                // The resource must contain no format item, since string.Format gets no arguments.
                return (string.Format(Resources.Strings.EX_REQUESTED_REPORT_BOOK_IS_NOT_AVAILABLE));
            }
        }

        #endregion
    }
}
