/*
 * Bridges a COM object's outgoing UpdateListXML events to .NET delegates through the connection
 * point protocol. The constructor holds the source only weakly, and the first add looks up the
 * connection point lazily. Each added handler gets its own sink helper, registered with Advise,
 * and its cookie is kept for Unadvise. Add and remove share a lock on the instance, and removing
 * the last helper releases the connection point so a later add looks it up again.
 */
namespace EvroLix.InteropComApi {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Runtime.InteropServices.ComTypes;
    
    internal sealed partial class IConvertorEvents_EventProvider : IConvertorEvents_Event, IDisposable {
        
        /// <summary>
        /// Held weakly, so this provider does not keep the COM source alive; Init reads its Target
        /// and needs that object still reachable.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        
        /// <summary>
        /// One sink helper per added handler, in add order; null until Init runs and again after
        /// the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Asks the container for the connection point matching the identifier g and starts an
        /// empty helper list; add_UpdateListXML calls it under the lock whenever no connection
        /// point is held.
        /// </summary>
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            Guid g = new Guid(new byte[] {
                        77,
                        179,
                        81,
                        236,
                        181,
                        45,
                        150,
                        69,
                        175,
                        148,
                        129,
                        171,
                        35,
                        81,
                        230,
                        136});
            ((IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(
                        ref g, out tmpConnectionPoint);
            m_ConnectionPoint = ((IConnectionPoint)(tmpConnectionPoint));
            m_aEventSinkHelpers = new ArrayList();
        }
        
        public void add_UpdateListXML(IConvertorEvents_UpdateListXMLEventHandler handler) {
            IConvertorEvents_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // Null both on first use and after remove_UpdateListXML dropped the last handler.
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                sinkHelper = new IConvertorEvents_SinkHelper();
                cookie = 0;
                // The cookie returned here is what remove_UpdateListXML later passes to Unadvise.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_UpdateListXMLDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        public void remove_UpdateListXML(IConvertorEvents_UpdateListXMLEventHandler handler) {
            int index;
            int count;
            IConvertorEvents_SinkHelper sinkHelper;
            try {
                System.Threading.Monitor.Enter(this);
                if ((m_aEventSinkHelpers != null)) {
                    count = m_aEventSinkHelpers.Count;
                    index = 0;
                    for (
                    ; (index < count); 
                        index = (index + 1)) {
                        sinkHelper = ((IConvertorEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        // Delegate equality picks the first matching helper, and the loop stops at
                        // break, so a handler added twice needs two removes.
                        if (((sinkHelper.m_UpdateListXMLDelegate != null) 
                                    && sinkHelper.m_UpdateListXMLDelegate.Equals(handler))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // count was read before RemoveAt, so 1 means the list is now empty:
                            // with one handler added and then removed here, the connection point
                            // is released and the next add runs Init again.
                            if ((count == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public IConvertorEvents_EventProvider(object connectionPointContainer) {
            m_wkConnectionPointContainer = new WeakReference(((IConnectionPointContainer)(connectionPointContainer)), false);
        }
        
        public void Dispose() {
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
