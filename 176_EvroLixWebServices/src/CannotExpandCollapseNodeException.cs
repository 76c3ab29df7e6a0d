/*
 * Exception for a tree node that could not be expanded or collapsed; Message wraps the caller's
 * detail in localized text.
 */
namespace EvroLix.WebServices
{
    public class CannotExpandCollapseNodeException : WSException
    {
        private string m_strUserMessage = "";

        public CannotExpandCollapseNodeException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                // A null detail yields empty text in the message.
                return (string.Format(Resources.Strings.Ex_CannotExpandCollapseNodeException, m_strUserMessage));
            }
        }

        #endregion
    }
}
