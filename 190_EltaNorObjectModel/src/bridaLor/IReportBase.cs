using System;
using System.Collections.Generic;
using System.IO;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;

using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary> [Abstract] Common base iterface of all report types </summary>
    public interface IReportBase : ILocalizableRepositoryObject, IExport, IContentPackageObject, ICheckable
    {
        #region Read-Only
        #region  Accessors

        /// <summary>Returns the type of the current report</summary>
        ReportType Type { get; }

        /// <summary>Returns the globally unique string ID of the report</summary>
        StringID StringID { get; }
        /// <summary>Folder positioning starts at 1.0 and continues with an increment of 1.0.</summary>
        float Position { get; }

        /// <summary>Returns the parent folder</summary>
        IFolder Parent { get; }

        /// <summary>Provides access to the definition process</summary>
        IReportContext ReportDefinitionContext { get; }
        /// <summary>
        /// Finds the report context that belongs to the given engine.
        /// </summary>
        IReportContext FindContext(EngineContextID enginecontextid);

        /// <summary>Provides access to report behavior settings </summary>
        IReportSettings Settings { get; }
        /// <summary>Returns a collection of actions and conditions that can be triggered by a report</summary>
        IReportScripts Scripts { get; }

        #endregion
        #region History

        /// <summary>
        /// Change history of the report.
        /// </summary>
        IHistoryCollection History { get; }

        #endregion
        #region Dependencies

        /// <summary> Enumerates all GUIDs of dependent reports</summary>
        IEnumerable<Guid> DependentReports { get; }

        /// <summary>
        /// GUIDs of books and scheduled tasks that reference this report; check these before
        /// deleting or moving it.
        /// </summary>
        IEnumerable<Guid> DependentBooks { get; }

        /// <summary>
        /// GUIDs of scheduled tasks that reference this report.
        /// </summary>
        IEnumerable<Guid> DependentScheduledTasks { get; }

        #endregion
        #endregion
        #region Methods

        /// <summary>Move a report to another folder</summary>
        bool Move(IFolder newParent, int position);

        #region ExportScripts
        /// <summary> Exports all scripts of the report into a package </summary>
        string ExportScripts();
        /// <summary> Imports all scripts of a package into the report </summary>
        /// <remarks> All existing scripts will be deleted! </remarks>
        bool ImportScripts(string xml);
        #endregion
        #region Stream
        /// <summary>
        /// GetEmptyStream gives a blank content stream, unlike GetStream, which returns the current
        /// one.
        /// </summary>
        StreamWrapper GetStream();
        StreamWrapper GetEmptyStream();
        /// <summary>
        /// Two overloads accept either a managed stream or a COM IStream.
        /// </summary>
        void SetStream(Stream stream);
        void SetStream(System.Runtime.InteropServices.ComTypes.IStream stream);
        #endregion

        /// <summary>
        /// Adds missing system variables
        /// </summary>
        void AddSystemVariables();
        #endregion
    }
}
