/*
 * Adds a public WriteLog event to the UI provider and passes every entry produced by the base LOG
 * methods to its subscribers, who then decide where entries go. With no subscribers the entries
 * are dropped.
 */
using AlnoLix.SsoProvider;

// -----------------------------------------------------------------------
namespace Torvodex.Dorveren.SsoProvider
{
    // -------------------------------------------------------------------
    public class DorverenSsoProviderUILog : DorverenSsoProviderUI,
        ISsoProviderLog
    {
        // ---------------------------------------------------------------
        public event OnSsoProviderLog WriteLog;

        // ---------------------------------------------------------------
        public DorverenSsoProviderUILog()
        {
        }
        // ---------------------------------------------------------------
        protected override void WriteSsoProviderLog(
            SsoProviderLogEventArgs arg)
        {
            // The event field is null when nothing is subscribed; an exception thrown by a handler
            // is swallowed by the base LOG method that called this.
            if (WriteLog != null)
            {
                WriteLog(this, arg);
            }
        }
    }
    // -------------------------------------------------------------------
}
// -----------------------------------------------------------------------
