// Stands in for EvroLix.UIBridge.NativeBridge of the native client, which is not here: it would hand the session to
// the native engine. With no native engine it only holds the application and the session until disposed.
using System;
using EvroLix.Application;

namespace EvroLix.UIBridge
{
    public sealed class NativeBridge : IDisposable
    {
        private OVApplication application;
        private OVSession session;

        public NativeBridge(OVApplication application, OVSession session)
        {
            this.application = application;
            this.session = session;
        }

        public void Dispose()
        {
            application = null;
            session = null;
        }
    }
}
