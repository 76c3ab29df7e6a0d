/*
 * Ordered dictionary of KPI folders keyed by string that serves as IKpiFolders. Refresh reloads
 * nothing: it only raises Refreshed for the current subscribers and returns true.
 */
using System;

using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.OlapObjectModel;

namespace Torvodex.Olap.ObjectModel
{
  // ********************************************************************
  // KpiFolders - KPI folder model

  internal sealed class KpiFolders : EltaNor.Common.LinkedDictionary<String, IKpiFolder>, IKpiFolders
  {
    // ------ refresh list event ----------------------------------------

    private EventHandler<EventArgs> refreshed;

    // ------ constructor -----------------------------------------------

    public KpiFolders()
    {
    }

    // ------ IKpiFolders functions -------------------------------------

    int IOlapObjects<IKpiFolder>.Count
    {
      get
      {
        return base.Count;
      }
    }

    public bool Refresh()
    {
      // The handler is null when nothing has subscribed, so the event is raised only when a
      // subscriber exists.
      if (refreshed != null)
        refreshed(this, EventArgs.Empty);
      return true;
    }

    public event System.EventHandler<System.EventArgs> Refreshed
    {
      // Subscriptions go through the private delegate that Refresh invokes.
      add { refreshed += value; }
      remove { refreshed -= value; }
    }
  }

}
