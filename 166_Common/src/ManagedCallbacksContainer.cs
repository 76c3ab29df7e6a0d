/*
 * Hooks OnBridgeConnection into the bridge-connection callback of the web-service connection
 * behind a native COVConnection, and removes it on Detach.
 */
using System.Runtime.InteropServices;
using EvroLix.ObjectModel;

[StructLayout(LayoutKind.Auto)]
internal unsafe partial class ManagedCallbacksContainer
{
    private COVConnection* m_pConnection;
    private CMTBridgeCallbacks* m_pCallbacks;

    public unsafe ManagedCallbacksContainer(COVConnection* pConnection, CMTBridgeCallbacks* pCallbacks)
    {
        m_pConnection = pConnection;
        m_pCallbacks = pCallbacks;
        NativeInterop.GetWSConnection(pConnection->pWSConnection).Callbacks.BridgeConnection += OnBridgeConnection;
    }

    public unsafe void Detach()
    {
        // Dereferences m_pConnection, so the native connection must still be valid here; the
        // pointer is cleared afterwards.
        NativeInterop.GetWSConnection(m_pConnection->pWSConnection).Callbacks.BridgeConnection -= OnBridgeConnection;
        m_pConnection = null;
    }
}
