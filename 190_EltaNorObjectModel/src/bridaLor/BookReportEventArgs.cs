using System;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Provides data for the Book Report events.
    /// </summary>
    public class BookReportEventArgs : EventArgs
    {
        IBookReport report;

        /// <summary>
        /// Internal so that only this assembly raises book report events.
        /// </summary>
        internal BookReportEventArgs(IBookReport _report)
        {
            report = _report;
        }

        /// <summary>
        /// Returns the relevant report
        /// </summary>
        public IBookReport BookReport
        {
            get { return report; }
        }
    }
}
