/*
 * Carries progress for one report to event handlers: its name, its position and an estimated total
 * count, all fixed at construction, plus a writable Abort flag that starts false.
 */
using System;

namespace EvroLix.Panes.ReportBookExecution
{
    public class ExecutionProgressEventArgs : EventArgs
    {
        string reportName;
        Int64 index;
        Int64 estimatedCount;
        bool abort;
        public ExecutionProgressEventArgs(string reportName, Int64 index, Int64 estimatedCount)
        {
            this.reportName = reportName;
            this.index = index;
            this.estimatedCount = estimatedCount;
            this.abort = false;
        }
        public string ReportName
        {
            get
            {
                return reportName;
            }
        }
        public Int64 Index
        {
            get
            {
                return index;
            }
        }
        public Int64 EstimatedCount
        {
            get
            {
                return estimatedCount;
            }
        }
        /// <summary>
        /// This is the only settable member, so a handler can write it on the shared instance and
        /// the code that raised the event can read the value back once handlers return.
        /// </summary>
        public bool Abort
        {
            get
            {
                return abort;
            }
            set
            {
                this.abort = value;
            }
        }
    }
}
