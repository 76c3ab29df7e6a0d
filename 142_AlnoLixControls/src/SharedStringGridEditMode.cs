using System;
using AlnoLix.Controls;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of ways for initiating a cell edit.
	/// </summary>
	public enum SharedStringGridEditMode
	{
		/// <summary>
		/// Entering the cell automatically brings the cell into edit mode
		/// </summary>
		OnEnter = 0,

		/// <summary>
		/// Double clicking the cell brings the cell into edit mode
		/// </summary>
		OnDblClick = 1
	} 
}
