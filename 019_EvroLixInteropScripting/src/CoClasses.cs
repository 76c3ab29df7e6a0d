/*
 * Declares the managed face of a COM script engine: five coclass interfaces, each tied by CoClass
 * to its class so that new on the interface creates that COM object, and the event interface of
 * Application. Event subscriptions go from the explicit event members of
 * IApplicationEvents_EventProvider to its add_ and remove_ methods, and its Finalize tears all of
 * them down together.
 */
namespace EvroLix.InteropScripting
{
    using System.Runtime.InteropServices;

    // The coclass interfaces and the event interface that tlbimp writes beside the classes of the script
    // engine's type library; the coclasses themselves are the native client's COM server, which is not here.

    [ComImport, Guid("FB0B74B9-7607-437B-ABCD-298DBEBAAD34"), CoClass(typeof(ApplicationClass))]
    public interface Application : IApplication, IApplicationEvents_Event
    {
    }

    /// <summary>
    /// Each Guid must stay equal to the interface identifier in the type library, or casting the
    /// COM object to the interface fails.
    /// </summary>
    [ComImport, Guid("F1D6E2F6-6A84-407F-8C80-526C3A449348"), CoClass(typeof(ScriptManagerClass))]
    public interface ScriptManager : IScriptManager
    {
    }

    [ComImport, Guid("EA7A2D64-8061-4655-AACB-719301934E84"), CoClass(typeof(InputDialogClass))]
    public interface InputDialog : IInputDlg
    {
    }

    [ComImport, Guid("4FD56A0B-EEB1-4988-99BA-91096FD97C53"), CoClass(typeof(OpenSaveDialogClass))]
    public interface OpenSaveDialog : IOpenSaveDialog
    {
    }

    [ComImport, Guid("6F0A3067-A7D5-4B58-BBB5-FD3CBAA09F52"), CoClass(typeof(PropertyHelperClass))]
    public interface PropertyHelper : IPropertyHelper
    {
    }

    /// <summary>
    /// ComEventInterface makes the runtime route += and -= on these events through the named
    /// provider; FHidden and ComVisible(false) keep this interface out of what COM clients see.
    /// </summary>
    [ComEventInterface(typeof(IApplicationEvents), typeof(IApplicationEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface IApplicationEvents_Event
    {
        event IApplicationEvents_OnScriptStartEventHandler OnScriptStart;
        event IApplicationEvents_OnScriptStopEventHandler OnScriptStop;
        event IApplicationEvents_OnTimerEventHandler OnTimer;
        event IApplicationEvents_OnReportLoadedEventHandler OnReportLoaded;
    }

    internal sealed partial class IApplicationEvents_EventProvider
    {
        /// <summary>
        /// The four explicit members only forward, so all bookkeeping of advised sinks lives in
        /// add_ and remove_.
        /// </summary>
        event IApplicationEvents_OnScriptStartEventHandler IApplicationEvents_Event.OnScriptStart
        {
            add { add_OnScriptStart(value); }
            remove { remove_OnScriptStart(value); }
        }

        event IApplicationEvents_OnScriptStopEventHandler IApplicationEvents_Event.OnScriptStop
        {
            add { add_OnScriptStop(value); }
            remove { remove_OnScriptStop(value); }
        }

        event IApplicationEvents_OnTimerEventHandler IApplicationEvents_Event.OnTimer
        {
            add { add_OnTimer(value); }
            remove { remove_OnTimer(value); }
        }

        event IApplicationEvents_OnReportLoadedEventHandler IApplicationEvents_Event.OnReportLoaded
        {
            add { add_OnReportLoaded(value); }
            remove { remove_OnReportLoaded(value); }
        }

        // Unadvises every sink and releases the connection point (Dispose calls it).
        private void Finalize()
        {
            // Locking on the provider instance serializes teardown against any other code that
            // locks it.
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (IApplicationEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    // Nulling both fields makes a second call fall through the check and do
                    // nothing.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
