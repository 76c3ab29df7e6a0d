/*
 * Wraps a data provider export service group, reading names through to it and building child group
 * and service collections lazily. Refresh drops those caches, refreshes the provider group and, if
 * the provider reports it deleted, clears the group so IsDeleted turns true.
 */
using System;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Export service group backed by a data provider group.
   /// </summary>
   internal class ExportServiceGroup : IExportServiceGroup
   {
      private DatabaseAlias alias;
      private ExportServiceGroup parent;
      private global::Dorveren.Reporting.DataProvider.IExportServiceGroup group;
      /// <summary>
      /// Built on first access of Groups or Services and cleared by Refresh, so the next read
      /// rebuilds them.
      /// </summary>
      private ExportServiceGroups groups;
      private ExportServices services;

      public ExportServiceGroup(DatabaseAlias _alias, ExportServiceGroup _parent, global::Dorveren.Reporting.DataProvider.IExportServiceGroup _group)
      {
         alias = _alias;
         parent = _parent;
         group = _group;
      }

      public string UniqueName
      {
         get { return group.UniqueName; }
      }

      public string DisplayName
      {
         get { return group.DisplayName; }
      }

      public string Description
      {
         get { return group.Description; }
      }

      public bool IsDeleted
      {
         get { return group == null; }
      }

      public IDatabaseAlias Alias
      {
         get { return alias; }
      }

      /// <summary>
      /// Gets parent folder; the top level groups have none.
      /// </summary>
      public IExportServiceGroup Parent
      {
         get
         {
            // A group whose parent has no parent of its own sits directly under the root, so the
            // root wrapper is never returned.
            if (parent == null || parent.parent == null)
               return null;
            return parent;
         }
      }

      public IExportServiceGroups Groups
      {
         get
         {
            if (groups == null)
               groups = new ExportServiceGroups(this);
            return groups;
         }
      }

      public IExportServices Services
      {
         get
         {
            if (services == null)
               services = new ExportServices(this);
            return services;
         }
      }

      public bool Refresh()
      {
         // The caches are dropped before the deleted check, so even a failed refresh forces the
         // collections to be rebuilt on next access.
         groups = null;
         services = null;
         if (group == null)
            return false;
         try
         {
            group.Refresh();
         }
         catch (global::Dorveren.Reporting.DataProvider.ObjectDeletedException)
         {
            group = null;
            return false;
         }
         // The local copy keeps a handler removed after the null check from causing a null call.
         EventHandler<EventArgs> handler = Refreshed;
         if (handler != null)
            handler(this, EventArgs.Empty);
         return true;
      }

      public event EventHandler<EventArgs> Refreshed;

      public global::Dorveren.Reporting.DataProvider.IExportServiceGroup BISGroup
      {
         get { return group; }
      }

      /// <summary>
      /// Finds a service by unique name, optionally searching the sub groups.
      /// </summary>
      public IExportService FindService(string uniqueName, bool recursive)
      {
         // Direct services win over nested ones, and the search is depth first, so the first match
         // in child order is returned; each child must be an ExportServiceGroup for the foreach
         // cast.
         IExportService service = Services[uniqueName];
         if (service != null)
            return service;
         if (recursive)
         {
            foreach (ExportServiceGroup child in Groups)
            {
               service = child.FindService(uniqueName, true);
               if (service != null)
                  return service;
            }
         }
         return null;
      }
   }
}
