/*
 * Exception for a failed COS connection; the caller's text is placed into the localized format
 * resource when Message is read.
 */
namespace EvroLix.WebServices
{
    public class CannotConnectToCOSException : WSException
    {
        private string m_strUserMessage = "";

        public CannotConnectToCOSException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        /// <summary>
        /// Formatted on every read, and a null detail becomes empty text.
        /// </summary>
        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_CannotConnectToCOSException, m_strUserMessage));
            }
        }

        #endregion
    }
}
