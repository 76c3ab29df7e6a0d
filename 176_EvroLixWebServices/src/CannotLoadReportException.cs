/*
 * Exception for a report that could not be loaded, with the caller's detail formatted into a
 * localized message.
 */
namespace EvroLix.WebServices
{
    /// <summary>
    /// Contains "user" properties like "userFriendlyMessage....."
    /// </summary>
    public class CannotLoadReportException : WSException
    {
        private string m_strUserMessage = "";

        public CannotLoadReportException(string userMessage)
            : base()
        {
            // Overwrites the "" initializer, so a null detail is kept as null and later formatted
            // as empty text.
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_CannotLoadReportException, m_strUserMessage));
            }
        }

        #endregion
    }
}
