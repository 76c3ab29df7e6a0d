using System;

namespace EltaNor.Panes.Events
{
	#region delegate ReportExecutingEventHandler
	/// <summary>
	/// Handler for Report Executing event
	/// </summary>
	/// <param name="sender">Platform object</param>
	/// <param name="e">Report executing event arguments</param>
	public delegate void ReportExecutingEventHandler(Object sender, ReportExecutingEventArgs e);
	#endregion
}
