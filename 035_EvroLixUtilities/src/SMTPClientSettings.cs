/*
 * Holds the SMTP connection settings that MailManager reads when sending a message; every setter
 * stores its value as given, without checking it.
 */
namespace EvroLix.Utilities
{
    public class SmtpClientSettings
    {
        /// <summary>
        /// Empty until set, and MailManager refuses to send while it is empty.
        /// </summary>
        private string _serverName = string.Empty;
        /// <summary>
        /// Defaults to 25; MailManager refuses to send when this is zero or negative.
        /// </summary>
        private int _port = 25;
        private bool _enableSsl;
        /// <summary>
        /// Defaults to true, so MailManager ignores UserName, Password and Domain unless this is
        /// set to false.
        /// </summary>
        private bool _useDefaultAuthenticationCredentials = true;
        /// <summary>
        /// MailManager adds this to the credential only when it is non-empty.
        /// </summary>
        private string _domain;
        private string _userName;
        private string _password;

        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public bool EnableSsl
        {
            get { return _enableSsl; }
            set { _enableSsl = value; }
        }

        public bool UseDefaultAuthenticationCredentials
        {
            get { return _useDefaultAuthenticationCredentials; }
            set { _useDefaultAuthenticationCredentials = value; }
        }

        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
    }
}
