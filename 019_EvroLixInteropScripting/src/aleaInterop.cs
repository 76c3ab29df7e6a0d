using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace EvroLix.InteropScripting
{
    // A repeat of the IApplicationEvents_*EventHandler delegates: the copies that build stand in EvroLix.InteropScripting.cs.
#if REPEATED_DELEGATES
    [Serializable]
    public delegate void IApplicationEvents_OnScriptStartEventHandler();

    [Serializable]
    public delegate void IApplicationEvents_OnScriptStopEventHandler();

    [Serializable]
    public delegate void IApplicationEvents_OnTimerEventHandler(Int16 timerId);

    [Serializable]
    public delegate void IApplicationEvents_OnReportLoadedEventHandler(ReportMode mode, object report, object data);
#endif

    /// <summary>
    /// One instance is created per subscribed delegate, and only one of its four delegate fields is
    /// ever set. The connection point calls every method on every advised sink, so the other three
    /// callbacks arrive with a null delegate.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IApplicationEvents_SinkHelper : IApplicationEvents
    {
        /// <summary>
        /// Cookie returned by Advise for this sink. It must be kept so that removal can Unadvise
        /// exactly this sink.
        /// </summary>
        public int m_dwCookie;
        public IApplicationEvents_OnScriptStartEventHandler m_OnScriptStartDelegate;
        public void OnScriptStart()
        {
            // Null means this helper was advised for a different event, so the call is dropped.
            if (m_OnScriptStartDelegate == null)
            {
                return;
            }
            else
            {
                this.m_OnScriptStartDelegate();
                return;
            }
        }

        public IApplicationEvents_OnScriptStopEventHandler m_OnScriptStopDelegate;
        public void OnScriptStop()
        {
            if (m_OnScriptStopDelegate == null)
            {
                return;
            }
            else
            {
                this.m_OnScriptStopDelegate();
                return;
            }
        }

        public IApplicationEvents_OnTimerEventHandler m_OnTimerDelegate;
        public void OnTimer(Int16 timerId)
        {
            if (m_OnTimerDelegate == null)
            {
                return;
            }
            else
            {
                this.m_OnTimerDelegate(timerId);
                return;
            }
        }

        public IApplicationEvents_OnReportLoadedEventHandler m_OnReportLoadedDelegate;
        public void OnReportLoaded(ReportMode mode, object report, object data)
        {
            if (m_OnReportLoadedDelegate == null)
            {
                return;
            }
            else
            {
                this.m_OnReportLoadedDelegate(mode, report, data);
                return;
            }
        }

        internal IApplicationEvents_SinkHelper()
            : base()
        {
            this.m_dwCookie = 0;
            this.m_OnScriptStartDelegate = null;
            this.m_OnScriptStopDelegate = null;
            this.m_OnTimerDelegate = null;
            this.m_OnReportLoadedDelegate = null;
        }
    }

    internal sealed partial class IApplicationEvents_EventProvider : IApplicationEvents_Event, IDisposable
    {
        /// <summary>
        /// The container is held weakly so this provider does not keep the COM object alive. Its
        /// Target must still be alive when Init runs, or the cast and call fail.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Runs lazily on the first add, and again after the last remove has released the
        /// connection point. It also replaces the helper list with an empty one.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // IID of the event interface whose connection point is requested.
            System.Guid guid2 = new System.Guid(new byte[] { 0x1a, 0xb5, 0x87, 0xee, 0x40, 0x72, 0xae, 0x4e, 0x87, 0x12, 0xf0, 0x29, 0x7c, 0xea, 0x8d, 0xed });
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)this.m_wkConnectionPointContainer.Target).FindConnectionPoint(ref guid2, out pCP);
            this.m_ConnectionPoint = pCP;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public void add_OnScriptStart(IApplicationEvents_OnScriptStartEventHandler EventDelegate)
        {
            // Every add and remove locks the same object, so the list and the connection point
            // change together.
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IApplicationEvents_SinkHelper sinkHelper = new IApplicationEvents_SinkHelper();
                int cookie = 0;
                // Advise runs before the helper is added to the list. If Advise throws, the list
                // is left unchanged.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnScriptStartDelegate = EventDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removes only the first helper whose delegate equals the given one. A delegate added
        /// twice needs two removes, and a delegate that was never added is ignored.
        /// </summary>
        public void remove_OnScriptStart(IApplicationEvents_OnScriptStartEventHandler EventDelegate)
        {
            lock (this)
            {
                // The list is null before the first add and after the last remove, so there is
                // nothing to search.
                if (this.m_aEventSinkHelpers != null)
                {
                    int num2 = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < num2)
                    {
                        do
                        {
                            IApplicationEvents_SinkHelper helper = (IApplicationEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (helper.m_OnScriptStartDelegate != null && helper.m_OnScriptStartDelegate.Equals(EventDelegate))
                            {
                                // The helper comes out of the list before Unadvise. If Unadvise
                                // throws, the list no longer holds it.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // num2 is the count before RemoveAt, so 1 means the list is now
                                // empty. The connection point is then released and both fields are
                                // cleared, so the next add calls Init again.
                                if (num2 <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Stops at the first match. Any later helpers with an equal
                                // delegate stay advised.
                                break;
                            }
                            index++;
                        }
                        while (index < num2);
                    }
                }
            }
        }

        public void add_OnScriptStop(IApplicationEvents_OnScriptStopEventHandler EventDelegate)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IApplicationEvents_SinkHelper sinkHelper = new IApplicationEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnScriptStopDelegate = EventDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        public void remove_OnScriptStop(IApplicationEvents_OnScriptStopEventHandler EventDelegate)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int num2 = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < num2)
                    {
                        do
                        {
                            IApplicationEvents_SinkHelper helper = (IApplicationEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (helper.m_OnScriptStopDelegate != null && helper.m_OnScriptStopDelegate.Equals(EventDelegate))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (num2 <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < num2);
                    }
                }
            }
        }

        public void add_OnTimer(IApplicationEvents_OnTimerEventHandler EventDelegate)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IApplicationEvents_SinkHelper sinkHelper = new IApplicationEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnTimerDelegate = EventDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        public void remove_OnTimer(IApplicationEvents_OnTimerEventHandler EventDelegate)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int num2 = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < num2)
                    {
                        do
                        {
                            IApplicationEvents_SinkHelper helper = (IApplicationEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (helper.m_OnTimerDelegate != null && helper.m_OnTimerDelegate.Equals(EventDelegate))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (num2 <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < num2);
                    }
                }
            }
        }

        public void add_OnReportLoaded(IApplicationEvents_OnReportLoadedEventHandler EventDelegate)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IApplicationEvents_SinkHelper sinkHelper = new IApplicationEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnReportLoadedDelegate = EventDelegate;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        public void remove_OnReportLoaded(IApplicationEvents_OnReportLoadedEventHandler EventDelegate)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int num2 = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < num2)
                    {
                        do
                        {
                            IApplicationEvents_SinkHelper helper = (IApplicationEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (helper.m_OnReportLoadedDelegate != null && helper.m_OnReportLoadedDelegate.Equals(EventDelegate))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (num2 <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < num2);
                    }
                }
            }
        }

        /// <summary>
        /// Throws InvalidCastException if TheObject does not implement IConnectionPointContainer.
        /// The weak reference does not track resurrection.
        /// </summary>
        public IApplicationEvents_EventProvider(object TheObject)
        {
            this.m_wkConnectionPointContainer = new System.WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)TheObject, false);
        }

        public void Dispose()
        {
            // Runs the finalization logic directly, then suppresses the finalizer so that it does
            // not run a second time.
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }

    }

    /// <summary>
    /// Numbering starts at 1 with no zero member, so default(AleaObjectType) names no kind.
    /// </summary>
    public enum AleaObjectType : int {
	aoServer = 1,
	aoUser = 2,
	aoODBO = 3,
	aoMdSQL = 4,
	aoCube = 5,
	aoDimension = 6,
	aoElement = 7,
	aoDataCell = 8,
	aoSubSet = 9,
	aoAttribute = 10,
};
}
