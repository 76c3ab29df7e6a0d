/*
 * Detail-free exception for a start report that could not be loaded.
 */
namespace EvroLix.WebServices
{
    public class CannotLoadStartReportException : WSException
    {
        public CannotLoadStartReportException()
            : base()
        {
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                // Any {0} in the resource would throw, as no argument is supplied.
                return (string.Format(Resources.Strings.Ex_CannotLoadStartReportException));
            }
        }

        #endregion
    }
}
