/*
 * Declares an enumerable collection of project report catalogs. Catalogs are found by index, Guid
 * or name, reloaded with Refresh and sorted by name, and the Added and Refreshed events report
 * changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EltaNor.ObjectModel.Events;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Represents a collection of project report catalogs.
    /// </summary>
    public interface IReportCatalogCollection : IEnumerable
    {
        int Count { get; }
        IReportCatalog this[int index] { get; }
        IReportCatalog this[Guid guid] { get; }
        IReportCatalog this[string name] { get; }
        CollectionPermissionAccess Permission { get; }
        bool Refresh();
        ICollection SortedByName { get; }
        /// <summary>
        /// Unlike folders and reports, a catalog is added without a position. Its kind comes from
        /// ReportCatalogType.
        /// </summary>
        IReportCatalog Add(string name, string description, ReportCatalogType reportCatalogType);
        event EventHandler<ReportCatalogEventArgs> Added;
        event EventHandler<ReportCatalogCollectionEventArgs> Refreshed;
    }
}
