using System;

namespace EltaNor.ObjectModel.Events
{
	/// <summary>
	/// Event data carrying a report collection.
	/// </summary>
	public sealed class ReportCollectionEventArgs : EventArgs
	{
		private IReportCollection _reports;

		internal ReportCollectionEventArgs(IReportCollection reports)
		{
			_reports = reports;
		}

		/// <summary>
		/// This property gets reports part of this event data.
		/// </summary>
		public IReportCollection Reports
		{
			get
			{
				return _reports;
			}
		}
	}
}
