using System;

namespace EltaNor.Panes.Events
{
	#region delegate CubeExecutingEventHandler
	/// <summary>
	/// Handler for CubedDataset Executing event
	/// </summary>
	/// <param name="sender">Platform object</param>
	/// <param name="e">CubedDataset executing event arguments</param>
	///
	public delegate void CubeExecutingEventHandler(Object sender, CubeEventArgs e);
	#endregion
}
