/*
 * Report or book bound to a scheduled task. The AssignReport overloads take the three report
 * kinds, AssignBook takes a book, and every method here reports success as a bool.
 */
using System;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IScheduledTaskBook
    {
        ScheduledTaskBookType Type { get; }
        IBookDefinition Definition { get; }
        bool AssignReport(IReport report);
        bool AssignReport(IReportLink report);
        bool AssignReport(IReportSnapshot report);
        bool AssignBook(IBook book);
        bool MakeBookLocal();
        bool StartEdit();
    }
}
