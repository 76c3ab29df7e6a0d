/*
 * Bridges .NET event subscriptions to a COM event source. The constructor keeps a weak reference
 * to an object cast to IConnectionPointContainer. The first add accessor of any event runs Init,
 * which asks that container for one connection point by interface identifier. Every add accessor
 * creates its own IAdaptEvents_SinkHelper, advises it on that shared connection point, stores the
 * returned cookie and the handler in one of the helper's per-event fields, and appends it to a
 * shared list. Every remove accessor scans that list for the first helper whose field for its own
 * event equals the handler and unadvises it by its cookie; when it was the last helper of any
 * kind, it releases the connection point and clears both fields so a later add starts over. All
 * accessors lock on the provider instance, so adds and removes of different events are serialized
 * against each other, and Dispose calls Finalize and then suppresses finalization.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace EvroLix.InteropSpreadsheet
{
    internal sealed partial class IAdaptEvents_EventProvider : IAdaptEvents_Event, IDisposable
    {
        /// <summary>
        /// Weak handle on the event source passed to the constructor. Init reads its Target each
        /// time it runs, so this provider does not by itself keep the source alive between
        /// subscriptions.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// IAdaptEvents_SinkHelper instances, one per add call across all events, in the order they
        /// were added. It is null before the first add and again after the last helper is removed,
        /// and the remove accessors use that null as their test for nothing subscribed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point found by Init and shared by every sink helper. It is null until the
        /// first add and again after the last remove releases it, which is the test the add
        /// accessors use to decide whether Init must run.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point on the weakly held container and creates an empty helper
        /// list. It is called only from the add accessors, under the instance lock, when
        /// m_ConnectionPoint is null. If the lookup throws, neither field is assigned, so the next
        /// add tries again.
        /// </summary>
        private void Init()
        {
            IConnectionPoint ppcp = null;
            // Target is null once the source has been collected; the FindConnectionPoint call
            // below then throws NullReferenceException and nothing is set.
            IConnectionPointContainer target = (IConnectionPointContainer)m_wkConnectionPointContainer.Target;
            // Guid(byte[]) requires exactly 16 bytes and throws ArgumentException otherwise.
            // Changing any byte changes which connection point the container is asked for.
            Guid iid = new Guid(new byte[16]
      {
         (byte) 246,
         (byte) 177,
         (byte) 168,
         (byte) 129,
         (byte) 137,
         (byte) 61,
         (byte) 121,
         (byte) 69,
         (byte) 163,
         (byte) 26,
         (byte) 77,
         (byte) 63,
         (byte) 183,
         (byte) 68,
         (byte) 124,
         (byte) 34
      });
            // Asks the container for the connection point matching iid. A failing HRESULT from the
            // container surfaces as an exception here, leaving m_ConnectionPoint null.
            target.FindConnectionPoint(ref iid, out ppcp);
            // The add accessor that called Init calls Advise on this right after it returns, so
            // the field must be set before Init ends.
            m_ConnectionPoint = (IConnectionPoint)ppcp;
            // A fresh empty list replaces the null left by construction or by the last remove.
            // Every helper advised from now on is appended here.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Subscribes a RecalcObjects handler by giving it its own sink on the shared connection
        /// point. The steps run under the instance lock: create the connection point if none
        /// exists, advise a new helper, record the cookie and handler on it, then append it to the
        /// list that the remove accessors search.
        /// </summary>
        public void add_RecalcObjects(IAdaptEvents_RecalcObjectsEventHandler param0)
        {
            // Monitor.Enter sets this to true only once the lock is actually held, so the finally
            // block below never calls Monitor.Exit for a lock this thread does not own.
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // The field is null both before the first subscription and after the last removal
                // tore the connection down. Init runs in either case, so a provider can be
                // subscribed again after being emptied.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // Advise comes before anything is recorded. If it throws, no cookie is stored and
                // the helper never reaches the list, so the list only holds sinks the connection
                // point accepted.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                // The cookie is the only handle Unadvise accepts, so it must travel with the
                // helper; remove_RecalcObjects reads it back from here.
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Only this one delegate field is set on the helper. Every other event's field
                // stays null, which is how the other remove accessors skip this helper.
                adaptEventsSinkHelper.m_RecalcObjectsDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes the first RecalcObjects helper whose stored handler equals param0. The
        /// helper is taken out of the list and unadvised with its cookie. If it was the only helper
        /// left for any event, the connection point is released and both fields are reset to null.
        /// With no match nothing changes and no error is raised.
        /// </summary>
        public void remove_RecalcObjects(IAdaptEvents_RecalcObjectsEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // Null means nothing is subscribed to any event. Returning here also avoids
                // touching m_ConnectionPoint, which is null in the same state.
                if (m_aEventSinkHelpers == null)
                    return;
                // Snapshot of the size before removal. It is safe as a loop bound because the loop
                // ends right after the single RemoveAt, and it is reused below to tell whether
                // this was the last helper.
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    // Delegate.Equals compares target object and method, so a new delegate built
                    // from the same instance method matches the one passed to add. Helpers from
                    // other events have this field null and are skipped.
                    if (aEventSinkHelper.m_RecalcObjectsDelegate != null && ((Delegate)aEventSinkHelper.m_RecalcObjectsDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // count is the size before RemoveAt, so 1 means the list is now empty.
                        // Example: helpers for RecalcObjects and Click give count 2; removing the
                        // RecalcObjects one leaves the Click helper advised and keeps the
                        // connection point.
                        if (count <= 1)
                        {
                            // Drops this runtime callable wrapper's reference to the connection
                            // point. The field is cleared right after, so no later call uses the
                            // released wrapper.
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            // Clearing the list together with the connection point keeps the add
                            // accessors' null test on m_ConnectionPoint and the remove accessors'
                            // null test on this list in agreement.
                            m_aEventSinkHelpers = (ArrayList)null;
                            // Needed because the list is now null; continuing the loop would index
                            // a null reference on the next pass.
                            break;
                        }
                        // Only one helper is removed per call, so a handler added twice needs two
                        // removes.
                        break;
                    }
                }
            }
            finally
            {
                // Runs after the early return at the null check as well, so the lock is released
                // on every path, including an exception from Unadvise.
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a ChangeReport handler through a sink of its own. A handler added twice gets two
        /// helpers with two cookies, and each must be ended by its own remove call.
        /// </summary>
        public void add_ChangeReport(IAdaptEvents_ChangeReportEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // pdwCookie is an out argument, so the 0 above is simply overwritten by the value
                // the connection point hands back.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_ChangeReportDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes one ChangeReport subscription. The scan starts at index 0 and add appends at the
        /// end, so when equal handlers were added more than once, the earliest-added helper is the
        /// one removed.
        /// </summary>
        public void remove_ChangeReport(IAdaptEvents_ChangeReportEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ChangeReportDelegate != null && ((Delegate)aEventSinkHelper.m_ChangeReportDelegate).Equals((object)param0))
                    {
                        // The helper leaves the list before Unadvise runs. If Unadvise throws, the
                        // helper is already gone from the list and the teardown below is skipped,
                        // while the finally block still releases the lock.
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Registers an OnCalcError handler. The instance lock is held across Init and Advise, so
        /// two threads adding handlers at once cannot both find m_ConnectionPoint null and look up
        /// two connection points.
        /// </summary>
        public void add_OnCalcError(IAdaptEvents_OnCalcErrorEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Recorded after Advise returns. The list then keeps the helper, so removal can
                // find it again.
                adaptEventsSinkHelper.m_OnCalcErrorDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Detaches an OnCalcError handler. Trace with helpers [A: OnCalcError h1, B: Click, C:
        /// OnCalcError h2] and param0 equal to h2: A's field differs, B's field is null, and C
        /// matches at index 2, so it is removed and unadvised. Because count 3 is above 1, the
        /// connection point stays.
        /// </summary>
        public void remove_OnCalcError(IAdaptEvents_OnCalcErrorEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_OnCalcErrorDelegate != null && ((Delegate)aEventSinkHelper.m_OnCalcErrorDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Uses the cookie Advise returned for this very helper, so only its
                        // registration ends and the other helpers keep theirs.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes an OnChangeObjectName handler. If Init fails, for example because the source
        /// object has been collected, the exception leaves the provider unchanged and the lock is
        /// still released, so a later add simply retries.
        /// </summary>
        public void add_OnChangeObjectName(
          IAdaptEvents_OnChangeObjectNameEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // Either the provider has never been subscribed or the last remove reset it. In
                // both states the list is null too, and Init replaces both.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_OnChangeObjectNameDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes an OnChangeObjectName handler. A null param0 never matches, because the
        /// stored field must be non-null before Equals is called, and a non-null delegate never
        /// equals null.
        /// </summary>
        public void remove_OnChangeObjectName(
          IAdaptEvents_OnChangeObjectNameEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_OnChangeObjectNameDelegate != null && ((Delegate)aEventSinkHelper.m_OnChangeObjectNameDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // Teardown happens only when this was the last helper of any event, since
                        // all events share the one connection point.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Attaches an ObjectUndelete handler. Every add for any event appends to the same list, so
        /// its length counts subscriptions across all events, not per event.
        /// </summary>
        public void add_ObjectUndelete(IAdaptEvents_ObjectUndeleteEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // The handler lives on this helper; the provider keeps it in no other field of its
                // own, so removal must find it through the list.
                adaptEventsSinkHelper.m_ObjectUndeleteDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes the first ObjectUndelete helper holding a handler equal to param0. Handlers that
        /// were never added, or were already removed, fall through the loop without any effect.
        /// </summary>
        public void remove_ObjectUndelete(IAdaptEvents_ObjectUndeleteEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ObjectUndeleteDelegate != null && ((Delegate)aEventSinkHelper.m_ObjectUndeleteDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            // After this the wrapper must not be used. The next add gets its
                            // connection point through Init rather than reusing this one.
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes an ObjectPasted handler. A null handler is not rejected: the helper is still
        /// advised and kept, with its delegate field null.
        /// </summary>
        public void add_ObjectPasted(IAdaptEvents_ObjectPastedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_ObjectPastedDelegate = param0;
                // Appended last, so it sits after every earlier subscription; the remove accessors
                // scan from the front.
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes an ObjectPasted handler. Example with one ObjectPasted helper as the only
        /// entry: count is 1 and the match at index 0 is removed and unadvised. The connection
        /// point is then released and both fields become null.
        /// </summary>
        public void remove_ObjectPasted(IAdaptEvents_ObjectPastedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    // Checking the field for null first skips helpers created by other events' add
                    // accessors, whose ObjectPasted field was never set.
                    if (aEventSinkHelper.m_ObjectPastedDelegate != null && ((Delegate)aEventSinkHelper.m_ObjectPastedDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a StartDrillDown handler. Subscribing to this event and to any other one uses a
        /// single connection point; only the helpers differ, each carrying one delegate.
        /// </summary>
        public void add_StartDrillDown(IAdaptEvents_StartDrillDownEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // Registers the helper object itself as the sink, and the connection point hands
                // back a cookie identifying this registration.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_StartDrillDownDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Drops one StartDrillDown subscription under the instance lock, which also serializes it
        /// against adds and removes of every other event.
        /// </summary>
        public void remove_StartDrillDown(IAdaptEvents_StartDrillDownEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_StartDrillDownDelegate != null && ((Delegate)aEventSinkHelper.m_StartDrillDownDelegate).Equals((object)param0))
                    {
                        // The index is still valid because the loop never continues past a
                        // removal, so the shift of later elements caused by RemoveAt never matters
                        // here.
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes an EndDrillDown handler on the lazily created connection point and records
        /// the new helper in the shared list.
        /// </summary>
        public void add_EndDrillDown(IAdaptEvents_EndDrillDownEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // The first add of any event after construction takes this branch. Later adds skip
                // Init until a remove empties the list.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_EndDrillDownDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes an EndDrillDown handler. The lookup is a linear scan, so its cost grows
        /// with the number of subscriptions across all events.
        /// </summary>
        public void remove_EndDrillDown(IAdaptEvents_EndDrillDownEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_EndDrillDownDelegate != null && ((Delegate)aEventSinkHelper.m_EndDrillDownDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // With count 2 this branch is skipped, because one helper still uses the
                        // connection point and it stays advised.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a PrePageSetup handler. If Advise throws, the new helper is dropped unused, while a
        /// connection point created by Init in this same call stays with an empty list.
        /// </summary>
        public void add_PrePageSetup(IAdaptEvents_PrePageSetupEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // The stored delegate is what remove_PrePageSetup compares against param0 later.
                adaptEventsSinkHelper.m_PrePageSetupDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a PrePageSetup subscription. Calling it before any add, or after all handlers
        /// were removed, returns at the null check without doing anything.
        /// </summary>
        public void remove_PrePageSetup(IAdaptEvents_PrePageSetupEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_PrePageSetupDelegate != null && ((Delegate)aEventSinkHelper.m_PrePageSetupDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Ends only this helper's registration with the connection point, because
                        // Unadvise needs the exact cookie returned by Advise.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a GridClick handler by advising a dedicated helper and storing it. Adding the
        /// same handler to GridClick and to Click gives two helpers, one per event field.
        /// </summary>
        public void add_GridClick(IAdaptEvents_GridClickEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // This is the field remove_GridClick tests. A handler stored under a different
                // event's field could not be removed through this event.
                adaptEventsSinkHelper.m_GridClickDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a GridClick handler. Equality is by delegate value, not reference, so a
        /// freshly created delegate for the same method and target removes the earlier
        /// subscription.
        /// </summary>
        public void remove_GridClick(IAdaptEvents_GridClickEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_GridClickDelegate != null && ((Delegate)aEventSinkHelper.m_GridClickDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // Example: with three helpers of which this is one, count is 3, the branch
                        // is skipped, and the other two stay advised.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a ListObjectSelect handler. The lock is taken with Monitor.Enter on the provider
        /// instance itself, so any other code locking the same object waits on these accessors and
        /// the reverse.
        /// </summary>
        public void add_ListObjectSelect(IAdaptEvents_ListObjectSelectEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // The lock stays held across this COM call, so adds and removes from other threads
                // wait until it returns.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_ListObjectSelectDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a ListObjectSelect handler. Only one matching helper is removed per call, even
        /// when the handler was added several times.
        /// </summary>
        public void remove_ListObjectSelect(IAdaptEvents_ListObjectSelectEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ListObjectSelectDelegate != null && ((Delegate)aEventSinkHelper.m_ListObjectSelectDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            // Runs only when the list just became empty, so no remaining helper is
                            // advised on this connection point.
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a ListObjectDeSelect handler. It runs Init first if no connection point
        /// exists yet, then appends an advised helper that carries only this delegate.
        /// </summary>
        public void add_ListObjectDeSelect(IAdaptEvents_ListObjectDeSelectEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // The other delegate fields on this helper stay null, so the remaining remove
                // accessors do not mistake it for one of theirs.
                adaptEventsSinkHelper.m_ListObjectDeSelectDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a ListObjectDeSelect handler. A multicast delegate equals only one with the
        /// same invocation list, so removing part of a combined handler that was added as a whole
        /// finds no match.
        /// </summary>
        public void remove_ListObjectDeSelect(IAdaptEvents_ListObjectDeSelectEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ListObjectDeSelectDelegate != null && ((Delegate)aEventSinkHelper.m_ListObjectDeSelectDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // count still holds the pre-removal size. A value of 1 means the list just
                        // emptied and everything is released.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds an ActionExecuting handler. The connection point obtained once by Init is reused
        /// here and by every other add until the last subscription of any event is removed.
        /// </summary>
        public void add_ActionExecuting(IAdaptEvents_ActionExecutingEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Assigned only after Advise succeeded, so a failed Advise leaves no helper
                // holding this handler.
                adaptEventsSinkHelper.m_ActionExecutingDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Drops the first ActionExecuting helper matching param0. Non-matching entries and helpers
        /// of other events are left in place and in order.
        /// </summary>
        public void remove_ActionExecuting(IAdaptEvents_ActionExecutingEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ActionExecutingDelegate != null && ((Delegate)aEventSinkHelper.m_ActionExecutingDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // If more helpers remain, only this registration ends and the shared
                        // connection point stays live for them.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes an OnScroll handler. Each call costs one Advise on the connection point, so
        /// repeated subscriptions add up as separate registrations rather than being merged.
        /// </summary>
        public void add_OnScroll(IAdaptEvents_OnScrollEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                // Kept so this registration can be ended individually; two OnScroll helpers carry
                // two different cookies.
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_OnScrollDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes an OnScroll subscription. The loop bound is taken once before scanning, and
        /// because the loop stops after the first removal, the bound never exceeds the list's
        /// actual length during iteration.
        /// </summary>
        public void remove_OnScroll(IAdaptEvents_OnScrollEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_OnScrollDelegate != null && ((Delegate)aEventSinkHelper.m_OnScrollDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            // The list is discarded rather than cleared, and the next add gets a
                            // new one from Init.
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds an OnPickListSelectionChange handler under the instance lock. It creates the
        /// connection point on first use and records the advised helper.
        /// </summary>
        public void add_OnPickListSelectionChange(
          IAdaptEvents_OnPickListSelectionChangeEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // Init may throw here. The finally block still releases the lock, and nothing has
                // been added yet.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_OnPickListSelectionChangeDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes an OnPickListSelectionChange handler. It unadvises the first equal one and
        /// releases the connection point when no helpers of any event remain.
        /// </summary>
        public void remove_OnPickListSelectionChange(
          IAdaptEvents_OnPickListSelectionChangeEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    // Equals is called on the stored delegate with param0 as argument. A non-null
                    // stored delegate never equals null, so a null param0 matches nothing.
                    if (aEventSinkHelper.m_OnPickListSelectionChangeDelegate != null && ((Delegate)aEventSinkHelper.m_OnPickListSelectionChangeDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes an ActionExecuted handler by advising a new helper on the shared connection
        /// point. The order is fixed: connection point, Advise, cookie, handler, list.
        /// </summary>
        public void add_ActionExecuted(IAdaptEvents_ActionExecutedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_ActionExecutedDelegate = param0;
                // Once in the list, the helper is counted by every remove accessor's teardown
                // test, whichever event it belongs to.
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes an ActionExecuted handler. Example: the list holds one ActionExecuted helper and
        /// one KeyUp helper, and removing the ActionExecuted one sees count 2. The KeyUp helper
        /// therefore stays advised on the same connection point.
        /// </summary>
        public void remove_ActionExecuted(IAdaptEvents_ActionExecutedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ActionExecutedDelegate != null && ((Delegate)aEventSinkHelper.m_ActionExecutedDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            // Cleared so the add accessors' null test sees no connection point and
                            // runs Init again on the next subscription.
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a PreWriteBack handler. Nothing checks whether the handler is already subscribed,
        /// so a duplicate add creates a second helper with its own cookie.
        /// </summary>
        public void add_PreWriteBack(IAdaptEvents_PreWriteBackEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // remove_PreWriteBack locates the subscription by comparing this field with its
                // argument.
                adaptEventsSinkHelper.m_PreWriteBackDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a PreWriteBack handler. If the handler is not present, the loop runs to the
        /// snapshot count without removing anything and the method returns normally.
        /// </summary>
        public void remove_PreWriteBack(IAdaptEvents_PreWriteBackEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_PreWriteBackDelegate != null && ((Delegate)aEventSinkHelper.m_PreWriteBackDelegate).Equals((object)param0))
                    {
                        // Because the helper leaves the list first, it can no longer be found by a
                        // scan even if the Unadvise call that follows fails.
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a PostWriteBack handler. The finally block releases the lock whether Init,
        /// Advise or the list append throws.
        /// </summary>
        public void add_PostWriteBack(IAdaptEvents_PostWriteBackEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // A failing HRESULT from Advise surfaces as an exception here, before anything
                // from this call is recorded on the helper or the list.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_PostWriteBackDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes one PostWriteBack subscription and unadvises it. When it was the last helper of
        /// all events, the connection point is released and forgotten.
        /// </summary>
        public void remove_PostWriteBack(IAdaptEvents_PostWriteBackEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_PostWriteBackDelegate != null && ((Delegate)aEventSinkHelper.m_PostWriteBackDelegate).Equals((object)param0))
                    {
                        // RemoveAt shifts later helpers down by one. This is harmless because the
                        // loop exits right after.
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a GetHtmlExport handler on its own sink helper, appended after all existing
        /// subscriptions.
        /// </summary>
        public void add_GetHtmlExport(IAdaptEvents_GetHtmlExportEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // Checking the connection point rather than the list is equivalent, because Init
                // and the last remove set and clear both together.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_GetHtmlExportDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a GetHtmlExport handler. Example: with two GetHtmlExport helpers holding
        /// equal handlers at indexes 0 and 3, one call removes index 0 and unadvises its cookie,
        /// and a second call is needed for the other.
        /// </summary>
        public void remove_GetHtmlExport(IAdaptEvents_GetHtmlExportEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_GetHtmlExportDelegate != null && ((Delegate)aEventSinkHelper.m_GetHtmlExportDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            // Reached only when count was exactly 1 before removal. A count of 0
                            // cannot get here because the loop body would not run.
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a BeforePrint handler. The provider advises one helper per subscription and
        /// keeps it in the shared list until a matching remove.
        /// </summary>
        public void add_BeforePrint(IAdaptEvents_BeforePrintEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // The helper now carries both values remove_BeforePrint needs: the handler for
                // matching and the cookie for Unadvise.
                adaptEventsSinkHelper.m_BeforePrintDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a BeforePrint handler. The scan inspects only each helper's BeforePrint field,
        /// so a handler equal to param0 stored under another event is not touched.
        /// </summary>
        public void remove_BeforePrint(IAdaptEvents_BeforePrintEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_BeforePrintDelegate != null && ((Delegate)aEventSinkHelper.m_BeforePrintDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Issued after the list update but still under the lock, so no other
                        // accessor sees the helper half removed.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds an OpenDialog handler. It creates the connection point first if this is the first
        /// subscription since construction or since the provider was emptied.
        /// </summary>
        public void add_OpenDialog(IAdaptEvents_OpenDialogEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // The helper object is handed to the connection point as the sink for this
                // subscription, and its cookie comes back through pdwCookie.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_OpenDialogDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes an OpenDialog handler. If the list becomes empty, it releases the
        /// connection point, which returns the provider to the same fields it had right after
        /// construction.
        /// </summary>
        public void remove_OpenDialog(IAdaptEvents_OpenDialogEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_OpenDialogDelegate != null && ((Delegate)aEventSinkHelper.m_OpenDialogDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            // With both fields null again, the provider is in its
                            // post-construction state. The weak reference to the source is kept
                            // for the next Init.
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a CloseDialog handler. Because every subscription shares the lock and the
        /// list, an add here blocks while a remove for any other event is in progress on another
        /// thread.
        /// </summary>
        public void add_CloseDialog(IAdaptEvents_CloseDialogEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Sets only the CloseDialog field, so the helper matches in remove_CloseDialog and
                // nowhere else.
                adaptEventsSinkHelper.m_CloseDialogDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes the first CloseDialog helper equal to param0. The other CloseDialog helpers and
        /// all other events' helpers are left untouched.
        /// </summary>
        public void remove_CloseDialog(IAdaptEvents_CloseDialogEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_CloseDialogDelegate != null && ((Delegate)aEventSinkHelper.m_CloseDialogDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // Example: count 1 with a match means the last subscription is going away,
                        // so the connection point is released; with count 5, four helpers remain.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a PrepareOpenDialog handler. The new helper joins the end of the list, and the list
        /// grows by exactly one per successful call.
        /// </summary>
        public void add_PrepareOpenDialog(IAdaptEvents_PrepareOpenDialogEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // Advise can fail after the lookup in Init succeeded. In that case the connection
                // point and the empty list from Init remain for the next add.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_PrepareOpenDialogDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a PrepareOpenDialog handler. If nothing was ever subscribed, the null list
        /// ends the call right away.
        /// </summary>
        public void remove_PrepareOpenDialog(
          IAdaptEvents_PrepareOpenDialogEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    // Both conditions are needed: the null test rules out helpers of other events
                    // and avoids calling Equals on a null field.
                    if (aEventSinkHelper.m_PrepareOpenDialogDelegate != null && ((Delegate)aEventSinkHelper.m_PrepareOpenDialogDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a ModfiedChanged handler, using the same lock and the same lazy Init as every
        /// other event's add.
        /// </summary>
        public void add_ModfiedChanged(IAdaptEvents_ModfiedChangedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // remove_ModfiedChanged tests this same field when matching its argument.
                adaptEventsSinkHelper.m_ModfiedChangedDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes one ModfiedChanged subscription. Example with list [Click h, ModfiedChanged h]:
        /// index 0 is skipped because its ModfiedChanged field is null, and index 1 matches. With
        /// count 2 the connection point is kept.
        /// </summary>
        public void remove_ModfiedChanged(IAdaptEvents_ModfiedChangedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ModfiedChangedDelegate != null && ((Delegate)aEventSinkHelper.m_ModfiedChangedDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Ends this sink's registration; the cookie belongs to this helper alone.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a GetPdfExport handler by advising a fresh helper, so each subscription can later
        /// be ended on its own without disturbing the others.
        /// </summary>
        public void add_GetPdfExport(IAdaptEvents_GetPdfExportEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // A null m_ConnectionPoint goes with a null list, so after Init both are ready for
                // the steps below.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_GetPdfExportDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a GetPdfExport handler. The snapshot count includes helpers for every
        /// event, so a removal here releases the connection point only when no subscription of any
        /// kind is left.
        /// </summary>
        public void remove_GetPdfExport(IAdaptEvents_GetPdfExportEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_GetPdfExportDelegate != null && ((Delegate)aEventSinkHelper.m_GetPdfExportDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            // Only reached with the list now empty, so releasing here cannot cut
                            // off another subscription.
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a JumpExecuting handler. The lockTaken pattern guarantees the lock is
        /// released exactly when it was acquired, even if an exception interrupts Monitor.Enter.
        /// </summary>
        public void add_JumpExecuting(IAdaptEvents_JumpExecutingEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // The remove accessor matches against this stored value with Delegate.Equals, not
                // by reference identity.
                adaptEventsSinkHelper.m_JumpExecutingDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a JumpExecuting subscription. The early return, the removal and the teardown all
        /// run inside the lock, and the finally block releases it on each of these paths.
        /// </summary>
        public void remove_JumpExecuting(IAdaptEvents_JumpExecutingEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_JumpExecutingDelegate != null && ((Delegate)aEventSinkHelper.m_JumpExecutingDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Paired with the Advise in add_JumpExecuting through the cookie stored on
                        // the helper.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a SuspendScripting handler. Subscriptions are counted one per call, and nothing
        /// merges handlers for the same event into one helper.
        /// </summary>
        public void add_SuspendScripting(IAdaptEvents_SuspendScriptingEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // Apart from Init's lookup, this is the only COM call of the subscription.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_SuspendScriptingDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a SuspendScripting handler. The list keeps its original order, minus the
        /// removed helper.
        /// </summary>
        public void remove_SuspendScripting(IAdaptEvents_SuspendScriptingEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_SuspendScriptingDelegate != null && ((Delegate)aEventSinkHelper.m_SuspendScriptingDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            // Once the wrapper's count reaches zero, calls through it throw
                            // InvalidComObjectException, which is why the field is nulled right
                            // after.
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a Click handler on its own helper. Example: two different Click handlers
        /// added in turn leave two Click helpers at the end of the list, each with its own cookie.
        /// </summary>
        public void add_Click(IAdaptEvents_ClickEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Only this field is set, so remove_Click can find the helper while
                // remove_DblClick and the rest skip it.
                adaptEventsSinkHelper.m_ClickDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a Click handler. Equal delegates added to both Click and DblClick live in
        /// separate helpers, and this method looks only at the Click field, so it ends only the
        /// Click subscription.
        /// </summary>
        public void remove_Click(IAdaptEvents_ClickEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ClickDelegate != null && ((Delegate)aEventSinkHelper.m_ClickDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // Skipped while other helpers remain, so the shared connection point
                        // outlives each individual subscription.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a DblClick handler through the shared add pattern: lock, lazy Init, Advise a new
        /// helper, record cookie and handler, then append.
        /// </summary>
        public void add_DblClick(IAdaptEvents_DblClickEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // This branch is taken again after a remove emptied the provider, so a released
                // connection point is never reused.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_DblClickDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a DblClick handler. When no helper holds an equal DblClick delegate, the
        /// loop finishes without changes.
        /// </summary>
        public void remove_DblClick(IAdaptEvents_DblClickEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_DblClickDelegate != null && ((Delegate)aEventSinkHelper.m_DblClickDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            // Resetting to null rather than to an empty list is what makes later
                            // removes return immediately at the null test.
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a KeyDown handler. Between Advise and the delegate assignment the lock is
        /// held, so no remove can run against the partly filled helper, which is not yet in the
        /// list anyway.
        /// </summary>
        public void add_KeyDown(IAdaptEvents_KeyDownEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // The KeyDown field is the one remove_KeyDown compares.
                adaptEventsSinkHelper.m_KeyDownDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a KeyDown subscription. Example with [KeyDown h1, KeyDown h2] and param0 equal
        /// to h2: index 0 fails Equals, and index 1 matches and is removed. With count 2 the
        /// connection point is kept for h1.
        /// </summary>
        public void remove_KeyDown(IAdaptEvents_KeyDownEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_KeyDownDelegate != null && ((Delegate)aEventSinkHelper.m_KeyDownDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Ends the registration of the matched helper only; every other helper
                        // keeps its own cookie and registration.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a KeyUp handler. It creates the shared connection point on first use and appends a
        /// newly advised helper.
        /// </summary>
        public void add_KeyUp(IAdaptEvents_KeyUpEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // Throws on a failing HRESULT; the finally block still unlocks, and the list is
                // not touched.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_KeyUpDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a KeyUp handler. Only helpers whose KeyUp field is set can match, and all
        /// others fail the null test.
        /// </summary>
        public void remove_KeyUp(IAdaptEvents_KeyUpEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_KeyUpDelegate != null && ((Delegate)aEventSinkHelper.m_KeyUpDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            // After this the provider holds no helper and no connection point
                            // until the next add of any event.
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a MouseDown handler. The whole sequence runs inside one lock acquisition, and
        /// a helper is appended only after it has its cookie, so every listed helper has one.
        /// </summary>
        public void add_MouseDown(IAdaptEvents_MouseDownEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Recorded on the helper that is about to be appended; from then on the list keeps
                // it alive.
                adaptEventsSinkHelper.m_MouseDownDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes the first MouseDown helper whose handler equals param0 and unadvises it with its
        /// cookie.
        /// </summary>
        public void remove_MouseDown(IAdaptEvents_MouseDownEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_MouseDownDelegate != null && ((Delegate)aEventSinkHelper.m_MouseDownDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            // Both fields go to null together, giving the state that Init expects
                            // to replace.
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a MouseMove handler. Each handler added is a separate sink on the connection point,
        /// so many handlers for one event mean many registrations.
        /// </summary>
        public void add_MouseMove(IAdaptEvents_MouseMoveEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Setting the MouseMove field ties this helper to remove_MouseMove, just as the
                // cookie above ties it to the connection point.
                adaptEventsSinkHelper.m_MouseMoveDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a MouseMove handler. The scan and the teardown decision both use the one
        /// count read at the start, which is the total before this call removed anything.
        /// </summary>
        public void remove_MouseMove(IAdaptEvents_MouseMoveEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_MouseMoveDelegate != null && ((Delegate)aEventSinkHelper.m_MouseMoveDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Unadvise takes only the cookie; the helper object itself is not passed
                        // back to the connection point.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a MouseUp handler. It advises a dedicated helper and appends it to the list
        /// shared by every event.
        /// </summary>
        public void add_MouseUp(IAdaptEvents_MouseUpEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // Taken only when no connection point is held; otherwise the existing one is
                // reused.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_MouseUpDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a MouseUp subscription. With an empty but non-null list, as left by an Advise
        /// that threw right after Init, the loop body never runs and the method returns without
        /// changes.
        /// </summary>
        public void remove_MouseUp(IAdaptEvents_MouseUpEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_MouseUpDelegate != null && ((Delegate)aEventSinkHelper.m_MouseUpDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // count here is at least 1 because a match was found, and a value of 1
                        // means this was the only helper.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a ReadyStateChange handler. Several threads can subscribe at once; the instance
        /// lock puts them in order and each gets its own helper.
        /// </summary>
        public void add_ReadyStateChange(IAdaptEvents_ReadyStateChangeEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Stores the handler where remove_ReadyStateChange will look for it.
                adaptEventsSinkHelper.m_ReadyStateChangeDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a ReadyStateChange handler. It removes the earliest-added equal
        /// subscription and releases the connection point when none of any kind remain.
        /// </summary>
        public void remove_ReadyStateChange(IAdaptEvents_ReadyStateChangeEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ReadyStateChangeDelegate != null && ((Delegate)aEventSinkHelper.m_ReadyStateChangeDelegate).Equals((object)param0))
                    {
                        // Removed by the index found during this scan. No other thread can change
                        // the list meanwhile because the lock is held.
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a CancelEdit handler. A successful call leaves exactly one more helper in the
        /// list and one more registration on the connection point.
        /// </summary>
        public void add_CancelEdit(IAdaptEvents_CancelEditEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Only this field is filled in, which keeps the helper out of reach of every other
                // remove accessor.
                adaptEventsSinkHelper.m_CancelEditDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a CancelEdit handler. A delegate to the same method on a different target object
        /// is not equal, so it does not match.
        /// </summary>
        public void remove_CancelEdit(IAdaptEvents_CancelEditEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_CancelEditDelegate != null && ((Delegate)aEventSinkHelper.m_CancelEditDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Called with the lock held, as Advise is in the add accessors.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a StartEdit handler. The helper is created before Advise because the connection
        /// point needs the sink object itself.
        /// </summary>
        public void add_StartEdit(IAdaptEvents_StartEditEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // On success the helper is registered but not yet listed. The lines below complete
                // the record before the lock is released.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_StartEditDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a StartEdit handler. It scans for an equal stored delegate and undoes that
        /// helper's registration.
        /// </summary>
        public void remove_StartEdit(IAdaptEvents_StartEditEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_StartEditDelegate != null && ((Delegate)aEventSinkHelper.m_StartEditDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // Example: count 1 and a match leave an empty list, so the connection
                        // point is released and the next add_StartEdit runs Init again.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes an EndEdit handler with its own sink and cookie, sharing the connection point
        /// with all other subscriptions.
        /// </summary>
        public void add_EndEdit(IAdaptEvents_EndEditEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // Init also replaces the list, which is fine here because it only runs when the
                // list is null.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_EndEditDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes one EndEdit subscription. Ties are broken by list position, so the lowest index
        /// with an equal handler is removed.
        /// </summary>
        public void remove_EndEdit(IAdaptEvents_EndEditEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_EndEditDelegate != null && ((Delegate)aEventSinkHelper.m_EndEditDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // If this throws, the finally block releases the lock. Because the release
                        // below is skipped, the connection point is still held even when the list
                        // is now empty.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a SelectionChange handler. The provider keeps no per-event collection;
        /// subscriptions of all events sit in one list, told apart only by which delegate field is
        /// set.
        /// </summary>
        public void add_SelectionChange(IAdaptEvents_SelectionChangeEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // This field is what marks the helper as a SelectionChange subscription.
                adaptEventsSinkHelper.m_SelectionChangeDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a SelectionChange handler. Example with list [SelectionChange h] and param0
        /// not equal to h: the single helper fails Equals, the loop ends, and the subscription
        /// stays.
        /// </summary>
        public void remove_SelectionChange(IAdaptEvents_SelectionChangeEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_SelectionChangeDelegate != null && ((Delegate)aEventSinkHelper.m_SelectionChangeDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            // Dropping the list also drops the last reference the provider held to
                            // its helpers.
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a StartRecalc handler. It runs Init first when no connection point is held,
        /// then advises and stores a fresh helper.
        /// </summary>
        public void add_StartRecalc(IAdaptEvents_StartRecalcEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Assigned after the cookie, so both are on the helper before it becomes visible
                // in the list.
                adaptEventsSinkHelper.m_StartRecalcDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a StartRecalc subscription. The null check, scan and teardown run as one locked
        /// step, so an add cannot slip in between the removal and the release.
        /// </summary>
        public void remove_StartRecalc(IAdaptEvents_StartRecalcEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_StartRecalcDelegate != null && ((Delegate)aEventSinkHelper.m_StartRecalcDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Paired with one earlier Advise. Each cookie is unadvised at most once
                        // because its helper leaves the list first.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds an EndRecalc handler. Repeated adds of equal handlers are allowed and produce
        /// separate helpers.
        /// </summary>
        public void add_EndRecalc(IAdaptEvents_EndRecalcEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // A newly created helper is passed each time, never one already in the list.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_EndRecalcDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes an EndRecalc handler. If equal handlers were added twice, two calls are
        /// needed before no EndRecalc helper for it remains.
        /// </summary>
        public void remove_EndRecalc(IAdaptEvents_EndRecalcEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_EndRecalcDelegate != null && ((Delegate)aEventSinkHelper.m_EndRecalcDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // Taken when the pre-removal count was 1, meaning the removed helper was
                        // the provider's only subscription.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a Delete handler. The first subscription of any event pays for the connection
        /// point lookup, and later ones only advise.
        /// </summary>
        public void add_Delete(IAdaptEvents_DeleteEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // remove_Delete compares its argument with this field.
                adaptEventsSinkHelper.m_DeleteDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a Delete subscription. It finds the first helper with an equal Delete handler,
        /// removes and unadvises it, and releases the connection point if the list emptied.
        /// </summary>
        public void remove_Delete(IAdaptEvents_DeleteEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_DeleteDelegate != null && ((Delegate)aEventSinkHelper.m_DeleteDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            // The release comes after Unadvise, so the helper's registration has
                            // ended before the wrapper is let go.
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a PreCellChangeFromEdit handler through the same locked sequence as every other add
        /// accessor.
        /// </summary>
        public void add_PreCellChangeFromEdit(IAdaptEvents_PreCellChangeFromEditEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                // Registers the new helper as a sink. The returned cookie identifies this
                // registration for a later Unadvise.
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_PreCellChangeFromEditDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a PreCellChangeFromEdit handler. Helpers for PostCellChangeFromEdit carry a
        /// different field and are never matched here, even with an equal handler.
        /// </summary>
        public void remove_PreCellChangeFromEdit(
          IAdaptEvents_PreCellChangeFromEditEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_PreCellChangeFromEditDelegate != null && ((Delegate)aEventSinkHelper.m_PreCellChangeFromEditDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // Decides between ending one subscription and tearing down the shared
                        // connection point.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a PostCellChangeFromEdit handler. The helper it creates is found again only
        /// by remove_PostCellChangeFromEdit.
        /// </summary>
        public void add_PostCellChangeFromEdit(IAdaptEvents_PostCellChangeFromEditEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Completes the helper before it is appended below.
                adaptEventsSinkHelper.m_PostCellChangeFromEditDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a PostCellChangeFromEdit subscription. Every other helper stays advised unless
        /// this was the last one.
        /// </summary>
        public void remove_PostCellChangeFromEdit(
          IAdaptEvents_PostCellChangeFromEditEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_PostCellChangeFromEditDelegate != null && ((Delegate)aEventSinkHelper.m_PostCellChangeFromEditDelegate).Equals((object)param0))
                    {
                        // The helper is out of the list from here on, so a repeated call with the
                        // same handler finds the next equal one, if any.
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a WorksheetActivated handler. Subscribing here and to WorksheetDeactivated with the
        /// same handler creates two helpers and two registrations.
        /// </summary>
        public void add_WorksheetActivated(IAdaptEvents_WorksheetActivatedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // Init reads the weak reference only at this point, so the source must still be
                // alive when the first handler is added.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_WorksheetActivatedDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a WorksheetActivated handler. Example with [WorksheetActivated h,
        /// WorksheetDeactivated h] and param0 h: index 0 matches, and count 2 keeps the connection
        /// point, so the WorksheetDeactivated helper stays.
        /// </summary>
        public void remove_WorksheetActivated(IAdaptEvents_WorksheetActivatedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_WorksheetActivatedDelegate != null && ((Delegate)aEventSinkHelper.m_WorksheetActivatedDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // Only the removal of the last remaining subscription triggers the
                        // release.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a WorksheetDeactivated handler on a helper of its own, advised on the shared
        /// connection point.
        /// </summary>
        public void add_WorksheetDeactivated(
          IAdaptEvents_WorksheetDeactivatedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Only the WorksheetDeactivated field is set, so remove_WorksheetActivated never
                // picks up this helper.
                adaptEventsSinkHelper.m_WorksheetDeactivatedDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a WorksheetDeactivated subscription, ignoring all other event fields during the
        /// scan.
        /// </summary>
        public void remove_WorksheetDeactivated(
          IAdaptEvents_WorksheetDeactivatedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_WorksheetDeactivatedDelegate != null && ((Delegate)aEventSinkHelper.m_WorksheetDeactivatedDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            // Releases the wrapper obtained in Init now that no helper is advised
                            // on it.
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds a StatusChange handler. The helper keeps the handler and the list keeps the helper,
        /// so the handler stays referenced until the matching remove.
        /// </summary>
        public void add_StatusChange(IAdaptEvents_StatusChangeEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // This delegate identifies the subscription to the remove accessor, just as the
                // cookie identifies it to the connection point.
                adaptEventsSinkHelper.m_StatusChangeDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes a StatusChange handler. The method never adds or reorders helpers and
        /// removes at most one.
        /// </summary>
        public void remove_StatusChange(IAdaptEvents_StatusChangeEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_StatusChangeDelegate != null && ((Delegate)aEventSinkHelper.m_StatusChangeDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // A failure here propagates to the caller after the lock is released.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes an ObjectDelete handler. ObjectCreate, ObjectCopy and the other object events
        /// each have their own accessors and fields, but they share this connection point.
        /// </summary>
        public void add_ObjectDelete(IAdaptEvents_ObjectDeleteEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Sets the field that remove_ObjectDelete tests.
                adaptEventsSinkHelper.m_ObjectDeleteDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes one ObjectDelete subscription. Example with list [ObjectCreate h, ObjectDelete
        /// h]: index 0's ObjectDelete field is null and index 1 matches. With count 2, the
        /// ObjectCreate helper keeps the connection point in use.
        /// </summary>
        public void remove_ObjectDelete(IAdaptEvents_ObjectDeleteEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ObjectDeleteDelegate != null && ((Delegate)aEventSinkHelper.m_ObjectDeleteDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Ends the sink registration made in add_ObjectDelete for this helper.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds an ObjectCreate handler by creating, advising and listing a new helper under the
        /// instance lock.
        /// </summary>
        public void add_ObjectCreate(IAdaptEvents_ObjectCreateEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                // The same lazy step as in every add, so an emptied provider is rebuilt here.
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                adaptEventsSinkHelper.m_ObjectCreateDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes an ObjectCreate handler. If param0 was never added, the call changes
        /// nothing.
        /// </summary>
        public void remove_ObjectCreate(IAdaptEvents_ObjectCreateEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ObjectCreateDelegate != null && ((Delegate)aEventSinkHelper.m_ObjectCreateDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        // A pre-removal size of 1 leaves an empty list and triggers the full
                        // release; larger sizes keep the shared state.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes an ObjectEvent handler. The helper is advised before the handler is stored,
        /// and the handler is stored before the helper is listed.
        /// </summary>
        public void add_ObjectEvent(IAdaptEvents_ObjectEventEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // remove_ObjectEvent matches against this field using Delegate.Equals.
                adaptEventsSinkHelper.m_ObjectEventDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes an ObjectEvent subscription. The shared connection point is released only when
        /// this was the last helper held.
        /// </summary>
        public void remove_ObjectEvent(IAdaptEvents_ObjectEventEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ObjectEventDelegate != null && ((Delegate)aEventSinkHelper.m_ObjectEventDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Uses the cookie from this helper's own Advise call.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds an ObjectCopy handler. When a connection point already exists, the call is just one
        /// Advise plus bookkeeping.
        /// </summary>
        public void add_ObjectCopy(IAdaptEvents_ObjectCopyEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Ties the helper to ObjectCopy; all its other delegate fields stay null.
                adaptEventsSinkHelper.m_ObjectCopyDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes an ObjectCopy handler. Removing the same handler again after it is gone
        /// returns without change, since no helper matches any more.
        /// </summary>
        public void remove_ObjectCopy(IAdaptEvents_ObjectCopyEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ObjectCopyDelegate != null && ((Delegate)aEventSinkHelper.m_ObjectCopyDelegate).Equals((object)param0))
                    {
                        // Removal comes first, so the list no longer offers this helper to any
                        // later scan.
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes an ObjectLoad handler on a fresh sink helper. If the source behind the weak
        /// reference has been collected and no connection point is held yet, Init throws and
        /// nothing is subscribed.
        /// </summary>
        public void add_ObjectLoad(IAdaptEvents_ObjectLoadEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // The stored handler is the key remove_ObjectLoad searches for.
                adaptEventsSinkHelper.m_ObjectLoadDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes one ObjectLoad subscription, scanning from the oldest helper.
        /// </summary>
        public void remove_ObjectLoad(IAdaptEvents_ObjectLoadEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ObjectLoadDelegate != null && ((Delegate)aEventSinkHelper.m_ObjectLoadDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            // Resets the list so the remove accessors return early until the next
                            // add.
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds an ObjectPropertyChanged handler. The connection point already held is reused
        /// unless an earlier remove released it.
        /// </summary>
        public void add_ObjectPropertyChanged(IAdaptEvents_ObjectPropertyChangedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Set once; the provider never changes a helper's handler after the helper is
                // listed.
                adaptEventsSinkHelper.m_ObjectPropertyChangedDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes an ObjectPropertyChanged handler. Example with count 4 and a match at index
        /// 0: RemoveAt(0) and Unadvise run, count 4 is above 1, and the loop ends with three
        /// helpers remaining.
        /// </summary>
        public void remove_ObjectPropertyChanged(IAdaptEvents_ObjectPropertyChangedEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_ObjectPropertyChangedDelegate != null && ((Delegate)aEventSinkHelper.m_ObjectPropertyChangedDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Ends the matching sink's registration on the shared connection point.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Subscribes a StartPreview handler by advising a dedicated sink and appending it to the
        /// shared list.
        /// </summary>
        public void add_StartPreview(IAdaptEvents_StartPreviewEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // remove_StartPreview finds the subscription through this field.
                adaptEventsSinkHelper.m_StartPreviewDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Removes a StartPreview subscription. On both the matching and the no-match paths, the
        /// finally block releases the lock.
        /// </summary>
        public void remove_StartPreview(IAdaptEvents_StartPreviewEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_StartPreviewDelegate != null && ((Delegate)aEventSinkHelper.m_StartPreviewDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Uses the cookie from this helper's Advise in add_StartPreview.
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Adds an EndPreview handler using the same lock, lazy Init, Advise, record and append
        /// sequence as the other add accessors.
        /// </summary>
        public void add_EndPreview(IAdaptEvents_EndPreviewEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_ConnectionPoint == null)
                    Init();
                IAdaptEvents_SinkHelper adaptEventsSinkHelper = new IAdaptEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise((object)adaptEventsSinkHelper, out pdwCookie);
                adaptEventsSinkHelper.m_dwCookie = pdwCookie;
                // Stored so remove_EndPreview can match it later.
                adaptEventsSinkHelper.m_EndPreviewDelegate = param0;
                m_aEventSinkHelpers.Add((object)adaptEventsSinkHelper);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Unsubscribes an EndPreview handler. When the pre-removal count is 1, the connection
        /// point is released and both fields are reset.
        /// </summary>
        public void remove_EndPreview(IAdaptEvents_EndPreviewEventHandler param0)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter((object)this, ref lockTaken);
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; ++index)
                {
                    IAdaptEvents_SinkHelper aEventSinkHelper = (IAdaptEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (aEventSinkHelper.m_EndPreviewDelegate != null && ((Delegate)aEventSinkHelper.m_EndPreviewDelegate).Equals((object)param0))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            // The release happens under the lock, so an add on another thread
                            // waits, then finds m_ConnectionPoint null and runs Init.
                            Marshal.ReleaseComObject((object)m_ConnectionPoint);
                            m_ConnectionPoint = (IConnectionPoint)null;
                            m_aEventSinkHelpers = (ArrayList)null;
                            break;
                        }
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit((object)this);
            }
        }

        /// <summary>
        /// Keeps only a weak reference to the event source and does no COM work; the connection
        /// point is looked up lazily on the first add. Construction throws InvalidCastException
        /// when param0 does not implement IConnectionPointContainer. A null param0 passes the cast,
        /// and the first add then fails in Init.
        /// </summary>
        public IAdaptEvents_EventProvider(object param0)
        {
            // With trackResurrection false, the reference stops reporting the target once the
            // target is queued for finalization, not only after it is finalized.
            m_wkConnectionPointContainer = new WeakReference((object)(IConnectionPointContainer)param0, false);
        }

        /// <summary>
        /// Lets callers run the cleanup in Finalize at a chosen time instead of waiting for the
        /// garbage collector.
        /// </summary>
        public void Dispose()
        {
            // Nothing here records that disposal already happened, so a second Dispose call runs
            // Finalize again.
            Finalize();
            // Without this, the collector would still call Finalize later and run the same cleanup
            // a second time on an already disposed provider.
            GC.SuppressFinalize((object)this);
        }
    }
}
