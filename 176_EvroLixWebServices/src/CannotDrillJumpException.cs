/*
 * Exception for a failed drill jump, formatting the caller's detail into a localized message.
 */
namespace EvroLix.WebServices
{
    public class CannotDrillJumpException : WSException
    {
        private string m_strUserMessage = "";

        public CannotDrillJumpException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                // A null detail becomes empty text rather than an error.
                return (string.Format(Resources.Strings.Ex_CannotDrillJumpException, m_strUserMessage));
            }
        }

        #endregion
    }
}
