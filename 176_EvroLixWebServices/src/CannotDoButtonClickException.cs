/*
 * Exception for a button click that could not be carried out; Message formats the caller's text
 * into a localized resource.
 */
namespace EvroLix.WebServices
{
    public class CannotDoButtonClickException : WSException
    {
        private string m_strUserMessage = "";

        public CannotDoButtonClickException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }

        #region WSException Members

        public override string Message
        {
            get
            {
                // A null detail gives empty text in the result.
                return (string.Format(Resources.Strings.Ex_CannotDoButtonClickException, m_strUserMessage));
            }
        }
        #endregion

    }
}
