/*
 * Builds the ContextData command, whose parameters carry the web path, physical path, browser
 * type, session timeout and language id passed to the constructor. The constructor stores these
 * values. OnWriteParametersNodeChildren appends them as XML elements after whatever the base class
 * writes, escaping the string values.
 */
using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// Context Data Command class
	/// </summary>
    public class ContextDataCommand : Command
    {
        #region variables
        /// <summary>
        /// Resource Language
        /// </summary>
        private readonly int m_nResourceLanguage;
        /// <summary>
        /// Browser Type
        /// </summary>
        private readonly string m_sBrowserType;
        /// <summary>
        /// Real Path
        /// </summary>
        private readonly string m_sRealPath;
        /// <summary>
        /// Web Path
        /// </summary>
        private readonly string m_sWebPath;

        /// <summary>
        /// The initial value of 20 never reaches the output, because the only constructor always
        /// overwrites it with sessionTimeout.
        /// </summary>
        private readonly int m_intSessionTimeout = 20;
        #endregion

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="webPath">webpath</param>
        /// <param name="realPath">realpath</param>
        /// <param name="browserType">browser type</param>
		/// <param name="sessionTimeout">Session Timeout</param>
        /// <param name="lcid">browser language</param>
        public ContextDataCommand(string webPath, string realPath, string browserType, int sessionTimeout, int lcid)
		{
			m_sCommandId = "ContextData";
	
            m_sWebPath = webPath;
            m_sRealPath = realPath;
			m_sBrowserType = browserType;
			m_intSessionTimeout = sessionTimeout;
			m_nResourceLanguage = lcid;
		}
        #endregion

        #region methods
        #region protected methods
        /// <summary>
        /// write buffer
        /// </summary>
        /// <param name="buffer">buffer</param>
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            // The base children are written first, so these elements follow them inside the
            // parameters node.
            base.OnWriteParametersNodeChildren(ref buffer);

            buffer.Append("<webpath>");
            // SecurityElement.Escape turns XML special characters into entities, so "a&b" is
            // written as "a&amp;b". A null path gives null, which Append skips, leaving an empty
            // element.
            buffer.Append(SecurityElement.Escape(m_sWebPath));
            buffer.Append("</webpath>");

            buffer.Append("<realpath>");
            buffer.Append(SecurityElement.Escape(m_sRealPath));
            buffer.Append("</realpath>");

			buffer.Append("<browser_type>");
			buffer.Append(SecurityElement.Escape(m_sBrowserType));
			buffer.Append("</browser_type>");

			// The Windows user and password are always sent as the literal text __empty and are
			// not taken from any field.
			buffer.Append("<win_user>__empty</win_user>");

			buffer.Append("<win_pass>__empty</win_pass>");

			buffer.Append("<session_timeout>");
			// Numbers need no escaping and are written with ToString, so a timeout of 20 appears
			// as <session_timeout>20</session_timeout>.
			buffer.Append(m_intSessionTimeout.ToString());
			buffer.Append("</session_timeout>");

			buffer.Append("<resource_language>");
			buffer.Append(m_nResourceLanguage.ToString());
			buffer.Append("</resource_language>");
        }
        #endregion
        #endregion
    }
}
