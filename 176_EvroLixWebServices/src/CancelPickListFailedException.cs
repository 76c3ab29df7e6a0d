/*
 * Exception for a failed pick-list cancellation; Message puts the caller's text into a localized
 * format string.
 */
namespace EvroLix.WebServices
{
    public class CancelPickListFailedException : WSException
    {
        private string m_strUserMessage = "";

        public CancelPickListFailedException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }
     
        public override string Message
        {
            get
            {
                // string.Format renders a null userMessage as an empty string.
                return (string.Format(Resources.Strings.Ex_CancelPickListFailedException, m_strUserMessage));
            }
        }
    }
}
