/*
 * Lets .NET code attach delegates to six events of a COM object through the COM connection point
 * mechanism. Each add creates a new sink helper and advises it on the connection point. It then
 * stores the returned cookie and the delegate on the helper and keeps the helper in one list
 * shared by all six events. The connection point is looked up lazily from a weakly held container
 * on the first add, or on the first add after a teardown. Each remove unadvises the first sink
 * holding an equal delegate for that event; if that was the only sink of any kind, it releases the
 * connection point and clears both fields. All adds and removes lock on the instance, so the list
 * and the connection point always change together.
 */
namespace EvroLix.InteropSqlGenerator
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    // This class is used to provide the client with the ability to 
    // register and unregister for events from a COM server that 
    // implements IConnectionPointContainer.
    internal sealed partial class _DICubeSQLGeneratorEvents_EventProvider : _DICubeSQLGeneratorEvents_Event, IDisposable
    {
        /// <summary>
        /// Holds every live sink helper, whatever event it serves; null before the first add and
        /// again after the last sink is removed, which is what makes removes a no-op then.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point found by Init; null means Init must run before the next Advise, so adds
        /// test this field and not the list.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Weak so the provider does not keep the COM object alive; its Target becomes null once
        /// that object is collected, and Init depends on it still being reachable.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;

        /// <summary>
        /// Resolves the connection point and starts an empty sink list; called only under the lock
        /// from an add when m_ConnectionPoint is null.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            IConnectionPointContainer tmpConnectionPointContainer = null;

            tmpConnectionPointContainer = (IConnectionPointContainer)m_wkConnectionPointContainer.Target;

            // The 16 bytes form the interface identifier passed by reference to
            // FindConnectionPoint; the server must expose a connection point for exactly this
            // identifier or the lookup fails.
            Guid tmpGUID = new Guid(new byte[] { 0xD6, 0x09, 0x4C, 0x00, 0x6F, 0x3F, 0xA1, 0x4F, 0x82, 0xDA, 0x62, 0xD2, 0x5D, 0xC9, 0x8E, 0x51 });
            // Find the right connection point for the event interface to be reflected.
            tmpConnectionPointContainer.FindConnectionPoint(ref tmpGUID, out tmpConnectionPoint);

            m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;

            // A fresh list on every Init, so sinks from before a teardown never mix with new ones.
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_Executing(_DICubeSQLGeneratorEvents_ExecutingEventHandler param0)
        {
            // Locking the instance keeps a concurrent remove from releasing the connection point
            // between the null check and Advise.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                // A new helper per add, so adding the same delegate twice makes two independent
                // connections, and each remove undoes only one of them.
                _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = new _DICubeSQLGeneratorEvents_SinkHelper();
                int cookie;
                // The server keeps a reference to the helper and returns a cookie that identifies
                // this one connection; Unadvise needs that cookie later.
                m_ConnectionPoint.Advise(aEventSinkHelper, out cookie);
                aEventSinkHelper.m_dwCookie = cookie;
                aEventSinkHelper.m_ExecutingDelegate = param0;

                m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
        }

        /// <summary>
        /// Does nothing when no sinks exist or no sink carries an equal Executing delegate;
        /// otherwise only the first match is removed.
        /// </summary>
        public void remove_Executing(_DICubeSQLGeneratorEvents_ExecutingEventHandler param0)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    bool bOKToUnadvise = false;

                    // Count is read before RemoveAt, so it still includes the sink being removed;
                    // this is what lets count > 1 mean "others remain".
                    int count = m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = (_DICubeSQLGeneratorEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Delegate equality compares target and method, so a new delegate built
                        // from the same instance method finds the stored one; helpers built for
                        // other events have this field null and are skipped.
                        if (aEventSinkHelper.m_ExecutingDelegate != null && aEventSinkHelper.m_ExecutingDelegate.Equals(param0))
                        {
                            // Removing inside the loop is harmless because every path breaks right
                            // after, so the shifted indices are never read.
                            m_aEventSinkHelpers.RemoveAt(index);

                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            // Example: with two Executing sinks and one SettingsChanged sink,
                            // count is 3 and the connection point stays; only when the removed
                            // sink was the sole entry (count 1) does teardown follow.
                            if (count > 1)
                            {
                                break;
                            }

                            bOKToUnadvise = true;
                            break;
                        }
                    }

                    if (bOKToUnadvise)
                    {
                        // Releasing the wrapper and nulling both fields returns the provider to
                        // its initial state, so the next add runs Init again.
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as add_Executing; the helper gets only the SqlStatementChanged delegate, so
        /// removes for other events never match it.
        /// </summary>
        public void add_SqlStatementChanged(_DICubeSQLGeneratorEvents_SqlStatementChangedEventHandler param0)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = new _DICubeSQLGeneratorEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(aEventSinkHelper, out cookie);
                aEventSinkHelper.m_dwCookie = cookie;
                aEventSinkHelper.m_SqlStatementChangedDelegate = param0;

                m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
        }

        /// <summary>
        /// Mirrors remove_Executing but matches on the SqlStatementChanged delegate; teardown still
        /// depends on the total count across all events.
        /// </summary>
        public void remove_SqlStatementChanged(_DICubeSQLGeneratorEvents_SqlStatementChangedEventHandler param0)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    bool bOKToUnadvise = false;

                    int count = m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = (_DICubeSQLGeneratorEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (aEventSinkHelper.m_SqlStatementChangedDelegate != null && aEventSinkHelper.m_SqlStatementChangedDelegate.Equals(param0))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);

                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count > 1)
                            {
                                break;
                            }

                            bOKToUnadvise = true;
                            break;
                        }
                    }

                    if (bOKToUnadvise)
                    {
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a ShowQuestionCancel sink; the shared list and connection point are created by Init
        /// if a previous teardown cleared them.
        /// </summary>
        public void add_ShowQuestionCancel(_DICubeSQLGeneratorEvents_ShowQuestionCancelEventHandler param0)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = new _DICubeSQLGeneratorEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(aEventSinkHelper, out cookie);
                aEventSinkHelper.m_dwCookie = cookie;
                aEventSinkHelper.m_ShowQuestionCancelDelegate = param0;

                m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
        }

        /// <summary>
        /// Unadvises one ShowQuestionCancel sink; a handler that was never added leaves everything
        /// unchanged.
        /// </summary>
        public void remove_ShowQuestionCancel(_DICubeSQLGeneratorEvents_ShowQuestionCancelEventHandler param0)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    bool bOKToUnadvise = false;

                    int count = m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = (_DICubeSQLGeneratorEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (aEventSinkHelper.m_ShowQuestionCancelDelegate != null && aEventSinkHelper.m_ShowQuestionCancelDelegate.Equals(param0))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);

                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count > 1)
                            {
                                break;
                            }

                            bOKToUnadvise = true;
                            break;
                        }
                    }

                    if (bOKToUnadvise)
                    {
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a SettingsChanged sink following the same Advise, then cookie, then delegate, then
        /// list order as the other adds.
        /// </summary>
        public void add_SettingsChanged(_DICubeSQLGeneratorEvents_SettingsChangedEventHandler param0)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = new _DICubeSQLGeneratorEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(aEventSinkHelper, out cookie);
                aEventSinkHelper.m_dwCookie = cookie;
                aEventSinkHelper.m_SettingsChangedDelegate = param0;

                m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
        }

        /// <summary>
        /// Removes one SettingsChanged sink by delegate equality; when it is the last sink overall,
        /// the connection point is released here.
        /// </summary>
        public void remove_SettingsChanged(_DICubeSQLGeneratorEvents_SettingsChangedEventHandler param0)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    bool bOKToUnadvise = false;

                    int count = m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = (_DICubeSQLGeneratorEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (aEventSinkHelper.m_SettingsChangedDelegate != null && aEventSinkHelper.m_SettingsChangedDelegate.Equals(param0))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);

                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count > 1)
                            {
                                break;
                            }

                            bOKToUnadvise = true;
                            break;
                        }
                    }

                    if (bOKToUnadvise)
                    {
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a SqlStatementFocused sink under the same lock as the other events.
        /// </summary>
        public void add_SqlStatementFocused(_DICubeSQLGeneratorEvents_SqlStatementFocusedEventHandler param0)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = new _DICubeSQLGeneratorEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(aEventSinkHelper, out cookie);
                aEventSinkHelper.m_dwCookie = cookie;
                aEventSinkHelper.m_SqlStatementFocusedDelegate = param0;

                m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
        }

        /// <summary>
        /// Removes the first SqlStatementFocused sink whose delegate equals param0, with the shared
        /// teardown rule.
        /// </summary>
        public void remove_SqlStatementFocused(_DICubeSQLGeneratorEvents_SqlStatementFocusedEventHandler param0)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    bool bOKToUnadvise = false;

                    int count = m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = (_DICubeSQLGeneratorEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (aEventSinkHelper.m_SqlStatementFocusedDelegate != null && aEventSinkHelper.m_SqlStatementFocusedDelegate.Equals(param0))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);

                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count > 1)
                            {
                                break;
                            }

                            bOKToUnadvise = true;
                            break;
                        }
                    }

                    if (bOKToUnadvise)
                    {
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a BiggerOption sink; only its delegate field is set on the helper.
        /// </summary>
        public void add_BiggerOption(_DICubeSQLGeneratorEvents_BiggerOptionEventHandler param0)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = new _DICubeSQLGeneratorEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(aEventSinkHelper, out cookie);
                aEventSinkHelper.m_dwCookie = cookie;
                aEventSinkHelper.m_BiggerOptionDelegate = param0;

                m_aEventSinkHelpers.Add(aEventSinkHelper);
            }
        }

        /// <summary>
        /// Removes one BiggerOption sink; like the others, only one connection is undone per call.
        /// </summary>
        public void remove_BiggerOption(_DICubeSQLGeneratorEvents_BiggerOptionEventHandler param0)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    bool bOKToUnadvise = false;

                    int count = m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        _DICubeSQLGeneratorEvents_SinkHelper aEventSinkHelper = (_DICubeSQLGeneratorEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (aEventSinkHelper.m_BiggerOptionDelegate != null && aEventSinkHelper.m_BiggerOptionDelegate.Equals(param0))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);

                            m_ConnectionPoint.Unadvise(aEventSinkHelper.m_dwCookie);
                            if (count > 1)
                            {
                                break;
                            }

                            bOKToUnadvise = true;
                            break;
                        }
                    }

                    if (bOKToUnadvise)
                    {
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws if rcw does not implement IConnectionPointContainer; no COM call happens
        /// until the first add.
        /// </summary>
        public _DICubeSQLGeneratorEvents_EventProvider(Object rcw)
        {
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)rcw, false);
        }

        public void Dispose()
        {
            // Runs the class's Finalize directly, then suppresses finalization so the garbage
            // collector does not run it a second time.
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
