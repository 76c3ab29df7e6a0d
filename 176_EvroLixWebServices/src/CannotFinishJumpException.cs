/*
 * Exception for a jump that could not be finished; Message inserts the caller's detail into a
 * localized format.
 */
namespace EvroLix.WebServices
{
    public class CannotFinishJumpException : WSException
    {
        private string m_strUserMessage = "";

        public CannotFinishJumpException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                // A null detail appears as empty text.
                return (string.Format(Resources.Strings.Ex_CannotFinishJumpException, m_strUserMessage));
            }
        }

        #endregion
    }
}
