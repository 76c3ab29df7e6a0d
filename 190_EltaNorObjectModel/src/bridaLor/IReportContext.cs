/*
 * Context of a report for one engine: its variables, report objects and context object, a
 * read-only TimeStamp paired with UpdateTimeStamp, Refresh with its Refreshed event, UpdateFrom
 * another context, and variable copy and paste through strings.
 */
using System;

using AlnoLix.Tree;
using Torvodex.Olap.ObjectModel;

using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportContext
    {
        IReportBase Parent { get; }

        EngineContextID EngineID { get; }

        IReportVariables ReportVariables { get; }

        IReportObjects ReportObjects { get; }

        IContextObject ContextObject { get; }

        DateTime TimeStamp { get; }
        void UpdateTimeStamp();

        bool Refresh();

        event EventHandler<EventArgs> Refreshed;

        bool UpdateFrom(IReportContext sourceContext);

        string CopyVariables();
        ContextObjectIDManager PasteVariables(IImportCallback callback, string xml);
    }
}
