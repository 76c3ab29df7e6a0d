/*
 * Pairs a report with an OLAP subsystem object for handlers of an execution event. Both are set
 * once by the internal constructor, so only code in this assembly builds instances, and neither
 * value has a setter.
 */
using EltaNor.ObjectModel;
using Torvodex.Olap.ObjectModel;
using System;

namespace EltaNor.Panes.Events
{
    public sealed class ReportExecutingEventArgs : EventArgs
    {
        #region Private variables
        private IReport _report;
		private IOlapSubSystem _olapSubSystem;
        #endregion

        #region Constructors

		internal ReportExecutingEventArgs(IReport report, IOlapSubSystem olapSubSystem)
        {
            _report = report;
			_olapSubSystem = olapSubSystem;
        }

        #endregion

        #region Public properties
        public IReport Report
        {
            get { return _report; }
        }

		public IOlapSubSystem OlapSubSystem
		{
			get { return _olapSubSystem; }
		}
        #endregion
    }
}
