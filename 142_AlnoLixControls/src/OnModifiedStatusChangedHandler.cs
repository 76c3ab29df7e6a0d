namespace AlnoLix.Controls
{
	using System;

	/// <summary>
	///		OnModifiedStatusChangedDelegate is a delegate that is raised when
	///		the modified status has changed.
	/// </summary>
	public delegate void OnModifiedStatusChangedDelegate(object sender, EventArgs e);
}
