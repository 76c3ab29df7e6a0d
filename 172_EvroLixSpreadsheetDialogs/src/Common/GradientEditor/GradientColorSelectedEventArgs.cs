using System;
using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.Common.GradientEditor
{
	#region GradientColorSelectedEventArgs
	/// <summary>
	/// Event arguments for the gradient color selected event.
	/// Has a property, which allows event publisher to know which color was selected.
	/// </summary>
	public class GradientColorSelectedEventArgs : System.EventArgs
	{
		#region Constructor	
		/// <summary>
		/// Instantiates new instance of <see cref="GradientColorSelectedEventArgs" /> class.
		/// </summary>
		/// <param name="gradientColor">Selected gradient color</param>
		public GradientColorSelectedEventArgs(GradientColor gradientColor)
		{
			// The color is fixed at construction; the property is read-only, so handlers cannot
			// swap it.
			_gradientColor=gradientColor;
		}
		#endregion
		
		#region Properties
		private readonly GradientColor _gradientColor;
		/// <summary>
		/// Description: Selected gradient color. <p />
		/// Allowed values: read only
		/// </summary>
		public GradientColor GradientColor
		{
			get
			{
				return _gradientColor;
			}
		}
		#endregion
	}
	#endregion //GradientColorSelectedEventArgs
}
