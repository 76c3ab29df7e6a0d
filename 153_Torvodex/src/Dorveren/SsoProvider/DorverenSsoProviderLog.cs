/*
 * Provider variant that forwards each provider log entry to WriteLog subscribers; with no
 * subscriber, the entry is dropped.
 */
using AlnoLix.SsoProvider;

namespace Torvodex.Dorveren.SsoProvider
{
    public class DorverenSsoProviderLog : DorverenSsoProvider, ISsoProviderLog
    {
        public event OnSsoProviderLog WriteLog;

        public DorverenSsoProviderLog()
            : base()
        {
        }

        protected override void WriteSsoProviderLog(SsoProviderLogEventArgs arg)
        {
            if (WriteLog != null) WriteLog(this, arg);
        }
    }
}
