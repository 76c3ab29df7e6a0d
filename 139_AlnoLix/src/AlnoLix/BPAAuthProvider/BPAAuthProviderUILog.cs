using System.Windows.Forms;
using ZalneZa.Repository.Sso;

namespace AlnoLix.BPAAuthProvider
{
    public class BPAAuthProviderUILog : BPAAuthProviderUI, AlnoLix.SsoProvider.ISsoProviderLog
    {
        #region Logging

        /// <summary>
        /// Defines WriteLog event which will be implemented in logging class.
        /// </summary>
        public event AlnoLix.SsoProvider.OnSsoProviderLog WriteLog;

        internal override void WriteSsoProviderLog(AlnoLix.SsoProvider.SsoProviderLogEventArgs arg)
        {
            // The event is raised only when someone has subscribed; without a subscriber, log
            // entries are dropped.
            if (WriteLog != null)
            {
                WriteLog(this, arg);
            }
        }

        #endregion
    }
}
