using System;

namespace EltaNor.ObjectModel.Events
{
    /// <summary>
    /// Event data for a single report catalog, raised when a catalog is added.
    /// </summary>
    public sealed class ReportCatalogEventArgs : EventArgs
	{
        private IReportCatalog _reportCatalog;

        internal ReportCatalogEventArgs(IReportCatalog reportCatalog)
		{
            _reportCatalog = reportCatalog;
		}

		/// <summary>
        /// This property gets report catalog part of this event data.
		/// </summary>
        public IReportCatalog ReportCatalog
		{
			get
			{
                return _reportCatalog;
			}
		}
	}
}
