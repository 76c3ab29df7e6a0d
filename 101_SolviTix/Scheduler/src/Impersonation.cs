using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace SolviTix.Reporting.Scheduler
{
    /// <summary>Runs the calling thread as a job's Windows account.</summary>
    public static class Impersonation
    {
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Logs the account ("DOMAIN\user" or "user") on with its decrypted password and impersonates
        /// it; null when the logon fails or the system has no Windows logon.
        /// </summary>
        public static WindowsImpersonationContext ImpersonateUser(AuthenticationInfo authenticationInfo)
        {
            string userName = authenticationInfo.UserName;
            string domain = ".";
            int separator = userName.IndexOf('\\');
            if (separator >= 0)
            {
                domain = userName.Substring(0, separator);
                userName = userName.Substring(separator + 1);
            }

            IntPtr token;
            try
            {
                if (!LogonUser(userName, domain, AlnoLix.DWCryptography.Decrypt(authenticationInfo.Password),
                               LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out token))
                {
                    return null;
                }
            }
            catch (DllNotFoundException)
            {
                return null;
            }

            try
            {
                return WindowsIdentity.Impersonate(token);
            }
            finally
            {
                CloseHandle(token);
            }
        }
    }
}
