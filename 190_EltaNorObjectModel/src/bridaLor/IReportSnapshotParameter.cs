/*
 * Each snapshot parameter pairs a context object variable with a string value. The collection
 * finds parameters by ContextObjectID or unique name, has no positional index or add method, and
 * offers Update, Refresh, and string-based Copy and Paste.
 */
using System.Collections;
using System.Collections.Generic;
using QuateTo.Tools;
using AlnoLix.Tree;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportSnapshotParameter
    {
        IContextObject Variable { get; set; }
        string Value { get; set; }
    }

    /// <summary> Controls the parameter values of a report snapshot</summary>
    public interface IReportSnapshotParameters : IEnumerable<IReportSnapshotParameter>
    {
        int Count { get; }

        IReportSnapshotParameter this[ContextObjectID id] { get; }
        IReportSnapshotParameter this[string uniqueName] { get; }

        void Update();

        void Refresh();
        string Copy();
        void Paste(string xml, ContextObjectIDManager updater);
    }
}
