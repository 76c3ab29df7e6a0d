using System;

namespace EltaNor.ObjectModel.Events
{
    /// <summary>
    /// Event data carrying the whole report catalog collection, raised after a refresh.
    /// </summary>
    public sealed class ReportCatalogCollectionEventArgs : EventArgs
	{
        private IReportCatalogCollection _reportCatalogs;

        /// <summary>
        /// Internal so only the object model raises these events.
        /// </summary>
        internal ReportCatalogCollectionEventArgs(IReportCatalogCollection reportCatalogs)
		{
            _reportCatalogs = reportCatalogs;
		}

		/// <summary>
        /// This property gets report catalogs part of this event data.
		/// </summary>
        public IReportCatalogCollection ReportCatalogs
		{
			get
			{
                return _reportCatalogs;
			}
		}
	}
}
