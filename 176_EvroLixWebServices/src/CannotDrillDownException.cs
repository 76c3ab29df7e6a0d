/*
 * Exception for a failed drill-down; the caller's detail is inserted into a localized format
 * string on each Message read.
 */
namespace EvroLix.WebServices
{
    public class CannotDrillDownException : WSException
    {
        private string m_strUserMessage = "";

        public CannotDrillDownException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                // A null detail is rendered as empty text.
                return (string.Format(Resources.Strings.Ex_CannotDrillDownException, m_strUserMessage));
            }
        }

        #endregion
    }
}
