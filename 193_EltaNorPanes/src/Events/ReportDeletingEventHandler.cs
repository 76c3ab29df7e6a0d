using System;

namespace EltaNor.Panes.Events
{
	#region delegate ReportDeletingEventHandler
	/// <summary>
	/// Handler for Document Deleting event
	/// </summary>
	public delegate void ReportDeletingEventHandler(Object sender, ReportDeletingEventArgs e);
	#endregion
}
