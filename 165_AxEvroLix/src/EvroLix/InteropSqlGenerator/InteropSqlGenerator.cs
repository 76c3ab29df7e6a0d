/*
 * Lets the cube SQL generator control's notifications reach .NET code in two ways. The control
 * calls the methods of _DICubeSQLGeneratorEvents on a sink object.
 * _DICubeSQLGeneratorEvents_SinkHelper is such a sink: it forwards each call to the delegate in
 * its matching field and does nothing when that field is null. _DICubeSQLGeneratorEvents_Event
 * offers the same six notifications as ordinary .NET events, and ComEventInterface ties it to
 * _DICubeSQLGeneratorEvents_EventProvider, whose explicit accessors pass each handler to its add_
 * and remove_ methods. Finalize later unadvises every sink under a lock on the provider.
 */
namespace EvroLix.InteropSqlGenerator
{
    using System;
    using System.Runtime.InteropServices;

    // The event interface of the cube SQL generator ActiveX control and what tlbimp writes beside it (delegates,
    // sink helper, the event interface for .NET events). The control is the native client's, which is not here;
    // its type library is not either, so the events carry no DispIds (they bind by name).

    [ComImport, Guid("004C09D6-3F6F-4FA1-82DA-62D25DC98E51"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _DICubeSQLGeneratorEvents
    {
        /// <summary>
        /// query and cancel are ref, so a handler may rewrite the query text or set cancel, and
        /// by-reference IDispatch arguments carry those values back to the control.
        /// </summary>
        void Executing([MarshalAs(UnmanagedType.BStr)] ref string query, ref bool cancel);
        void SqlStatementChanged();
        /// <summary>
        /// text only goes in, while resultYes is ref, so the handler's answer is returned to the
        /// control.
        /// </summary>
        void ShowQuestionCancel([MarshalAs(UnmanagedType.BStr)] string text, ref bool resultYes);
        void SettingsChanged();
        void SqlStatementFocused();
        void BiggerOption();
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of what COM sees. Their signatures match the
    /// interface methods one for one, so the sink helper can forward arguments unchanged.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DICubeSQLGeneratorEvents_ExecutingEventHandler([MarshalAs(UnmanagedType.BStr)] ref string query, ref bool cancel);

    [ComVisible(false)]
    public delegate void _DICubeSQLGeneratorEvents_SqlStatementChangedEventHandler();

    [ComVisible(false)]
    public delegate void _DICubeSQLGeneratorEvents_ShowQuestionCancelEventHandler([MarshalAs(UnmanagedType.BStr)] string text, ref bool resultYes);

    [ComVisible(false)]
    public delegate void _DICubeSQLGeneratorEvents_SettingsChangedEventHandler();

    [ComVisible(false)]
    public delegate void _DICubeSQLGeneratorEvents_SqlStatementFocusedEventHandler();

    [ComVisible(false)]
    public delegate void _DICubeSQLGeneratorEvents_BiggerOptionEventHandler();

    /// <summary>
    /// ComEventInterface names the source interface and the provider class. The runtime creates
    /// that provider when code adds or removes handlers through this interface on a COM object.
    /// </summary>
    [ComEventInterface(typeof(_DICubeSQLGeneratorEvents), typeof(_DICubeSQLGeneratorEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _DICubeSQLGeneratorEvents_Event
    {
        event _DICubeSQLGeneratorEvents_ExecutingEventHandler Executing;
        event _DICubeSQLGeneratorEvents_SqlStatementChangedEventHandler SqlStatementChanged;
        event _DICubeSQLGeneratorEvents_ShowQuestionCancelEventHandler ShowQuestionCancel;
        event _DICubeSQLGeneratorEvents_SettingsChangedEventHandler SettingsChanged;
        event _DICubeSQLGeneratorEvents_SqlStatementFocusedEventHandler SqlStatementFocused;
        event _DICubeSQLGeneratorEvents_BiggerOptionEventHandler BiggerOption;
    }

    /// <summary>
    /// ClassInterfaceType.None means COM sees only _DICubeSQLGeneratorEvents on this object, not a
    /// generated class interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DICubeSQLGeneratorEvents_SinkHelper : _DICubeSQLGeneratorEvents
    {
        /// <summary>
        /// This is the cookie the connection point returned when this sink was advised; Finalize
        /// hands it back to Unadvise.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// There is one delegate per event; while a field is null, the matching method below is a
        /// no-op.
        /// </summary>
        public _DICubeSQLGeneratorEvents_ExecutingEventHandler m_ExecutingDelegate;
        public _DICubeSQLGeneratorEvents_SqlStatementChangedEventHandler m_SqlStatementChangedDelegate;
        public _DICubeSQLGeneratorEvents_ShowQuestionCancelEventHandler m_ShowQuestionCancelDelegate;
        public _DICubeSQLGeneratorEvents_SettingsChangedEventHandler m_SettingsChangedDelegate;
        public _DICubeSQLGeneratorEvents_SqlStatementFocusedEventHandler m_SqlStatementFocusedDelegate;
        public _DICubeSQLGeneratorEvents_BiggerOptionEventHandler m_BiggerOptionDelegate;

        /// <summary>
        /// The ref parameters are passed on by reference, so changes made by the delegate reach the
        /// control's own arguments.
        /// </summary>
        public void Executing([MarshalAs(UnmanagedType.BStr)] ref string query, ref bool cancel)
        {
            if (m_ExecutingDelegate != null)
                m_ExecutingDelegate(ref query, ref cancel);
        }

        public void SqlStatementChanged()
        {
            if (m_SqlStatementChangedDelegate != null)
                m_SqlStatementChangedDelegate();
        }

        public void ShowQuestionCancel([MarshalAs(UnmanagedType.BStr)] string text, ref bool resultYes)
        {
            if (m_ShowQuestionCancelDelegate != null)
                m_ShowQuestionCancelDelegate(text, ref resultYes);
        }

        public void SettingsChanged()
        {
            if (m_SettingsChangedDelegate != null)
                m_SettingsChangedDelegate();
        }

        public void SqlStatementFocused()
        {
            if (m_SqlStatementFocusedDelegate != null)
                m_SqlStatementFocusedDelegate();
        }

        public void BiggerOption()
        {
            if (m_BiggerOptionDelegate != null)
                m_BiggerOptionDelegate();
        }

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create sink helpers.
        /// </summary>
        internal _DICubeSQLGeneratorEvents_SinkHelper()
        {
        }
    }

    internal sealed partial class _DICubeSQLGeneratorEvents_EventProvider
    {
        /// <summary>
        /// These are explicit implementations, so the events are reachable only through a
        /// _DICubeSQLGeneratorEvents_Event reference, and each accessor defers to the provider's
        /// own add_ or remove_ method.
        /// </summary>
        event _DICubeSQLGeneratorEvents_ExecutingEventHandler _DICubeSQLGeneratorEvents_Event.Executing
        {
            add { add_Executing(value); }
            remove { remove_Executing(value); }
        }

        event _DICubeSQLGeneratorEvents_SqlStatementChangedEventHandler _DICubeSQLGeneratorEvents_Event.SqlStatementChanged
        {
            add { add_SqlStatementChanged(value); }
            remove { remove_SqlStatementChanged(value); }
        }

        event _DICubeSQLGeneratorEvents_ShowQuestionCancelEventHandler _DICubeSQLGeneratorEvents_Event.ShowQuestionCancel
        {
            add { add_ShowQuestionCancel(value); }
            remove { remove_ShowQuestionCancel(value); }
        }

        event _DICubeSQLGeneratorEvents_SettingsChangedEventHandler _DICubeSQLGeneratorEvents_Event.SettingsChanged
        {
            add { add_SettingsChanged(value); }
            remove { remove_SettingsChanged(value); }
        }

        event _DICubeSQLGeneratorEvents_SqlStatementFocusedEventHandler _DICubeSQLGeneratorEvents_Event.SqlStatementFocused
        {
            add { add_SqlStatementFocused(value); }
            remove { remove_SqlStatementFocused(value); }
        }

        event _DICubeSQLGeneratorEvents_BiggerOptionEventHandler _DICubeSQLGeneratorEvents_Event.BiggerOption
        {
            add { add_BiggerOption(value); }
            remove { remove_BiggerOption(value); }
        }

        // Unadvises every sink and releases the connection point (Dispose calls it).
        private void Finalize()
        {
            // Locking the provider instance serializes teardown with any other code that locks the
            // same object.
            lock (this)
            {
                // A null connection point means nothing is connected or teardown has already run,
                // so a repeated call does nothing.
                if (m_ConnectionPoint != null)
                {
                    // Each sink is unadvised with its own cookie while the connection point is
                    // still held, because Unadvise is a call on that connection point.
                    foreach (_DICubeSQLGeneratorEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    // ReleaseComObject drops the runtime's reference to the connection point now
                    // rather than at garbage collection. Nulling both fields afterwards marks the
                    // provider as torn down for the check above.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
