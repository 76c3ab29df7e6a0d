/*
 * Exception for a command execution failure, formatting the caller's detail into a localized
 * message.
 */
namespace EvroLix.WebServices
{
    public class GeneralExecuteCommandException : WSException
    {
        private string m_strUserMessage = "";

        public GeneralExecuteCommandException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        public override string Message
        {
            get
            {
                // A null detail becomes empty text.
                return (string.Format(Resources.Strings.Ex_GeneralExecuteCommandException, m_strUserMessage));
            }
        }
    }
}
