/*
 * Exception for an action that could not be finished, carrying a caller-supplied detail into its
 * localized message.
 */
namespace EvroLix.WebServices
{
    public class CannotFinishActionException : WSException
    {
        private string m_strUserMessage = "";

        public CannotFinishActionException(string userMessage)
            : base()
        {
            // Overwrites the "" initializer, so a null argument is stored as null.
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_CannotFinishActionException, m_strUserMessage));
            }
        }

        #endregion
    }
}
