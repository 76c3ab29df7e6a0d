using System;

namespace EltaNor.ObjectModel.Events
{
	/// <summary>
	/// Event data for a single report.
	/// </summary>
	public sealed class ReportEventArgs : EventArgs
	{
		private IReport _report;

		internal ReportEventArgs(IReport report)
		{
			_report = report;
		}

		/// <summary>
		/// This property gets report part of this event data.
		/// </summary>
		public IReport Report
		{
			get
			{
				return _report;
			}
		}
	}
}
