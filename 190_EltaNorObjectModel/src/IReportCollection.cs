/*
 * Declares the enumerable collection of reports that IFolder.Reports returns. Reports are found by
 * index or Guid, reloaded with Refresh, and sorted by localized name or position. Each Add method
 * creates one kind of report and places it before an existing report. The Added and Refreshed
 * events report changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EltaNor.ObjectModel.Events;
using AlnoLix.ObjectModel;
using System.Xml;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Represents a collection of reports.
    /// </summary>
    public interface IReportCollection : IEnumerable
    {
        int Count { get; }
        IReport this[int index] { get; }
        IReport this[Guid guid] { get; }
        bool Refresh();
        CollectionPermissionAccess Permission { get; }
        ICollection SortedByLocalizedName { get; }
        ICollection SortedByPosition { get; }
        /// <summary>
        /// The two Excel overloads differ only in their last inputs: one takes an extension, the
        /// other a file name.
        /// </summary>
        IExcelReport AddExcelReport(string name, string ext, string description, IReport before);
        IExcelReport AddExcelReport(string name, string description, IReport before, string fileName);
        /// <summary>
        /// AleaView reports are returned as IExcelReport, which holds a binary file, not as an ad
        /// hoc report with an XML definition.
        /// </summary>
        IExcelReport AddAleaViewReport(string name, string description, IReport before);
        IExcelReport AddAleaViewReport(string name, string description, IReport before, string fileName);
        /// <summary>
        /// The Excel, BIS and data link ad hoc kinds all return IExcelAdhocReport. Each kind has
        /// two overloads: one takes an XmlDocument for the definition, the other takes none.
        /// </summary>
        IExcelAdhocReport AddExcelAdhocReport(string name, string description, IReport before);
        IExcelAdhocReport AddExcelAdhocReport(string name, string description, IReport before, XmlDocument xmlDoc);
        IExcelAdhocReport AddBISAdhocReport(string name, string description, IReport before);
        IExcelAdhocReport AddBISAdhocReport(string name, string description, IReport before, XmlDocument xmlDoc);
        IExcelAdhocReport AddDataLinkAdhocReport(string name, string description, IReport before);
        IExcelAdhocReport AddDataLinkAdhocReport(string name, string description, IReport before, XmlDocument xmlDoc);

        /// <summary>
        /// Occurs when reports are added
        /// </summary>
        event EventHandler<ReportEventArgs> Added;

        /// <summary>
        /// Occurs when reports are refreshed
        /// </summary>
        event EventHandler<ReportCollectionEventArgs> Refreshed;		
    }
}
