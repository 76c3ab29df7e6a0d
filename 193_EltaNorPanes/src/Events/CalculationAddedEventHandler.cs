using System;

namespace EltaNor.Panes.Events
{
	#region delegate CalculationAddedEventHandler
	/// <summary>
	/// Calculation added Event Handler
	/// </summary>
	public delegate void CalculationAddedEventHandler(Object sender, CalculationEditingEventArgs e);
	#endregion

}
