/*
 * Lists print outcomes from Success, zero, to Exception, thirteen.
 */
using System;

namespace EvroLix.Application
{
    public enum PrintErrorType
    {
        Success,
        Cancelled,
        InvalidPages,
        InvalidPrinter,
        PrintJobFailed,
        NothingToPrint,
        ReportNotFound,
        ReportLoadFailed,
        RangesFailed,
        PrintFailed,
        NoPermission,
        BrokenLink,
        EmptyPrintJob,
        Exception,
        // The names the client's panes (169) use.
        Ok = Success, None = Success, BadLink = BrokenLink, CouldNotLoadReport = ReportLoadFailed, SetRangesFailed = RangesFailed,
        /// <summary>
        /// UnknownError is Exception + 1 = 14, a value no earlier member has; each other alias
        /// shares the value of a member above.
        /// </summary>
        NullReport = ReportNotFound, NullReportLink = BrokenLink, UnknownError = Exception + 1,
    }
}
