/*
 * Exception naming a COS that is not known; the name is formatted into a localized message.
 */
namespace EvroLix.WebServices
{
    public class UnknownCosException : WSException
    {
        #region Members

        private string m_strCosName = "";

        #endregion

        #region Constructors

        public UnknownCosException(string cosName)
            : base()
        {
            // Overwrites the "" initializer, so a null name is stored as null and appears as empty
            // text.
            m_strCosName = cosName;
        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_UnknownCosException, m_strCosName));
            }
        }

        #endregion
    }
}
