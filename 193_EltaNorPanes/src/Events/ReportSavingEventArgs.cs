/*
 * Holds the single report that a save event refers to. The internal constructor stores it as
 * given, null included, and the read-only property returns that same reference.
 */
using System;
using EltaNor.ObjectModel;

namespace EltaNor.Panes.Events
{
    public sealed class ReportSavingEventArgs : EventArgs
    {
        #region Private variables
        private IReport _report;
        #endregion

        #region Constructors

        internal ReportSavingEventArgs(IReport report)
        {
            _report = report;
        }

        #endregion

        #region Public properties
        public IReport Report
        {
            get { return _report; }
        } 
        #endregion
    }
}
