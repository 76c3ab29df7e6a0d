using System;

namespace EltaNor.Panes.Events
{
	#region delegate ReportSavingEventHandler
	/// <summary>
	/// Handler for Document Save event
	/// </summary>
	public delegate void ReportSavingEventHandler(Object sender, ReportSavingEventArgs e);
	#endregion
}
