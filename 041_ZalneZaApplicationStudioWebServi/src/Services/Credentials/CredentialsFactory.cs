/*
 * Turns a request's authentication name, user name and password into an ICredentials object. The
 * string is parsed into AuthenticationSystems, and a switch then picks Basic, Windows or
 * DorverenFederationServices. Windows is the fallback for an empty name, an unparsable name or an
 * unmatched enum value. Only Basic keeps the user name and password; the other two types take no
 * arguments.
 */
using System;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers;
using System.Diagnostics;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials {
    public class CredentialsFactory : ICredentialsFactory {
        #region  Implementation of ICredentialsFactory

        /// <summary>
        /// Entry point for a request: it passes the request's Authentication, UserName and Password
        /// fields into the string overload.
        /// </summary>
        public ICredentials CreateCredentials(RequestDefinitionBase request) {
            return CreateCredentials(request.Authentication, request.UserName, request.Password);
        }

        #endregion

        #region Private methods
        private ICredentials CreateCredentials(string provider, string userName, string password) {
            AuthenticationSystems authenticationSystem;

            // A null or empty provider means no system was named, so Windows is used.
            if (string.IsNullOrEmpty(provider)) {
                authenticationSystem = AuthenticationSystems.Windows;
            }
            else {
                try {
                    // Parsing ignores case, so "basic" and "BASIC" both give Basic. Enum.Parse
                    // also accepts numeric strings, and a number matching no member falls to the
                    // switch's default branch.
                    authenticationSystem = (AuthenticationSystems)Enum.Parse(typeof(AuthenticationSystems), provider, true);
                } catch (Exception) {
                    // The assert only fires in debug builds. In every build an unknown name such
                    // as "xyz" still falls back to Windows instead of failing.
                    Debug.Assert(false, "Unrecognized authentication type.");
                    authenticationSystem = AuthenticationSystems.Windows;
                }
            }

            return CreateCredentials(authenticationSystem, userName, password);
        }
        #endregion

        #region Public methods
        
        /// <summary>
        /// The default branch catches values outside the three named cases and returns Windows, the
        /// same result as the Windows case.
        /// </summary>
        public ICredentials CreateCredentials(AuthenticationSystems authenticationSystem, string userName, string password) {
            switch (authenticationSystem) {
                case AuthenticationSystems.Basic:
                    return CreateBasicCredentials(userName, password);
                case AuthenticationSystems.Windows:
                    return CreateWindowsCredentials();
                case AuthenticationSystems.DorverenFs:
                    return CreateDorverenFsCredentials();
                default:
                    return new Windows();
            }
        }

        public ICredentials CreateBasicCredentials(string userName, string password) {
            return new Basic(userName, password);
        }

        public ICredentials CreateDorverenFsCredentials() {
            return new DorverenFederationServices();
        }

        public ICredentials CreateWindowsCredentials() {
            return new Windows();
        }

        #endregion
    }
}
