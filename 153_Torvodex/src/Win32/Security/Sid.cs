using System;
using System.Security.Principal;

namespace Torvodex.Win32.Security
{
    /// <summary>
    /// The security identifier of a Windows account (name on a server): its SID string, its
    /// canonical DOMAIN\name and its domain. IsValid is false when the account cannot be resolved
    /// (no such account, or no account database to ask, as under Mono).
    /// </summary>
    public class Sid
    {
        public Sid(string name, string server)
        {
            try
            {
                string account = string.IsNullOrEmpty(server) || name.Contains("\\") ? name : server + "\\" + name;
                var identifier = (SecurityIdentifier)new NTAccount(account).Translate(typeof(SecurityIdentifier));
                SidString = identifier.Value;
                CanonicalName = ((NTAccount)identifier.Translate(typeof(NTAccount))).Value;
                int separator = CanonicalName.IndexOf('\\');
                DomainName = separator < 0 ? string.Empty : CanonicalName.Substring(0, separator);
                IsValid = true;
            }
            catch (Exception)
            {
                IsValid = false;
            }
        }

        public bool IsValid { get; private set; }

        public string SidString { get; private set; }

        public string CanonicalName { get; private set; }

        public string DomainName { get; private set; }
    }
}
