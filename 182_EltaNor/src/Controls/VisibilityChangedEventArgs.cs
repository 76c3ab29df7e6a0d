using System;

namespace EltaNor.Controls
{
	/// <summary>
	/// Plain data holder; HeaderName stays null and Visible stays false until set.
	/// </summary>
	public class VisibilityChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The name of the toolbar which visibility has changed as string,
		/// </summary>
		public string HeaderName { get; set; }

		/// <summary>
		/// Indicator of the toolbar visibility status.
		/// </summary>
		public bool Visible { get; set; }
	}
}
