using System;

namespace EvroLix.WebServices
{
    /// <summary>
    /// The error of a failed web-host command or repository call; its user message is what the pages show, and the
    /// show* flags tell the error page which buttons to offer.
    /// </summary>
    public class TORVODEXException : Exception
    {
        public bool showLogin;
        public bool showChangeAliasPasswords;
        public bool showReloadButton;
        private readonly string m_UserMessage;

        public TORVODEXException()
            : this(string.Empty, true)
        {
        }

        public TORVODEXException(string userMessage)
            : this(userMessage, true)
        {
        }

        public TORVODEXException(string userMessage, bool showLogin)
            : base(userMessage)
        {
            m_UserMessage = userMessage;
            this.showLogin = showLogin;
        }

        /// <summary>Passes an error on; a TORVODEXException's user message and flags go with it.</summary>
        public TORVODEXException(Exception innerException, bool showLogin)
            : base(innerException.Message, innerException)
        {
            TORVODEXException inner = innerException as TORVODEXException;
            m_UserMessage = inner != null ? inner.getUserMessage() : innerException.Message;
            this.showLogin = showLogin;
            if (inner != null)
            {
                showChangeAliasPasswords = inner.showChangeAliasPasswords;
                showReloadButton = inner.showReloadButton;
            }
        }

        public string getUserMessage()
        {
            return m_UserMessage;
        }
    }
}
