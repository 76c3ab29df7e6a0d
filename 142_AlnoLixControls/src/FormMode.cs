namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of the modes a dialog can be opened in.
	/// </summary>
	public enum FormMode
	{
		/// <summary>
		/// frmNameDescriptionRanking.Initialize has no case for Rename, so every field stays
		/// editable in that mode.
		/// </summary>
		Add = 0,
		Edit = 1,
		View = 2,
		Rename = 3,
	}
}
