/*
 * Adds log forwarding to the UI provider: handlers attach through WriteLog, and the override
 * passes each entry from the base class on to them.
 */
using AlnoLix.SsoProvider;
using System.Windows.Forms;
using AlnoLix.LogAPI;                                                                   

namespace AlnoLix.OaSsoProvider
{
    public class OaSsoProviderUILog : OaSsoProviderUI, ISsoProviderLog
    {
        private OnSsoProviderLog WriteLogEvent;

        public OaSsoProviderUILog()
            : base()
        { }

        /// <summary>
        /// Explicit accessors keep handlers in WriteLogEvent so the override can test and invoke
        /// it.
        /// </summary>
        public event OnSsoProviderLog WriteLog
        {
            add { WriteLogEvent += value; }
            remove { WriteLogEvent -= value; }
        }

        protected override void WriteSsoProviderLog(SsoProviderLogEventArgs arg)
        {
            // With no handler attached, the entry is dropped.
            if (WriteLogEvent != null)
                WriteLogEvent(this, arg);
        }
    }
}
