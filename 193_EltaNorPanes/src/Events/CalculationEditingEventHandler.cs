using System;

namespace EltaNor.Panes.Events
{
	#region delegate CalculationEditingEventHandler

	/// <summary>
	/// Calculation changed Event Handler
	/// </summary>
	public delegate void CalculationEditingEventHandler(Object sender, CalculationEditingEventArgs e);

	#endregion
}
