/*
 * Exception reporting a PDF that could not be loaded, carrying an optional detail text supplied by
 * the caller.
 */
namespace EvroLix.WebServices
{
    public class CannotLoadPDFException : WSException
    {
        private string m_strUserMessage = "";

        public CannotLoadPDFException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                // A null or empty detail selects the resource text that has no detail; any other
                // detail is inserted into the formatted resource.
                if (string.IsNullOrEmpty(m_strUserMessage))
                {
                    return (Resources.Strings.Ex_CannotLoadPDFUnkownException);
                }
                else
                {
                    return (string.Format(Resources.Strings.Ex_CannotLoadPDFException, m_strUserMessage));
                }
            }
        }

        #endregion
    }
}
