/*
 * Declares the managed interface for the client list designer, which joins its method interface
 * with its event interface, and ties those events to an event provider. Through the
 * ComEventInterface attribute, subscribing to an event on the interface reaches
 * _DClientListDesignerEvents_EventProvider, whose explicit event implementations forward to its
 * add_ and remove_ methods. Finalize unadvises every sink the provider has registered and releases
 * the connection point.
 */
namespace EvroLix.InteropClientListDesigner
{
    using System.Runtime.InteropServices;

    // The coclass interface and the event interface that tlbimp writes beside the classes of the client list
    // designer's type library; the control itself is the native client's ActiveX control, which is not here.

    [ComImport, Guid("4860FB71-D5FF-4D9D-AEEC-11ADBB3EEBA4"), CoClass(typeof(ClientListDesignerClass))]
    public interface ClientListDesigner : _DClientListDesigner, _DClientListDesignerEvents_Event
    {
    }

    /// <summary>
    /// ComEventInterface names the COM source interface and the class that implements this event
    /// interface's add and remove methods.
    /// </summary>
    [ComEventInterface(typeof(_DClientListDesignerEvents), typeof(_DClientListDesignerEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _DClientListDesignerEvents_Event
    {
        /// <summary>
        /// Each event has its own delegate type, named after the source interface and the event.
        /// </summary>
        event _DClientListDesignerEvents_ListChangedEventHandler ListChanged;
        event _DClientListDesignerEvents_ClearErrorsEventHandler ClearErrors;
        event _DClientListDesignerEvents_ShowErrorsEventHandler ShowErrors;
        event _DClientListDesignerEvents_ShowQuestionCancelEventHandler ShowQuestionCancel;
        event _DClientListDesignerEvents_ShowQuestionDontRepeatEventHandler ShowQuestionDontRepeat;
        event _DClientListDesignerEvents_ShowMessageEventHandler ShowMessage;
        event _DClientListDesignerEvents_ShowElemSelectorDialogEventHandler ShowElemSelectorDialog;
        event _DClientListDesignerEvents_ShowEditFormulaDialogEventHandler ShowEditFormulaDialog;
        event _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEventHandler GetFilterByPropertyAliasCapability;
        event _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEventHandler GetSortByPropertyAliasCapability;
        event _DClientListDesignerEvents_GetMemberPropertyCaptionEventHandler GetMemberPropertyCaption;
    }

    internal sealed partial class _DClientListDesignerEvents_EventProvider
    {
        /// <summary>
        /// Explicit implementation, so the event is reachable only through
        /// _DClientListDesignerEvents_Event; add and remove forward the handler to add_ListChanged
        /// and remove_ListChanged, and the ten events below follow the same pattern.
        /// </summary>
        event _DClientListDesignerEvents_ListChangedEventHandler _DClientListDesignerEvents_Event.ListChanged
        {
            add { add_ListChanged(value); }
            remove { remove_ListChanged(value); }
        }

        event _DClientListDesignerEvents_ClearErrorsEventHandler _DClientListDesignerEvents_Event.ClearErrors
        {
            add { add_ClearErrors(value); }
            remove { remove_ClearErrors(value); }
        }

        event _DClientListDesignerEvents_ShowErrorsEventHandler _DClientListDesignerEvents_Event.ShowErrors
        {
            add { add_ShowErrors(value); }
            remove { remove_ShowErrors(value); }
        }

        event _DClientListDesignerEvents_ShowQuestionCancelEventHandler _DClientListDesignerEvents_Event.ShowQuestionCancel
        {
            add { add_ShowQuestionCancel(value); }
            remove { remove_ShowQuestionCancel(value); }
        }

        event _DClientListDesignerEvents_ShowQuestionDontRepeatEventHandler _DClientListDesignerEvents_Event.ShowQuestionDontRepeat
        {
            add { add_ShowQuestionDontRepeat(value); }
            remove { remove_ShowQuestionDontRepeat(value); }
        }

        event _DClientListDesignerEvents_ShowMessageEventHandler _DClientListDesignerEvents_Event.ShowMessage
        {
            add { add_ShowMessage(value); }
            remove { remove_ShowMessage(value); }
        }

        event _DClientListDesignerEvents_ShowElemSelectorDialogEventHandler _DClientListDesignerEvents_Event.ShowElemSelectorDialog
        {
            add { add_ShowElemSelectorDialog(value); }
            remove { remove_ShowElemSelectorDialog(value); }
        }

        event _DClientListDesignerEvents_ShowEditFormulaDialogEventHandler _DClientListDesignerEvents_Event.ShowEditFormulaDialog
        {
            add { add_ShowEditFormulaDialog(value); }
            remove { remove_ShowEditFormulaDialog(value); }
        }

        event _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEventHandler _DClientListDesignerEvents_Event.GetFilterByPropertyAliasCapability
        {
            add { add_GetFilterByPropertyAliasCapability(value); }
            remove { remove_GetFilterByPropertyAliasCapability(value); }
        }

        event _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEventHandler _DClientListDesignerEvents_Event.GetSortByPropertyAliasCapability
        {
            add { add_GetSortByPropertyAliasCapability(value); }
            remove { remove_GetSortByPropertyAliasCapability(value); }
        }

        event _DClientListDesignerEvents_GetMemberPropertyCaptionEventHandler _DClientListDesignerEvents_Event.GetMemberPropertyCaption
        {
            add { add_GetMemberPropertyCaption(value); }
            remove { remove_GetMemberPropertyCaption(value); }
        }

        // Unadvises every sink and releases the connection point (Dispose calls it).
        private void Finalize()
        {
            // Locks on the provider, so another caller that also locks on it cannot change the
            // sink list or the connection point during the loop.
            lock (this)
            {
                // A null connection point means nothing was connected or it was already released,
                // so a second call does nothing.
                if (m_ConnectionPoint != null)
                {
                    // Each sink helper holds the cookie its connection was registered with, and
                    // Unadvise needs that cookie.
                    foreach (_DClientListDesignerEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    // ReleaseComObject drops the runtime callable wrapper's reference, so the
                    // native connection point is released now rather than at garbage collection.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    // Clearing both fields makes the null check above skip later calls.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
