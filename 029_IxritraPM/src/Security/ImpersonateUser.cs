/*
 * Logs on a Windows account from a user name, domain and password, and lets the caller run code
 * under that account. The constructor performs the logon and keeps the token. Impersonate switches
 * the current thread to that token, Undo switches back, and Dispose undoes any active
 * impersonation and closes the token. A failed logon throws from the constructor, so a constructed
 * instance holds an open token until Dispose runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Security.Principal;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Security
{
    public class ImpersonateUser : IDisposable
    {
        #region private fields

        /// <summary>
        /// These are the Win32 logon type for network cleartext and the default provider, passed
        /// straight to LogonUser.
        /// </summary>
        private const int LOGON32_LOGON_NETWORK_CLEARTEXT = 8;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        private string _userName = null;
        private string _domain = null;
        private string _password = null;

        /// <summary>
        /// Set by the constructor and replaced by each Impersonate call; Undo reads it for the
        /// names in its trace lines.
        /// </summary>
        private WindowsIdentity _usersWindowsIdentity = null;
        /// <summary>
        /// This is non-null exactly while impersonation is active; IsImpersonating and Undo both
        /// test it.
        /// </summary>
        private WindowsImpersonationContext _usersImpersonationContext = null;

        #endregion

        #region dll imported methods

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool LogonUser(string username, 
                                            string domain, 
                                            string password, 
                                            int logonType,
                                            int logonProvider,
                                            ref IntPtr tokenHandle);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr tokenHandle);

        [DllImport("advapi32.dll")] 
        public static extern bool RevertToSelf();

        [DllImport("ole32.dll")]
        public static extern int CoImpersonateClient(); 

        [DllImport("ole32.dll")] 
        public static extern int CoRevertToSelf();

        #endregion

        #region constructor and destructor

        ~ImpersonateUser()
        {
            Dispose(false);
        }

        public ImpersonateUser(string userName, string domain, string password)
        {
            _userName = userName;
            _domain = domain;
            _password = password;

            // This throws ArgumentException if the logon fails, so no object is returned without a
            // token.
            CreateWindowsIdentity();
        }
        
        #endregion

        #region public properties methods

        public bool IsImpersonating
        {
            get
            {
                if (_usersImpersonationContext != null)
                {
                    return true;
                }
                return false;
            }
        }

        public void Impersonate()
        {
            // The logon token from the constructor is wrapped in a fresh identity; the context
            // returned by Impersonate is what Undo later reverts.
            _usersWindowsIdentity = new WindowsIdentity(_userTokenHandle);
            TraceFormat.Verbose("Attempting to impersonate the user [" + _usersWindowsIdentity.Name + "]", "Impersonate");
            _usersImpersonationContext = _usersWindowsIdentity.Impersonate();
            TraceFormat.Verbose("Successfully impersonated the user [" + _usersWindowsIdentity.Name + "]", "Impersonate");
        }

        public void Undo()
        {
            // Undo does nothing when no impersonation is active, so it may be called more than
            // once; clearing the field makes IsImpersonating false.
            if (_usersImpersonationContext != null)
            {
                TraceFormat.Verbose("Attempting to stop impersonating the user [" + _usersWindowsIdentity.Name + "]", "Impersonate");
                _usersImpersonationContext.Undo();
                _usersImpersonationContext = null;
                TraceFormat.Verbose("Successfully stopped impersonating the user [" + _usersWindowsIdentity.Name + "]", "Impersonate");
            }
        }
        #endregion

        #region IDisposable Members

        private IntPtr _userTokenHandle = IntPtr.Zero;
        private bool _disposed = false;

        public void Dispose()
        {
            Dispose(true);
            // The object is already cleaned up at this point, so the runtime is told not to run
            // the finalizer.
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region privates

        private void CreateWindowsIdentity()
        {
            TraceFormat.Verbose("Attempting to login as user [" + _userName + "] in domain [" + _domain + "]", "Impersonate");
            // LogonUser fills _userTokenHandle by reference; the handle is used only when the call
            // returns true.
            bool	returnValue = LogonUser(_userName, _domain, 
                _password, LOGON32_LOGON_NETWORK_CLEARTEXT,
                LOGON32_PROVIDER_DEFAULT, ref _userTokenHandle);

            if (returnValue == false)
            {
                TraceFormat.Verbose("Failed to login as user [" + _userName + "] in domain [" + _domain + "]", "Impersonate");
                throw new ArgumentException("Unable to logon as [" + _userName + "] in domain [" + _domain + "].");
            }
            else
            {
                TraceFormat.Verbose("Successfully logged in as user [" + _userName + "] in domain [" + _domain + "]", "Impersonate");
                try
                {
                    _usersWindowsIdentity = new WindowsIdentity(_userTokenHandle);
                }
                catch (Exception)
                {
                    // If wrapping the token fails, the token is closed and cleared before the
                    // rethrow, so the failed object holds no handle.
                    CloseHandle(_userTokenHandle);
                    _userTokenHandle = IntPtr.Zero;
                    _usersWindowsIdentity = null;
                    throw;
                }
            }
        }
        
        private void Dispose(bool disposing)
        {
            // Only the disposing path undoes impersonation and closes the token; the finalizer
            // path only sets the flag.
            if (!this._disposed) {
                if (disposing)
                {
                    Undo();
                }
                if (disposing && _userTokenHandle!= IntPtr.Zero)
                {
                    CloseHandle(_userTokenHandle);
                }
            }
            this._disposed = true;
        }

        #endregion
    }
}
