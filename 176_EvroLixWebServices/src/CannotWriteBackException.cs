/*
 * Exception for a write-back that failed, placing the caller's detail into a localized format
 * resource.
 */
namespace EvroLix.WebServices
{
    public class CannotWriteBackException : WSException
    {
        private string m_strUserMessage = "";

        public CannotWriteBackException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                // Formatted on each read, with a null detail rendered empty.
                return (string.Format(Resources.Strings.Ex_CannotWriteBackException, m_strUserMessage));
            }
        }

        #endregion
    }
}
