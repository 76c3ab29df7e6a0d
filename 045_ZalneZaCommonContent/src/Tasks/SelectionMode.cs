namespace ZalneZa.Common.Content.Tasks
{
	/// <summary>
	/// Specifies a selection mode for configuration tasks.
	/// </summary>
	public enum SelectionMode
	{
		/// <summary>
		/// No subject is selected.
		/// </summary>
		None,
		/// <summary>
		/// All subjects are selected.
		/// </summary>
		All,
		/// <summary>
		/// Curently logged on user is selected.
		/// </summary>
		Current,
		/// <summary>
		/// Selected subjects are specified on the list of selected constraints on the associated configuration task.
		/// </summary>
		Specified,
		/// <summary>
		/// Selected subjects as with Specified, together with their subtypes.
		/// </summary>
		SpecifiedAndSubtype
	}
}
