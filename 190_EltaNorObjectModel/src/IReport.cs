using System;
using EltaNor.ObjectModel.Events;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// An interface representing a report as a container for one or more worksheets.
    /// </summary>
    public interface IReport : ILocalizableRepositoryObject, ICheckable
    {
        /// <summary>
        /// The reports full path (contains localized names of all parent folders), e.g. "/Global/Reports/Report Catalog/Report.xls".
        /// </summary>
        string UniquePath { get; }
        /// <summary>
        /// The report's extension.
        /// </summary>
        string Extension { get; set; }
        /// <summary>
        /// Indicates whether the report is opened in the report designer. This is used by the client API.
        /// </summary>
        /// <remarks>
        /// Reports who are opened in the report designer can not be modified or deleted.
        /// </remarks>
        bool IsOpened { get; }
        /// <summary>
        /// The containing folder. The nesting checks count one more level for the report than for
        /// this folder.
        /// </summary>
        IFolder Parent { get; }
        /// <summary>
        /// Sibling that this report is placed before; sets its position.
        /// </summary>
        IReport Before { get; set; }
        WritebackMode WritebackMode { get; set; }
        DateTime TimeStamp { get; set; }
        /// <summary>
        /// The report kind decides which Add method of the report collection creates it.
        /// </summary>
        ReportType Type { get; }
        ReportLocation ReportLocation { get; }
        bool IsOfficePlusReport { get; }
        bool IsApplicationStudioReport { get; }

        /// <summary>
        /// Occurs when the report is about to be deleted.
        /// </summary>
        event EventHandler<EventArgs> Deleting;

        /// <summary>
        /// Returns a wrapped report object
        /// </summary>
        EltaNor.ObjectModel.bridaLor.IReportBase RealReport
        {
            // The underlying report object that this interface wraps.
            get;
        }
    }
}
