/*
 * Exception for an XML document file that could not be loaded; the caller's detail is formatted
 * into a localized message.
 */
namespace EvroLix.WebServices
{
    public class CannotLoadXMLDocumentFromFileException : WSException
    {
        private string m_strUserMessage = "";

        public CannotLoadXMLDocumentFromFileException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                // A null detail shows up as empty text.
                return (string.Format(Resources.Strings.Ex_CannotLoadXMLDocumentFromFileException, m_strUserMessage));
            }
        }

        #endregion
    }
}
