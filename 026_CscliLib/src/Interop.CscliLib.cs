/*
 * Lets .NET code drive a COM control through IDispatch and receive its four events. CSCliClass is
 * an imported coclass: each property and method is dispatched by the DispId it declares, and
 * _DCSCli repeats those numbers. For events, the provider wraps the object's
 * IConnectionPointContainer and looks up the connection point only when the first handler is
 * added. Each added handler gets its own sink helper, advised to the connection point and kept in
 * a list with its cookie. When the control raises an event it calls the helper, which forwards
 * Status and Ident to the stored delegate. Removing the last helper releases the connection point,
 * so a later add looks it up again.
 */
namespace CscliLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;
    
    
    /// <summary>
    /// Implements the _DCSCliEvents dispatch interface as the object handed to Advise; the add
    /// methods create one instance per handler and set only one of its four delegate fields, so the
    /// other three event methods do nothing for that instance.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DCSCliEvents_SinkHelper : _DCSCliEvents {
        
        /// <summary>
        /// Public so the event provider can fill it in after Advise has returned; null until then.
        /// </summary>
        public _DCSCliEvents_ContinueRequestEventHandler m_ContinueRequestDelegate;
        
        public _DCSCliEvents_ResponseCompleteEventHandler m_ResponseCompleteDelegate;
        
        public _DCSCliEvents_OpenCompleteEventHandler m_OpenCompleteDelegate;
        
        public _DCSCliEvents_TransferCompleteEventHandler m_TransferCompleteDelegate;
        
        // Work variable used to hold the cookie while calling Advise/Unadvise.
        public int m_dwCookie;
        
        /// <summary>
        /// Forwards Status and Ident unchanged; the null check makes a helper advised for a
        /// different event ignore this call.
        /// </summary>
        public void ContinueRequest(short Status, int Ident) {
            if ((this.m_ContinueRequestDelegate != null)) {
                this.m_ContinueRequestDelegate(Status, Ident);
            }
        }
        
        /// <summary>
        /// Same forwarding as ContinueRequest, for the ResponseComplete slot.
        /// </summary>
        public void ResponseComplete(short Status, int Ident) {
            if ((this.m_ResponseCompleteDelegate != null)) {
                this.m_ResponseCompleteDelegate(Status, Ident);
            }
        }
        
        /// <summary>
        /// Same forwarding, for the OpenComplete slot.
        /// </summary>
        public void OpenComplete(short Status, int Ident) {
            if ((this.m_OpenCompleteDelegate != null)) {
                this.m_OpenCompleteDelegate(Status, Ident);
            }
        }
        
        /// <summary>
        /// Same forwarding, for the TransferComplete slot.
        /// </summary>
        public void TransferComplete(short Status, int Ident) {
            if ((this.m_TransferCompleteDelegate != null)) {
                this.m_TransferCompleteDelegate(Status, Ident);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly creates helpers; a new helper has cookie 0 and
        /// no delegates, so any event reaching it before a delegate is set is dropped.
        /// </summary>
        internal _DCSCliEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_ContinueRequestDelegate = null;
            this.m_ResponseCompleteDelegate = null;
            this.m_OpenCompleteDelegate = null;
            this.m_TransferCompleteDelegate = null;
        }
    }
    
    /// <summary>
    /// Managed-only handler type, kept hidden from COM; all four delegates share the (short Status,
    /// int Ident) shape of the source interface methods, so the helper can pass arguments straight
    /// through.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DCSCliEvents_ContinueRequestEventHandler(short Status, int Ident);
    [ComVisible(false)]
    public delegate void _DCSCliEvents_ResponseCompleteEventHandler(short Status, int Ident);
    [ComVisible(false)]
    public delegate void _DCSCliEvents_OpenCompleteEventHandler(short Status, int Ident);
    [ComVisible(false)]
    public delegate void _DCSCliEvents_TransferCompleteEventHandler(short Status, int Ident);
    
    internal sealed partial class _DCSCliEvents_EventProvider : _DCSCliEvents_Event, IDisposable {
        
        // Connection point container object for IID_IDCSCliEvents.
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        // List of event sink helpers (one per event sink).
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        // Connection point for IID_IDCSCliEvents.
        private IConnectionPoint m_ConnectionPoint;
        
        // Finds the connection point for the event interface.
        private void Init() {
            // Runs when m_ConnectionPoint is null, which is before the first add and again after
            // the last handler has been removed.
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = new System.Guid(new byte[] { 178, 252, 235, 87, 248, 131, 208, 17, 130, 84, 0, 160, 36, 37, 245, 234 });
            // Asks the container given to the constructor for the connection point matching this
            // IID; the out value is copied into the field on the next line.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            // A fresh empty list replaces any earlier one, so helpers from a previous round are
            // not kept.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        // Adds a handler to the ContinueRequest event.
        
        public void add_ContinueRequest(_DCSCliEvents_ContinueRequestEventHandler handler) {
            // Locks on the provider so that adds and removes, which change the list and the
            // connection point together, cannot interleave.
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _DCSCliEvents_SinkHelper tmpSinkHelper = new _DCSCliEvents_SinkHelper();
                int tmpCookie = 0;
                // Advise is called before the helper is stored, so if it throws, the list stays
                // unchanged and no cookie is recorded.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ContinueRequestDelegate = handler;
                // Adding the same handler twice creates two helpers with two cookies; each call to
                // remove takes away one of them.
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        // Removes a handler from the ContinueRequest event.

        public void remove_ContinueRequest(_DCSCliEvents_ContinueRequestEventHandler handler) {
            lock (this) {
                // Null before any add and after the last removal; a remove in that state does
                // nothing.
                if ((m_aEventSinkHelpers != null)) {
                    int tmpIndex = 0;
                    // The count is captured once; that holds up because the loop breaks right
                    // after RemoveAt, so it never reads past the shortened list.
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (
                    ; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DCSCliEvents_SinkHelper tmpSinkHelper = ((_DCSCliEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        // Helpers advised for the other three events have null here and are
                        // skipped.
                        if ((tmpSinkHelper.m_ContinueRequestDelegate != null)) {
                            // Delegate Equals compares target and method, so an equivalent new
                            // delegate instance still matches the one that was added.
                            if (tmpSinkHelper.m_ContinueRequestDelegate.Equals(handler)) {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                // Unadvise uses the cookie saved at add time, which ends delivery
                                // to this helper only.
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // If m_aEventSinkHelpers.Count == 1 then it will be equal to 0 
                                // after the call to the RemoveAt above.
                                if ((tmpCount <= 1)) {
                                    // Example: one helper, tmpCount 1, so the connection point is
                                    // released and both fields are nulled, and the next add calls
                                    // Init; with two helpers, tmpCount is 2 and the connection
                                    // stays.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Stops at the first match, so only one helper goes per call.
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        // Adds a handler to the ResponseComplete event.
        
        public void add_ResponseComplete(_DCSCliEvents_ResponseCompleteEventHandler handler) {
            // Same steps as add_ContinueRequest, but stores the handler in the ResponseComplete
            // slot.
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _DCSCliEvents_SinkHelper tmpSinkHelper = new _DCSCliEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ResponseCompleteDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        // Removes a handler from the ResponseComplete event.

        public void remove_ResponseComplete(_DCSCliEvents_ResponseCompleteEventHandler handler) {
            // Same search and teardown as remove_ContinueRequest, matching on the ResponseComplete
            // slot.
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int tmpIndex = 0;
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (
                    ; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DCSCliEvents_SinkHelper tmpSinkHelper = ((_DCSCliEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_ResponseCompleteDelegate != null)) {
                            if (tmpSinkHelper.m_ResponseCompleteDelegate.Equals(handler)) {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // If m_aEventSinkHelpers.Count == 1 then it will be equal to 0 
                                // after the call to the RemoveAt above.
                                if ((tmpCount <= 1)) {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        // Adds a handler to the OpenComplete event.
        
        public void add_OpenComplete(_DCSCliEvents_OpenCompleteEventHandler handler) {
            // Same steps as add_ContinueRequest, storing the handler in the OpenComplete slot.
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _DCSCliEvents_SinkHelper tmpSinkHelper = new _DCSCliEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_OpenCompleteDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        // Removes a handler from the OpenComplete event.

        public void remove_OpenComplete(_DCSCliEvents_OpenCompleteEventHandler handler) {
            // Same search and teardown as remove_ContinueRequest, matching on the OpenComplete
            // slot.
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int tmpIndex = 0;
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (
                    ; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DCSCliEvents_SinkHelper tmpSinkHelper = ((_DCSCliEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_OpenCompleteDelegate != null)) {
                            if (tmpSinkHelper.m_OpenCompleteDelegate.Equals(handler)) {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // If m_aEventSinkHelpers.Count == 1 then it will be equal to 0 
                                // after the call to the RemoveAt above.
                                if ((tmpCount <= 1)) {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        // Adds a handler to the TransferComplete event.
        
        public void add_TransferComplete(_DCSCliEvents_TransferCompleteEventHandler handler) {
            // Same steps as add_ContinueRequest, storing the handler in the TransferComplete slot.
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _DCSCliEvents_SinkHelper tmpSinkHelper = new _DCSCliEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_TransferCompleteDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        // Removes a handler from the TransferComplete event.

        public void remove_TransferComplete(_DCSCliEvents_TransferCompleteEventHandler handler) {
            // Same search and teardown as remove_ContinueRequest, matching on the TransferComplete
            // slot.
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int tmpIndex = 0;
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (
                    ; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _DCSCliEvents_SinkHelper tmpSinkHelper = ((_DCSCliEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_TransferCompleteDelegate != null)) {
                            if (tmpSinkHelper.m_TransferCompleteDelegate.Equals(handler)) {
                                m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // If m_aEventSinkHelpers.Count == 1 then it will be equal to 0 
                                // after the call to the RemoveAt above.
                                if ((tmpCount <= 1)) {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The cast queries the object for IConnectionPointContainer and throws
        /// InvalidCastException if it lacks it; no connection point is looked up until the first
        /// add.
        /// </summary>
        public _DCSCliEvents_EventProvider(object container) {
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs the finalizer logic directly and then tells the GC not to run it a second time for
        /// this object.
        /// </summary>
        public void Dispose() {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// ComImport with this Guid means new CSCliClass() asks COM to create the control by that class
    /// ID; ComSourceInterfaces names _DCSCliEvents as the interface its events arrive through.
    /// </summary>
    [Guid("57EBFCB0-83F8-11D0-8254-00A02425F5EA")]
    [ComSourceInterfaces("CscliLib._DCSCliEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class CSCliClass : _DCSCli, CSCli, _DCSCliEvents_Event {
        
        /// <summary>
        /// The extern events have no body here; the runtime supplies add and remove for the
        /// imported class.
        /// </summary>
        public virtual extern event _DCSCliEvents_ContinueRequestEventHandler ContinueRequest;
        
        public virtual extern event _DCSCliEvents_ResponseCompleteEventHandler ResponseComplete;
        
        public virtual extern event _DCSCliEvents_OpenCompleteEventHandler OpenComplete;
        
        public virtual extern event _DCSCliEvents_TransferCompleteEventHandler TransferComplete;
        
        // The control's properties; their DispIds are assigned here in this order (no type library is at hand).
        [DispId(1)]
        public virtual extern short SubSystem { [DispId(1)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(1)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        /// <summary>
        /// Each accessor carries the same DispId as its property, since a late-bound get or set is
        /// sent under that single number.
        /// </summary>
        [DispId(2)]
        public virtual extern string ServerName { [DispId(2)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(2)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(3)]
        public virtual extern string PipePort { [DispId(3)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(3)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(4)]
        public virtual extern string Engine { [DispId(4)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(4)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(5)]
        public virtual extern short LogLevel { [DispId(5)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(5)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(6)]
        public virtual extern bool Synchronous { [DispId(6)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(6)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(7)]
        public virtual extern string RequestBuffer { [DispId(7)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(7)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(8)]
        public virtual extern bool RequestIsComplete { [DispId(8)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(8)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(9)]
        public virtual extern string ResponseBuffer { [DispId(9)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(9)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        

        /// <summary>
        /// The methods' DispIds skip some numbers (10–17, 25); calls go by these numbers, so they
        /// must stay equal to the control's own and to _DCSCli.
        /// </summary>
        [DispId(18)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Abort();
        
        [DispId(19)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Close();
        
        /// <summary>
        /// PreserveSig keeps the declared short return as the value the control gives back, rather
        /// than reshaping the signature around an HRESULT.
        /// </summary>
        [DispId(20)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short Open();
        
        [DispId(21)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short Request();
        
        [DispId(22)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short ContinueResponse();
        
        [DispId(23)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short FtGet();
        
        [DispId(24)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short FtPut();
        
        [DispId(26)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetAuthInfo();
        
        [DispId(27)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetApplicInfo();
        
        /// <summary>
        /// -552 is the standard OLE dispatch ID for a control's About box.
        /// </summary>
        [DispId(-552)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
    }
    
    /// <summary>
    /// Dispatch-only interface: every member is invoked late-bound by its DispId, so the numbers
    /// here must match those on CSCliClass.
    /// </summary>
    [Guid("57EBFCB1-83F8-11D0-8254-00A02425F5EA")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface _DCSCli {
        
        [DispId(1)]
        short SubSystem { [DispId(1)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(1)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(2)]
        string ServerName { [DispId(2)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(2)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(3)]
        string PipePort { [DispId(3)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(3)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(4)]
        string Engine { [DispId(4)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(4)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(5)]
        short LogLevel { [DispId(5)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(5)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(6)]
        bool Synchronous { [DispId(6)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(6)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(7)]
        string RequestBuffer { [DispId(7)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(7)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(8)]
        bool RequestIsComplete { [DispId(8)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(8)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        
        [DispId(9)]
        string ResponseBuffer { [DispId(9)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(9)] [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        

        [DispId(18)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Abort();
        
        [DispId(19)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Close();
        
        [DispId(20)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short Open();
        
        [DispId(21)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short Request();
        
        [DispId(22)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short ContinueResponse();
        
        [DispId(23)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short FtGet();
        
        [DispId(24)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        short FtPut();
        
        [DispId(26)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GetAuthInfo();
        
        [DispId(27)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GetApplicInfo();
        
        [DispId(-552)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AboutBox();
    }
    
    /// <summary>
    /// The events interface the sink helper implements; the control calls its members by DispIds 1
    /// to 4, each passing a short Status and an int Ident.
    /// </summary>
    [Guid("57EBFCB2-83F8-11D0-8254-00A02425F5EA")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface _DCSCliEvents {
        
        [DispId(1)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ContinueRequest(short Status, int Ident);
        
        [DispId(2)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ResponseComplete(short Status, int Ident);
        
        [DispId(3)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OpenComplete(short Status, int Ident);
        
        [DispId(4)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TransferComplete(short Status, int Ident);
    }
    
    /// <summary>
    /// Plain int-backed enum; its values form three runs, 0–4, 100–113 and 1000, and casting any
    /// other number to it gives an unnamed value.
    /// </summary>
    public enum constants {
        
        CSerWaiting = 0,
        
        CSerOpened = 1,
        
        CSerComplete = 2,
        
        CSerPartial = 3,
        
        CSerContinue = 4,
        
        /// <summary>
        /// A separate run begins here at 100 and rises by one per member through 113.
        /// </summary>
        CSerHandle = 100,
        
        CSerNotRespond = 101,
        
        CSerEngine = 102,
        
        CSerEngNoDLL = 103,
        
        CSerEngAbort = 104,
        
        CSNumUseXc = 105,
        
        CSCantInitEng = 106,
        
        CSerBadState = 107,
        
        CSerPaused = 108,
        
        CSerRefused = 109,
        
        CSerCanceled = 110,
        
        CSerAuth = 111,
        
        CSerAuthAccessDenied = 112,
        
        CSerSuperAuthNotSup = 113,
        
        /// <summary>
        /// The only member at 1000, standing apart from both runs.
        /// </summary>
        CSerMMTBias = 1000,
    }
}
