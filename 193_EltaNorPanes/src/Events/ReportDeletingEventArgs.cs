/*
 * Passes the report being deleted to event handlers. The report is fixed when the event is built,
 * while Opened starts false and can be changed by anyone holding the same instance.
 */
using EltaNor.ObjectModel;
using System;

namespace EltaNor.Panes.Events
{
    public sealed class ReportDeletingEventArgs : EventArgs
    {
        #region Private variables
        private IReport _report;
		//READ: Is report opened on editors
		private bool opened;

        #endregion

        #region Constructors

        internal ReportDeletingEventArgs(IReport report)
        {
            _report = report;
			this.opened = false;
        }

        #endregion

        #region Public properties
        public IReport Report
        {
            get { return _report; }
        }

		public bool Opened
		{
			get { return this.opened; }
			set { this.opened = value; }
		} 
        #endregion
    }
}
