namespace AlnoLix.Controls
{
	/// <summary>
	///		OnColumnVisibleStateValidateDelegate is a delegate that is raised to validate
	///		the visible state of a column.
	/// </summary>
	public delegate void OnColumnVisibleStateValidateDelegate(object sender, OnColumnVisibleStateValidateEventArgs e);
}
