/*
 * Overrides the base class's log hook so that each SsoProviderLogEventArgs passed to it is raised
 * through the public WriteLog event with this provider as sender. When no handler is subscribed,
 * the argument is dropped.
 */
using System.Security.Cryptography;
using System.DirectoryServices;
using System.Security.Principal;

using AlnoLix.SsoProvider;

namespace AlnoLix.OaSsoProvider
{
    /// <summary>
    /// Provides a connection to a LDAP directory SsoProvider (for example Microsoft ActiveDirectory or OpenLdap).
    /// </summary>
    public class OaSsoProviderLog : OaSsoProvider, ISsoProviderLog
    {
        public OaSsoProviderLog()
            : base()
        {
        }

        #region ISsoProviderLog Members

        public event OnSsoProviderLog WriteLog;

        protected override void WriteSsoProviderLog(SsoProviderLogEventArgs arg)
        {
            if (WriteLog != null)
            {
                WriteLog(this, arg);
            }
        }
        #endregion
    }
}
