/*
 * Collection of a context's report objects, found by index, ContextObjectID or name, with events
 * for refresh, addition and deletion. Objects are added with an ID, a unique name and optionally
 * an XML definition, and removed by index, ID or name; inherited objects have their own
 * ClearInherited and RefreshInherited beside Clear and Refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using AlnoLix.Tree;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportObjects : IEnumerable<IReportObject>
    {
        int Count { get; }
        IReportObject this[int index] { get; }
        IReportObject this[ContextObjectID id] { get; }
        IReportObject this[string name] { get; }

        event EventHandler<EventArgs> Refreshed;
        event EventHandler<ReportObjectEventArgs> Added;
        event EventHandler<ReportObjectEventArgs> Deleted;

        IReportObject Add(ContextObjectID id, string uniqueName);
        IReportObject Add(ContextObjectID id, string uniqueName, string xmlDefinition);
        void Remove(int index);
        void Remove(ContextObjectID id);
        void Remove(string name);
        void Clear();

        void ClearInherited();

        void RefreshInherited();
        void Refresh();

        string CreateLocalListName(string ObjectName);
    }
}
