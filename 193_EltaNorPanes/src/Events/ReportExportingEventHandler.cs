using System;

namespace EltaNor.Panes.Events
{
	#region delegate ReportExportingEventHandler
	/// <summary>
	/// Handler for Document Export event
	/// </summary>
	public delegate void ReportExportingEventHandler(Object sender, ReportExportingEventArgs e);
	#endregion
}
