using System;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// Arguments for closing spreadsheet
    /// </summary>
    public class CloseSpreadsheetPopupEventArgs : EventArgs
    {
        /// <summary>
        /// Cosntructor
        /// </summary>
        /// <param name="confirmed"></param>
        public CloseSpreadsheetPopupEventArgs(bool confirmed)
        {
            // Fixed at construction; a handler reads whether the close was confirmed and cannot
            // change the answer.
            Confirmed = confirmed;
        }

        /// <summary>
        /// A value indicating if the event was confirmed.
        /// </summary>
        public bool Confirmed { get; private set; }
    }

    /// <summary>
    /// Event arguments for modified change
    /// </summary>
    public class ModifiedChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor for ModifiedChangedEventArgs
        /// </summary>
        /// <param name="newState"></param>
        public ModifiedChangedEventArgs(bool newState)
        {
            // The flag's value after the change, so a handler need not query the pane again.
            NewState = newState;
        }

        /// <summary>
        /// Gets the new state of the modified flag
        /// </summary>
        public bool NewState { get; private set; }
    }

    /// <summary>
    /// Event args for selection changed on mainpanel report pane.
    /// </summary>
    public class ReportObjectSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="reportObject"></param>
        public ReportObjectSelectionEventArgs(IReportObject reportObject)
        {
            // May be whatever the caller passes; handlers should not assume a non-null object.
            ReportObject = reportObject;
        }

        /// <summary>
        /// The newly selected report object.
        /// </summary>
        public IReportObject ReportObject { get; private set; }

        /// <summary>
        /// Set to true to cancel further processing of the event (reloading spreadsheet in report pane).
        /// </summary>
        public bool Cancel
        {
            // Left settable so a handler can set it; when true, the report pane does not reload
            // the spreadsheet for this selection.
            get;
            set;
        }
    }
}
