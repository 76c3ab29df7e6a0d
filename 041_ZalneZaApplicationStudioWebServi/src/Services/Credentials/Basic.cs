/*
 * Represents user-name and password credentials fixed at construction, reporting
 * AuthenticationSystems.Basic as its system and an empty provider identifier.
 */
using System;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials
{
    public class Basic : ICredentials
    {
        private string _userName;

        private string _password;

        public string UserName
        {
            get { return _userName; }
            private set { _userName = value; }
        }

        public string Password
        {
            get { return _password; }
            private set { _password = value; }
        }

        public AuthenticationSystems AuthenticationSystem
        {
            get { return AuthenticationSystems.Basic; }
        }
        
        public string ProviderGuid
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// The setters are private, so these values cannot change after this constructor runs; null
        /// or empty arguments are stored as given, without checks.
        /// </summary>
        public Basic(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }
    }
}
