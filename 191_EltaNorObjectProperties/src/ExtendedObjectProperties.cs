/*
 * Wraps a refreshable, named object for the properties pane and forwards the object's Refreshed
 * event as this wrapper's Refresh event. The constructor subscribes immediately, and Detach
 * unsubscribes and marks the wrapper detached. A second Detach call does nothing.
 */
using System;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectProperties
{
  class ExtendedObjectProperties<T> : IExtendedObjectProperties, IObjectProperties
    where T : IRefreshable, INamedObject
  {
    private readonly T _obj;
    /// <summary>
    /// True from construction until Detach; it guards against unsubscribing twice.
    /// </summary>
    private bool _attached;

    public ExtendedObjectProperties(T obj)
    {
      _obj = obj;
      _attached = true;

      RegisterEvents();
    }

    private void RegisterEvents()
    {
      _obj.Refreshed += Refreshed;
    }

    private void UnregisterEvents()
    {
      _obj.Refreshed -= Refreshed;
    }

    private void Refreshed(object sender, EventArgs e)
    {
      RaiseRefresh();
    }

    private void RaiseRefresh()
    {
      // Copying the delegate first keeps a concurrent unsubscribe from leaving a null between the
      // check and the call.
      EventHandler handler = Refresh;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    public string ObjectName
    {
      get { return _obj.DisplayName; }
    }

    public event EventHandler Refresh;

    public bool Attached
    {
      get { return _attached; }
    }

    /// <summary>
    /// After this call, refreshes of the wrapped object no longer raise Refresh.
    /// </summary>
    public void Detach()
    {
      if (_attached)
      {
        _attached = false;
        UnregisterEvents();
      }
    }

    public object ObjectValue
    {
      get { return _obj; }
    }
  }
}
