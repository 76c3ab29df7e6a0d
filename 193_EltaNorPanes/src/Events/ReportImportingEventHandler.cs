using System;

namespace EltaNor.Panes.Events
{
	#region delegate ReportImportingEventHandler
	/// <summary>
	/// Handler for Report Import event
	/// </summary>
	public delegate void ReportImportingEventHandler(Object sender, ReportImportingEventArgs e);
	#endregion
}
