/*
 * Connects COM events from a client-list designer object to .NET delegates through the COM
 * connection-point protocol. The provider holds the event source only weakly. On the first handler
 * added, it finds the connection point for the event interface and starts a list of sink helpers.
 * Each add call creates a new sink holding just that one delegate, advises it to the connection
 * point, and records the returned cookie in the sink. Each remove call finds the first sink whose
 * matching delegate slot equals the handler, unadvises it by cookie and drops it. When the last
 * sink goes, the connection point is released and the provider returns to its unconnected state;
 * all add and remove calls lock on the provider instance.
 */
namespace EvroLix.InteropClientListDesigner
{
  using System;
  using System.Runtime.InteropServices;
  using System.Runtime.InteropServices.ComTypes;
  using System.Collections;

  // _DClientListDesignerEvents_SinkHelper: Event sink helper class.

  [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class _DClientListDesignerEvents_SinkHelper : _DClientListDesignerEvents
  {
    /// <summary>
    /// Cookie returned by IConnectionPoint.Advise for this sink. It stays 0 until the provider sets
    /// it, and Unadvise later uses it to end exactly this sink's connection.
    /// </summary>
    public int m_dwCookie;
    /// <summary>
    /// One delegate slot per event. Each add method fills only its own slot on a fresh sink, so a
    /// sink carries a single handler and its other slots stay null.
    /// </summary>
    public _DClientListDesignerEvents_ListChangedEventHandler m_ListChangedDelegate;
    public _DClientListDesignerEvents_ClearErrorsEventHandler m_ClearErrorsDelegate;
    public _DClientListDesignerEvents_ShowErrorsEventHandler m_ShowErrorsDelegate;
    public _DClientListDesignerEvents_ShowQuestionCancelEventHandler m_ShowQuestionCancelDelegate;
    public _DClientListDesignerEvents_ShowQuestionDontRepeatEventHandler m_ShowQuestionDontRepeatDelegate;
    public _DClientListDesignerEvents_ShowMessageEventHandler m_ShowMessageDelegate;
    public _DClientListDesignerEvents_ShowElemSelectorDialogEventHandler m_ShowElemSelectorDialogDelegate;
    public _DClientListDesignerEvents_ShowEditFormulaDialogEventHandler m_ShowEditFormulaDialogDelegate;
    public _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEventHandler m_GetFilterByPropertyAliasCapabilityDelegate;
    public _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEventHandler m_GetSortByPropertyAliasCapabilityDelegate;
    public _DClientListDesignerEvents_GetMemberPropertyCaptionEventHandler m_GetMemberPropertyCaptionDelegate;
    /// <summary>
    /// Called by the COM source when the event fires. Every advised sink receives every event, so
    /// only the sink whose slot for this event is set does anything; sinks made for other events
    /// return at once.
    /// </summary>
    public void ListChanged()
    {
      if (m_ListChangedDelegate != null) m_ListChangedDelegate();
    }
    /// <summary>
    /// Same null-guarded dispatch as ListChanged, for the ClearErrors slot.
    /// </summary>
    public void ClearErrors()
    {
      if (m_ClearErrorsDelegate != null) m_ClearErrorsDelegate();
    }
    /// <summary>
    /// Same null-guarded dispatch as ListChanged, for the ShowErrors slot.
    /// </summary>
    public void ShowErrors()
    {
      if (m_ShowErrorsDelegate != null) m_ShowErrorsDelegate();
    }
    /// <summary>
    /// param1 is passed by ref to the handler, so whatever the handler writes goes back to the COM
    /// caller. With no handler in this slot, param1 returns unchanged.
    /// </summary>
    public void ShowQuestionCancel(string param0, ref bool param1)
    {
      if (m_ShowQuestionCancelDelegate != null) m_ShowQuestionCancelDelegate(param0, ref param1);
    }
    /// <summary>
    /// Both flags are forwarded by ref, so the handler can set either one and the COM caller sees
    /// both values after the call.
    /// </summary>
    public void ShowQuestionDontRepeat(string param0, ref bool param1, ref bool param2)
    {
      if (m_ShowQuestionDontRepeatDelegate != null) m_ShowQuestionDontRepeatDelegate(param0, ref param1, ref param2);
    }
    /// <summary>
    /// One-way notification: the string goes to the handler and nothing is returned.
    /// </summary>
    public void ShowMessage(string param0)
    {
      if (m_ShowMessageDelegate != null) m_ShowMessageDelegate(param0);
    }
    /// <summary>
    /// The first three strings are inputs only. param3 and param4 are by ref, so a handler can hand
    /// back a string and a flag; if no handler is set, both keep the caller's values.
    /// </summary>
    public void ShowElemSelectorDialog(string param0, string param1, string param2, ref string param3, ref bool param4)
    {
      if (m_ShowElemSelectorDialogDelegate != null) m_ShowElemSelectorDialogDelegate(param0, param1, param2, ref param3, ref param4);
    }
    /// <summary>
    /// The string itself is by ref, so the handler receives the caller's text and may replace it,
    /// and the flag is returned the same way.
    /// </summary>
    public void ShowEditFormulaDialog(ref string param0, ref bool param1)
    {
      if (m_ShowEditFormulaDialogDelegate != null) m_ShowEditFormulaDialogDelegate(ref param0, ref param1);
    }
    /// <summary>
    /// A query, not a notification: the source reads param0 back after the call. If no sink has
    /// this slot set, the answer stays at the value the caller supplied.
    /// </summary>
    public void GetFilterByPropertyAliasCapability(ref bool param0)
    {
      if (m_GetFilterByPropertyAliasCapabilityDelegate != null) m_GetFilterByPropertyAliasCapabilityDelegate(ref param0);
    }
    /// <summary>
    /// Same query pass-through as the filter capability, for the sort capability slot.
    /// </summary>
    public void GetSortByPropertyAliasCapability(ref bool param0)
    {
      if (m_GetSortByPropertyAliasCapabilityDelegate != null) m_GetSortByPropertyAliasCapabilityDelegate(ref param0);
    }
    /// <summary>
    /// param0 is the input; param1 and param2 are written back to the caller if a handler is
    /// attached.
    /// </summary>
    public void GetMemberPropertyCaption(string param0, ref string param1, ref bool param2)
    {
      if (m_GetMemberPropertyCaptionDelegate != null) m_GetMemberPropertyCaptionDelegate(param0, ref param1, ref param2);
    }
    /// <summary>
    /// Internal, so sinks are created from inside this assembly. It starts with no handler and
    /// cookie 0; an add method fills both after Advise.
    /// </summary>
    internal _DClientListDesignerEvents_SinkHelper()
    {
      m_dwCookie = 0;
      m_ListChangedDelegate = null;
      m_ClearErrorsDelegate = null;
      m_ShowErrorsDelegate = null;
      m_ShowQuestionCancelDelegate = null;
      m_ShowQuestionDontRepeatDelegate = null;
      m_ShowMessageDelegate = null;
      m_ShowElemSelectorDialogDelegate = null;
      m_ShowEditFormulaDialogDelegate = null;
      m_GetFilterByPropertyAliasCapabilityDelegate = null;
      m_GetSortByPropertyAliasCapabilityDelegate = null;
      m_GetMemberPropertyCaptionDelegate = null;
    }
  }

  // _DClientListDesignerEvents_EventProvider : Wraps COM events as CLI events.

  internal sealed partial class _DClientListDesignerEvents_EventProvider : _DClientListDesignerEvents_Event, IDisposable
  {
    /// <summary>
    /// Holds the event source without keeping it alive. Init reads its Target whenever a connection
    /// point has to be found.
    /// </summary>
    private WeakReference m_wkConnectionPointContainer;
    /// <summary>
    /// Sink helpers currently advised, in the order they were added. It is null before the first
    /// add and again after the last remove.
    /// </summary>
    private ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// Connection point for the event interface. Null means not connected, and that is the test
    /// every add method uses to decide to call Init.
    /// </summary>
    private IConnectionPoint m_ConnectionPoint;
    private void Init()
    {
      // Init runs inside the caller's lock, so two threads cannot both find a connection point at
      // once.
      IConnectionPoint __ConnectionPoint = null;
      // IID of the outgoing event interface whose connection point is requested. If the container
      // has been collected, Target is null and the call below throws; if FindConnectionPoint
      // throws, neither field is set and the provider stays unconnected.
      Guid __uuid = new Guid(new byte[] { 35, 169, 149, 91, 107, 22, 143, 79, 153, 28, 24, 201, 40, 60, 178, 121 });
      ((IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref __uuid, out __ConnectionPoint);
      // Stored only after FindConnectionPoint returned, so a failed lookup leaves
      // m_ConnectionPoint null and the next add tries again.
      m_ConnectionPoint = __ConnectionPoint;
      // A fresh list replaces any old one. That is sound only because the connection point and the
      // list are always nulled together, so Init never runs while sinks exist.
      m_aEventSinkHelpers = new ArrayList();
    }
    public void add_ListChanged(_DClientListDesignerEvents_ListChangedEventHandler handler)
    {
      // Locking the provider instance serializes every add and remove, keeping the list, the
      // cookies and the connection point consistent with each other.
      lock (this)
      {
        // Lazy connect: the first add after construction, or after the last remove, finds the
        // connection point.
        if (m_ConnectionPoint == null) Init();
        // One sink per handler. Adding the same handler twice makes two sinks and two COM
        // connections, so it runs twice per event and needs two removes.
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        // If Advise throws, the exception leaves before the sink is added to the list, so nothing
        // is left behind to unadvise.
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        // The slot is filled after Advise. An event arriving in between finds the slot null and is
        // ignored by this sink.
        __eventSink.m_ListChangedDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    public void remove_ListChanged(_DClientListDesignerEvents_ListChangedEventHandler handler)
    {
      lock (this)
      {
        // Not connected, so there is nothing to remove and the call returns quietly. A handler
        // that was never added is also a no-op, since the loop finds no match.
        if (m_aEventSinkHelpers == null) return;
        // n is the count before removal. The check below treats n <= 1 as the list having just
        // become empty.
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          // Delegate.Equals compares targets and methods, so a separately created delegate for the
          // same method on the same object still matches.
          if ((__eventSink.m_ListChangedDelegate != null) && (__eventSink.m_ListChangedDelegate.Equals(handler)))
          {
            // The sink leaves the list before Unadvise, so if Unadvise throws, the sink is already
            // no longer tracked.
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            // Example: with one sink, n is 1, the list is now empty and the connection point is
            // released. With three sinks, n is 3 and the connection stays for the remaining two.
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              // Nulling both fields restores the state the constructor left, so the next add runs
              // Init again.
              m_aEventSinkHelpers = null;
            }
            // Stops after the first match, because only one sink is removed per call and because
            // RemoveAt shifted the indices that n still counts.
            break;
          }
        }
      }
    }
    /// <summary>
    /// Same connect-advise-store sequence as add_ListChanged, filling the ClearErrors slot of a new
    /// sink.
    /// </summary>
    public void add_ClearErrors(_DClientListDesignerEvents_ClearErrorsEventHandler handler)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null) Init();
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        __eventSink.m_ClearErrorsDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    /// <summary>
    /// Sinks made for other events have this slot null and are skipped by the null check, so only
    /// ClearErrors sinks can match.
    /// </summary>
    public void remove_ClearErrors(_DClientListDesignerEvents_ClearErrorsEventHandler handler)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null) return;
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          if ((__eventSink.m_ClearErrorsDelegate != null) && (__eventSink.m_ClearErrorsDelegate.Equals(handler)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    /// <summary>
    /// Same sequence, filling the ShowErrors slot.
    /// </summary>
    public void add_ShowErrors(_DClientListDesignerEvents_ShowErrorsEventHandler handler)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null) Init();
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        __eventSink.m_ShowErrorsDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    /// <summary>
    /// Removes at most one ShowErrors sink per call. If it was the last sink of any kind, the
    /// shared connection point is released.
    /// </summary>
    public void remove_ShowErrors(_DClientListDesignerEvents_ShowErrorsEventHandler handler)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null) return;
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          if ((__eventSink.m_ShowErrorsDelegate != null) && (__eventSink.m_ShowErrorsDelegate.Equals(handler)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    /// <summary>
    /// Same sequence, filling the ShowQuestionCancel slot. This handler's ref flag result reaches
    /// the source only through this sink.
    /// </summary>
    public void add_ShowQuestionCancel(_DClientListDesignerEvents_ShowQuestionCancelEventHandler handler)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null) Init();
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        __eventSink.m_ShowQuestionCancelDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    /// <summary>
    /// Only the first equal ShowQuestionCancel delegate in list order is removed.
    /// </summary>
    public void remove_ShowQuestionCancel(_DClientListDesignerEvents_ShowQuestionCancelEventHandler handler)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null) return;
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          if ((__eventSink.m_ShowQuestionCancelDelegate != null) && (__eventSink.m_ShowQuestionCancelDelegate.Equals(handler)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    /// <summary>
    /// Same sequence, filling the ShowQuestionDontRepeat slot.
    /// </summary>
    public void add_ShowQuestionDontRepeat(_DClientListDesignerEvents_ShowQuestionDontRepeatEventHandler handler)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null) Init();
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        __eventSink.m_ShowQuestionDontRepeatDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    /// <summary>
    /// Same first-match removal for the ShowQuestionDontRepeat slot.
    /// </summary>
    public void remove_ShowQuestionDontRepeat(_DClientListDesignerEvents_ShowQuestionDontRepeatEventHandler handler)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null) return;
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          if ((__eventSink.m_ShowQuestionDontRepeatDelegate != null) && (__eventSink.m_ShowQuestionDontRepeatDelegate.Equals(handler)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    /// <summary>
    /// Same sequence, filling the ShowMessage slot.
    /// </summary>
    public void add_ShowMessage(_DClientListDesignerEvents_ShowMessageEventHandler handler)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null) Init();
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        __eventSink.m_ShowMessageDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    /// <summary>
    /// Same first-match removal for the ShowMessage slot.
    /// </summary>
    public void remove_ShowMessage(_DClientListDesignerEvents_ShowMessageEventHandler handler)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null) return;
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          if ((__eventSink.m_ShowMessageDelegate != null) && (__eventSink.m_ShowMessageDelegate.Equals(handler)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    /// <summary>
    /// Same sequence, filling the ShowElemSelectorDialog slot.
    /// </summary>
    public void add_ShowElemSelectorDialog(_DClientListDesignerEvents_ShowElemSelectorDialogEventHandler handler)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null) Init();
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        __eventSink.m_ShowElemSelectorDialogDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    /// <summary>
    /// Same first-match removal for the ShowElemSelectorDialog slot.
    /// </summary>
    public void remove_ShowElemSelectorDialog(_DClientListDesignerEvents_ShowElemSelectorDialogEventHandler handler)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null) return;
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          if ((__eventSink.m_ShowElemSelectorDialogDelegate != null) && (__eventSink.m_ShowElemSelectorDialogDelegate.Equals(handler)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    /// <summary>
    /// Same sequence, filling the ShowEditFormulaDialog slot.
    /// </summary>
    public void add_ShowEditFormulaDialog(_DClientListDesignerEvents_ShowEditFormulaDialogEventHandler handler)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null) Init();
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        __eventSink.m_ShowEditFormulaDialogDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    /// <summary>
    /// Same first-match removal for the ShowEditFormulaDialog slot.
    /// </summary>
    public void remove_ShowEditFormulaDialog(_DClientListDesignerEvents_ShowEditFormulaDialogEventHandler handler)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null) return;
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          if ((__eventSink.m_ShowEditFormulaDialogDelegate != null) && (__eventSink.m_ShowEditFormulaDialogDelegate.Equals(handler)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    /// <summary>
    /// Same sequence, filling the filter capability slot. Each such handler gets its own COM
    /// connection, like every other event.
    /// </summary>
    public void add_GetFilterByPropertyAliasCapability(_DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEventHandler handler)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null) Init();
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        __eventSink.m_GetFilterByPropertyAliasCapabilityDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    /// <summary>
    /// Same first-match removal for the filter capability slot.
    /// </summary>
    public void remove_GetFilterByPropertyAliasCapability(_DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEventHandler handler)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null) return;
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          if ((__eventSink.m_GetFilterByPropertyAliasCapabilityDelegate != null) && (__eventSink.m_GetFilterByPropertyAliasCapabilityDelegate.Equals(handler)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    /// <summary>
    /// Same sequence, filling the sort capability slot.
    /// </summary>
    public void add_GetSortByPropertyAliasCapability(_DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEventHandler handler)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null) Init();
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        __eventSink.m_GetSortByPropertyAliasCapabilityDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    /// <summary>
    /// Same first-match removal for the sort capability slot.
    /// </summary>
    public void remove_GetSortByPropertyAliasCapability(_DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEventHandler handler)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null) return;
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          if ((__eventSink.m_GetSortByPropertyAliasCapabilityDelegate != null) && (__eventSink.m_GetSortByPropertyAliasCapabilityDelegate.Equals(handler)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    /// <summary>
    /// Same sequence, filling the member property caption slot.
    /// </summary>
    public void add_GetMemberPropertyCaption(_DClientListDesignerEvents_GetMemberPropertyCaptionEventHandler handler)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null) Init();
        _DClientListDesignerEvents_SinkHelper __eventSink = new _DClientListDesignerEvents_SinkHelper();
        int __dwCookie = 0;
        m_ConnectionPoint.Advise(__eventSink, out __dwCookie);
        __eventSink.m_dwCookie = __dwCookie;
        __eventSink.m_GetMemberPropertyCaptionDelegate = handler;
        m_aEventSinkHelpers.Add(__eventSink);
      }
    }
    /// <summary>
    /// Same first-match removal for the caption slot. Removing the last sink of any kind also
    /// releases the connection point.
    /// </summary>
    public void remove_GetMemberPropertyCaption(_DClientListDesignerEvents_GetMemberPropertyCaptionEventHandler handler)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null) return;
        int n = m_aEventSinkHelpers.Count;
        for (int i = 0; i < n; i++)
        {
          _DClientListDesignerEvents_SinkHelper __eventSink = (_DClientListDesignerEvents_SinkHelper)(m_aEventSinkHelpers[i]);
          if ((__eventSink.m_GetMemberPropertyCaptionDelegate != null) && (__eventSink.m_GetMemberPropertyCaptionDelegate.Equals(handler)))
          {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(__eventSink.m_dwCookie);
            if (n <= 1)
            {
              Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }
    /// <summary>
    /// The cast throws InvalidCastException if the object does not expose
    /// IConnectionPointContainer. No connection is made here; the first add call does that.
    /// </summary>
    public _DClientListDesignerEvents_EventProvider(object ConnectionPointContainer)
    {
      m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)ConnectionPointContainer);
    }
    public void Dispose()
    {
      // Runs the class's Finalize directly. GC.SuppressFinalize then stops the runtime from
      // calling it again later, so it runs once.
      this.Finalize();
      GC.SuppressFinalize(this);
    }
  }
}
