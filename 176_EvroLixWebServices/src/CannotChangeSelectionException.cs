/*
 * Exception for a selection change that could not be made; Message inserts the caller's text into
 * a localized format.
 */
namespace EvroLix.WebServices
{
    public class CannotChangeSelectionException : WSException
    {
        private string m_strUserMessage = "";

        public CannotChangeSelectionException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                // string.Format renders a null detail as empty text.
                return (string.Format(Resources.Strings.Ex_CannotChangeSelectionException, m_strUserMessage));
            }
        }

        #endregion
    }
}
