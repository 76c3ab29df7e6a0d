/*
 * Exposes the csclient COM control to .NET. CSCli joins the dispatch interface _DCSCli with the
 * managed events of _DCSCliEvents_Event. The provider turns += and -= on ContinueRequest,
 * ResponseComplete, OpenComplete and TransferComplete into its add_ and remove_ calls.
 */
namespace CscliLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The coclass interface of the csclient control: <c>new CSCli()</c> creates a CSCliClass.
    /// </summary>
    [Guid("57EBFCB1-83F8-11D0-8254-00A02425F5EA")]
    [CoClass(typeof(CSCliClass))]
    [ComImport()]
    public interface CSCli : _DCSCli, _DCSCliEvents_Event {
    }
    
    /// <summary>
    /// The events of the control, raised through _DCSCliEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_DCSCliEvents), typeof(_DCSCliEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DCSCliEvents_Event {
        
        event _DCSCliEvents_ContinueRequestEventHandler ContinueRequest;
        
        event _DCSCliEvents_ResponseCompleteEventHandler ResponseComplete;
        
        event _DCSCliEvents_OpenCompleteEventHandler OpenComplete;
        
        event _DCSCliEvents_TransferCompleteEventHandler TransferComplete;
    }
    
    /// <summary>
    /// The event members of the provider, over its add_/remove_ methods, and its Finalize,
    /// which unadvises every sink still advised.
    /// </summary>
    internal sealed partial class _DCSCliEvents_EventProvider {
        
        /// <summary>
        /// Explicit implementations, so the events are reached only through a _DCSCliEvents_Event
        /// reference, such as CSCli, and not on the provider itself.
        /// </summary>
        event _DCSCliEvents_ContinueRequestEventHandler _DCSCliEvents_Event.ContinueRequest {
            add { add_ContinueRequest(value); }
            remove { remove_ContinueRequest(value); }
        }
        
        event _DCSCliEvents_ResponseCompleteEventHandler _DCSCliEvents_Event.ResponseComplete {
            add { add_ResponseComplete(value); }
            remove { remove_ResponseComplete(value); }
        }
        
        event _DCSCliEvents_OpenCompleteEventHandler _DCSCliEvents_Event.OpenComplete {
            add { add_OpenComplete(value); }
            remove { remove_OpenComplete(value); }
        }
        
        event _DCSCliEvents_TransferCompleteEventHandler _DCSCliEvents_Event.TransferComplete {
            add { add_TransferComplete(value); }
            remove { remove_TransferComplete(value); }
        }
        
        private void Finalize() {
            // Taken on the provider instance, the lock keeps the unadvise loop from running while
            // another thread that locks it changes the sink list.
            lock (this) {
                if ((m_ConnectionPoint != null)) {
                    foreach (_DCSCliEvents_SinkHelper tmpSinkHelper in m_aEventSinkHelpers) {
                        // Each sink keeps the cookie it got when advised; unadvising by it
                        // detaches exactly that sink from the control.
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    // With both fields null, a later Finalize skips the block and does nothing.
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
