/*
 * Carries the report being exported as a read-only value; only this assembly can construct it.
 */
using System;
using EltaNor.ObjectModel;

namespace EltaNor.Panes.Events
{
    public sealed class ReportExportingEventArgs : EventArgs
    {
        IReport _report;

        internal ReportExportingEventArgs(IReport report)
        {
            _report = report;
        }

        public IReport Report
        {
            get
            {
                return _report;
            }
        }
    }
}
