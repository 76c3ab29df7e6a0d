using System;
using System.Collections;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary> Script provided by a report that can be called through actions or conditions </summary>
    public interface IReportScript : IScript, IExport
    {
        /// <summary>Returns the parent report</summary>
        IReportBase Parent { get; }

        #region History

        /// <summary>
        /// Change history of the script.
        /// </summary>
        IHistoryCollection History { get; }
        #endregion
    }

    /// <summary> Collection of scripts that belong to a report </summary>
    public interface IReportScripts : IEnumerable<IReportScript>
    {
        /// <summary>
        /// Scripts can be looked up by index, guid or name.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Permission that applies to the collection as a whole.
        /// </summary>
        CollectionPermissionAccess Permission { get; }

        IReportScript this[int index] { get; }
        IReportScript this[Guid id] { get; }
        IReportScript this[string name] { get; }

        /// <summary>
        /// When no language is given, the language is chosen by the implementation.
        /// </summary>
        IReportScript Add(ScriptType type, string name);
        IReportScript Add(ScriptType type, string name, ScriptLanguage language);

        /// <summary>
        /// Returns whether the refresh succeeded.
        /// </summary>
        bool Refresh();

        /// <summary>
        /// Raised for each script added.
        /// </summary>
        event EventHandler<ReportScriptEventArgs> Added;
        event EventHandler<EventArgs> Refreshed;
    }
}
